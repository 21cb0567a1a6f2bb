namespace GarmeVo
{
    //Provider for to SQLServer, MySQL or oher SQLs
    [Serializable]
    public enum DataProviderEnum
    {
        /// <summary>
        /// These numbers may be stored in configuration or serialized, so existing values must not
        /// be renumbered.
        /// </summary>
        None = 0,
        WebAPI = 1,
        SQL_ByIPAddress =2,
        SQLite = 3,
        MySQL = 4,
        SQLExpress =5,
        SQLServer =6,
        SQLExpress_InDataDirectory=7,
        Postgres=8
    }
}
