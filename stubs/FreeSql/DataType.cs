// Part of the FreeSql stand-in: the database kinds it can be built for.
namespace FreeSql
{
    public enum DataType
    {
        MySql
    }
}
