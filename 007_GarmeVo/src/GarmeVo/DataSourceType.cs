namespace GarmeVo
{
    /// <summary>
    /// Kind of database a connection string is for. Names that mean the same kind share a value;
    /// the numbers follow DataProviderEnum, as the forms cast one to the other.
    /// </summary>
    public enum DataSourceType
    {
        None = 0,
        SQLite = 3,
        MySql = 4,
        SQLServer = 6,
        SqlServer = SQLServer,
        SQLFileBase = 7,
        SQLCompact = 9,
        MSAccess = 10,
        Access = MSAccess
    }

    /// <summary>
    /// 0 = SQL Server login, 1 = Windows, as the forms cast SQLAuthModeEnum ids. Listed in
    /// drop-downs, so each value has one name.
    /// </summary>
    public enum SqlAuthentication
    {
        SqlServerAuthentication = 0,
        WindowsAuthentication = 1
    }
}
