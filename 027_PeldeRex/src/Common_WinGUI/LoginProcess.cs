/*
 * Obtains a database connection token by passing a prefix, script-supplying callbacks and an
 * optional connection string builder to SqlDatabaseConnector.
 */
using BaseApp.AppSettingsManagement;

using Common_AppSettingsManagement;

using Common_DbSpecification;

using Common_DbSpecificationAppLayer;

using Microsoft.SqlServer.Management.Smo;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class LoginProcess
        {
            public static IDataConnectionToken? GetDbToken(string prefix,
                Func<DataProviderEnum, string, Server, string?> _GetDbCreationScript,
                Func<DataProviderEnum, string, string?> _GetDbStructureCreationScript,
                Func<DataProviderEnum, string, string?> _GetDbInitialDataScript,
                Func<IDataConnectionToken, string>? alternativeConnectionStringCreator = null)
            {

                // The first argument is passed as null. The callbacks supply creation, structure
                // and initial-data scripts per data provider, and each may return null.
                return SqlDatabaseConnector.GetConnectionToken(null, prefix, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, alternativeConnectionStringCreator);
            }
        }
    }
}
