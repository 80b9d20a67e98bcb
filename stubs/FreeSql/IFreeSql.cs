// Stand-in for the FreeSql package (not served): the entry point the forms query through,
// working against MariaDB through MySqlConnector.
using FreeSql;

public interface IFreeSql
{
    SelectQuery<T1> Select<T1>() where T1 : class;
}
