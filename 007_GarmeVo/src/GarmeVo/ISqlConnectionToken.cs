namespace GarmeVo
{
    public enum SQLAuthModeEnum
    {
        //for SQL Authentication  
        Sql = 0,
        Windows = 1
    }

    /// <summary>
    /// Combines connection settings with the ability to check for and create a database.
    /// </summary>
    public interface ISqlConnectionToken: IConnectionStringBaseToken, IDataConnectionToken, IDbCreator
    {        
        bool TrustedConnection { get; set; }
        bool TrustServerCertificate { get; set; }
    }

    public enum Sql_Net_Protocol
    {
        /// <summary>
        /// Names as used in a Network Library connection string setting.
        /// </summary>
        DBMSSOCN, //TCP/IP
        dbnmpntw, //named pipes
        dbmslpcn, //shared memory
        dbmsspxn, //SPX / IPX
        dbmsvinn, //Banyan VINES
        dbmsrpcn, //Multi-Protocol
        dbmsadsn, //AppleTalk
        dbmsgnet  //General
    }
}
