namespace GarmeVo
{
    public interface IDataConnectionToken : IEquatable<IDataConnectionToken>, IEqualityComparer<IDataConnectionToken>
    {
        int Id { get; set; }
        string Prefix { get; }
        /// <summary>
        /// A non-null creator replaces the token's own connection string when testing.
        /// </summary>
        ConnectionTestResult TestConnection(Func<IDataConnectionToken, string>? alternativeConnectionStringCreator);

        /// <summary>
        /// This test should only test if you can connect to a server, if not return no connection
        /// If you can connect to the server return true so now you can test if you get a connection to a database, use 'TestConnection' to do that
        /// This is typicale used when user interface needs to update while testing due to long running test of database connection
        /// </summary>
        /// <returns> no connection = server connection failed. 
        /// Server connection succeded but no connection to database = server db not OK 
        /// Server connection is OK</returns>
        ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken,string?>? alternativeConnectionStringCreator);

        ICredentialToken CredentialToken { get; set; }
        DataProviderEnum GetProvider();

        string GetConnectionString_ByVars_Decoded();
        string GetConnectionString_ByVars_Encoded();
        void SetVars_ByConfig();
        bool UpdateConfig_ByVars();

        /// <summary>
        /// Lets settings be edited on a copy without changing the token in use.
        /// </summary>
        IDataConnectionToken Clone();

        //checking Interface Implementation
        bool IsEqual(object otherToken);
        string SourceAddress_Alias { get; set; }
        string DbName_Alias { get; set; }
        void SetVarsByConnectionString(string connectionString);
    }
}
