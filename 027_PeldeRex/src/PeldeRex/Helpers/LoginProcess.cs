/*
 * Obtains a database connection token by forwarding the prefix, the three script-producing
 * callbacks and the optional connection-string creator to JallaRel's SqlDatabaseConnector, with
 * null as the first argument.
 */
using Microsoft.SqlServer.Management.Smo;
using JallaRel;
using GarmeVo;
using System;

namespace PeldeRex.Helpers
{
    public static class LoginProcess
    {

        public static IDataConnectionToken GetDbToken(string prefix,
            Func<DataProviderEnum, string, Server, string> _GetDbCreationScript,
            Func<DataProviderEnum, string, string> _GetDbStructureCreationScript,
            Func<DataProviderEnum, string, string> _GetDbInitialDataScript,
            Func<IDataConnectionToken, string>? alternativeConnectionStringCreator = null)
        {
            return JallaRel.SqlDatabaseConnector.GetConnectionToken(null,
            prefix, _GetDbCreationScript,
            _GetDbStructureCreationScript,
            _GetDbInitialDataScript, alternativeConnectionStringCreator);
        }
    }
}
