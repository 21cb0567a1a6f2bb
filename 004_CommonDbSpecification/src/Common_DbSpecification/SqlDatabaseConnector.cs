/*
 * Resolves a database connection for startup, first from stored settings and then by showing a
 * specification dialog until the user supplies settings that pass a connection test. The two token
 * methods work with an IDataConnectionToken read from an IConfiguration under a prefix;
 * GetAndSetConnectionString works with a plain connection string read through AppSettingsManager.
 * The script callbacks are not used here; they are only passed on to the dialogs. Cancelling the
 * dialog ends the process in the two Get methods, but makes UpdateConnectionToken return null.
 */
using Common_AppSettingsManagement;
using Common_DbSpecification;
using Common_DbSpecificationAppLayer.DataProviderConnection;
using Microsoft.SqlServer.Management.Smo;
using System;

namespace Common_DbSpecification
{
    public class SqlDatabaseConnector: Common_DbSpecificationAppLayer.SqlDatabaseConnector
    {
        public static Common_DbSpecificationAppLayer.IDataConnectionToken UpdateConnectionToken(

           Microsoft.Extensions.Configuration.IConfiguration configuration,
           string prefix,
           Func<Common_DbSpecificationAppLayer.DataProviderEnum, string, Server, string> _GetDbCreationScript,
           Func<Common_DbSpecificationAppLayer.DataProviderEnum, string, string> _GetDbStructureCreationScript,
Func<Common_DbSpecificationAppLayer.DataProviderEnum, string, string> _GetDbInitialDataScript,
Func<Common_DbSpecificationAppLayer.IDataConnectionToken, string> alternativeConnectionStringCreator = null)
        {
            // Unlike GetConnectionToken, this opens the editor at once without first trying the
            // configured token, so the user can change a connection that already works.
            using (FrmDbTokenSpecification dbTokenEditor = new FrmDbTokenSpecification(configuration, prefix, true, true,
                 _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, alternativeConnectionStringCreator: alternativeConnectionStringCreator))
            {
                var x = dbTokenEditor.ShowDialog();
                if (x == System.Windows.Forms.DialogResult.OK)
                {
                    // If the edited token is missing or fails its test, control passes to
                    // GetConnectionToken, which first re-reads the configuration and only shows
                    // the editor again if that token also fails.
                    if (dbTokenEditor._Token != null &&
                        dbTokenEditor._Token.TestConnection(alternativeConnectionStringCreator)._ResultEnum ==
                            Common_DbSpecificationAppLayer.ConnectionTestResultEnum.Success)
                        return dbTokenEditor._Token;
                    else
                    {

                        return GetConnectionToken(configuration,
                            prefix, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, alternativeConnectionStringCreator: alternativeConnectionStringCreator);
                    }
                }
            }

            // Any dialog result other than OK lands here, so callers must handle null.
            return null;
        }

        public static Common_DbSpecificationAppLayer.IDataConnectionToken GetConnectionToken(
Microsoft.Extensions.Configuration.IConfiguration configuration,
           string prefix,
           Func<Common_DbSpecificationAppLayer.DataProviderEnum, string, Server, string> _GetDbCreationScript,
           Func<Common_DbSpecificationAppLayer.DataProviderEnum, string, string> _GetDbStructureCreationScript,
Func<Common_DbSpecificationAppLayer.DataProviderEnum, string, string> _GetDbInitialDataScript,
Func<Common_DbSpecificationAppLayer.IDataConnectionToken, string> alternativeConnectionStringCreator = null)
        {
            // The alternative connection-string creator is passed to every TestConnection call, so
            // the token is tested the same way the caller will connect.
            var dbCont = Common_DbSpecificationAppLayer.DataProviderConnection.DataConnectionToken.GetTokenByConfigFile(configuration, prefix);

            if (dbCont != null)
                if (dbCont.TestConnection(alternativeConnectionStringCreator)._ResultEnum ==
                     Common_DbSpecificationAppLayer.ConnectionTestResultEnum.Success)
                    return dbCont;

            // The editor is shown when there is no configured token or when its test fails.
            using (FrmDbTokenSpecification dbTokenEditor = new FrmDbTokenSpecification(configuration, prefix, true, true,
                 _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, alternativeConnectionStringCreator: alternativeConnectionStringCreator))
            {
                var x = dbTokenEditor.ShowDialog();
                if (x == System.Windows.Forms.DialogResult.OK)
                {
                    if (dbTokenEditor._Token != null &&
                        dbTokenEditor._Token.TestConnection(alternativeConnectionStringCreator)._ResultEnum ==
                            Common_DbSpecificationAppLayer.ConnectionTestResultEnum.Success)
                        return dbTokenEditor._Token;
                    else
                    {

                        // A retry calls this method again from the start, config check included,
                        // while this form's using block is still open; each failed attempt nests
                        // one more call and keeps the outer form undisposed until the inner call
                        // returns.
                        return GetConnectionToken(configuration,
                            prefix, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, alternativeConnectionStringCreator: alternativeConnectionStringCreator);
                    }
                }
                else
                {
                    // Closing or cancelling the editor ends the whole process with exit code -1
                    // instead of returning null.
                    Environment.Exit(-1);
                }
            }
            return null;
        }


        /// <summary>
        /// A verion of the GetConnectionToken which does not depend on IConfiguration, but on Common_AppSettingsManagement.AppSettingsManager
        /// </summary>
        /// <param name="configPath"></param>
        /// <param name="keyName"></param>
        public static string GetAndSetConnectionString(
            string configPath,
            string keyName,
            Func<DataSourceType, string, Server, string> _GetDbCreationScript,
            Func<DataSourceType, string, string> _GetDbStructureCreationScript,
            Func<DataSourceType, string, string> _GetDbInitialDataScript
)
        {
            var s = AppSettingsManager.GetConnectionString(configPath, keyName);
            // Null and empty are both treated as "no stored string", so either case opens the
            // dialog.
            if (s != null)
                if (s != "")
                    return s;

            using (FrmDatabaseSpecification frmDatabaseSpecification = new FrmDatabaseSpecification(configPath, keyName,
                _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript))
            {
                var dres = frmDatabaseSpecification.ShowDialog();
                if (dres == System.Windows.Forms.DialogResult.OK)
                {
                    // Only a string whose connection test succeeds is returned; the false argument
                    // is passed as given to GenerateCurrentGUIConnectionString.
                    if (frmDatabaseSpecification.TestConnection() == Common_DbSpecificationAppLayer.ConnectionTestResultEnum.Success)
                        s = frmDatabaseSpecification.GenerateCurrentGUIConnectionString(false);
                    else
                    {
                        // A failed test restarts from the settings lookup, so a string that became
                        // available in the meantime is returned without another dialog.
                        return GetAndSetConnectionString(configPath, keyName, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript);
                    }
                }
                else
                {
                    // As in GetConnectionToken, declining the dialog ends the process with -1.
                    Environment.Exit(-1);
                }
            }


            return s;
        }


    }
}
