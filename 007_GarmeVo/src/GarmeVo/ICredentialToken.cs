using System.Collections;

namespace GarmeVo
{
    /// <summary>
    /// Equality is exposed three ways, as IEquatable, the non-generic comparer and the generic
    /// comparer, so implementations should keep them consistent.
    /// </summary>
    public interface ICredentialToken : IEquatable<ICredentialToken>, IEqualityComparer, IEqualityComparer<ICredentialToken>
    {
        //it should dump data to config       
        bool UpdateConfig_ByVars();

        //it reads data from config
        void SetVars_ByConfig();
        void SetVarsByConnectionString(string connectionString);
        /// <summary>
        /// Decoded and Encoded give the same connection string in two forms; pick by whether the
        /// result is shown or saved.
        /// </summary>
        string GetForConnectionString_Decoded();
        string GetForConnectionString_Encoded();

        bool IsEqual(object obj);
    }
}
