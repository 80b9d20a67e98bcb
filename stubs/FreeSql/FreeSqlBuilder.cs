// Part of the FreeSql stand-in: builds the IFreeSql from a connection string.
namespace FreeSql
{
    public class FreeSqlBuilder
    {
        private string _connectionString;

        public FreeSqlBuilder UseConnectionString(DataType dataType, string connectionString)
        {
            _connectionString = connectionString;
            return this;
        }

        public IFreeSql Build()
        {
            return new MySqlFreeSql(_connectionString);
        }
    }
}
