/*
 * Numbers the database kinds the data layer can target; each alias has the same value as its main
 * name, so alias and name compare equal.
 */
namespace MyHRDAL
{
    /// <summary>
    /// 数据库类型。代码里同一数据库有几种写法，它们是同一个值的别名。
    /// </summary>
    public enum DBType
    {
        SQLSERVER = 0,
        SQLServer = SQLSERVER,
        SqlServer = SQLSERVER,
        MySql = 1,
        MySQL = MySql,
        mysql = MySql,
        Oracle = 2,
        oracle = Oracle,
        Postgre = 3,
        PG = Postgre,
        OleDb = 4,
        OleDB = OleDb,
        SQLite = 5,
        DM = 6,
        ZuCHANG = 7,
        MSAccess = 8
    }
}
