namespace GarmeVo
{
    /// <summary>
    /// A token whose whole connection is described by a connection string: it builds the string
    /// from its settings (GetConnectionString_ByVars_*), parses one back (SetVarsByConnectionString)
    /// and reads and writes its settings (SetVars_ByConfig, UpdateConfig_ByVars).
    /// </summary>
    public interface IConnectionStringBaseToken : IDataConnectionToken
    {
    }
}
