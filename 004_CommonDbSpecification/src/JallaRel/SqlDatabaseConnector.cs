/*
 * Gets a working database connection token or connection string, first from stored configuration
 * and otherwise through a modal specification form. Each method tests the value it gets. When the
 * user confirms the dialog but the test fails, control re-enters the configuration-first lookup,
 * so configuration and dialog are tried again until something connects or the user cancels. On
 * cancel, GetConnectionToken and GetAndSetConnectionString end the process with exit code -1,
 * while UpdateConnectionToken returns null. The script delegates pass unchanged to the forms.
 */
using System;
using System.Windows.Forms;
using Microsoft.Extensions.Configuration;
using Microsoft.SqlServer.Management.Smo;
using RhoAppSettingsManagement.Logic;
using GarmeVo;
using GarmeVo.DataProviderConnection;

namespace JallaRel;

public class SqlDatabaseConnector : GarmeVo.SqlDatabaseConnector
{
    /// <summary>
    /// Shows the dialog right away, even when configuration already holds a working token, so the
    /// user can replace it.
    /// </summary>
    public static IDataConnectionToken? UpdateConnectionToken(
      IConfiguration configuration,
      string prefix,
      Func<DataProviderEnum, string, Server, string> _GetDbCreationScript,
      Func<DataProviderEnum, string, string?> _GetDbStructureCreationScript,
      Func<DataProviderEnum, string, string?>? _GetDbInitialDataScript,
      Func<IDataConnectionToken, string> alternativeConnectionStringCreator = null)
    {
        using (FrmDbTokenSpecification tokenSpecification = new FrmDbTokenSpecification(configuration, prefix, true, true, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, null, alternativeConnectionStringCreator, true))
        {
            if (tokenSpecification.ShowDialog() == DialogResult.OK)
            {
                // The test uses the same alternative connection string creator the form received,
                // so the form and this check judge the connection the same way.
                if (tokenSpecification._Token != null && tokenSpecification._Token.TestConnection(alternativeConnectionStringCreator)._ResultEnum == ConnectionTestResultEnum.Success)
                    return tokenSpecification._Token;
                // A failed test after OK goes to GetConnectionToken, which reads the configuration
                // again before prompting, rather than returning the failing token.
                return GetConnectionToken(configuration, prefix, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, alternativeConnectionStringCreator);
            }
        }
        return null;
    }

    public static IDataConnectionToken? GetConnectionToken(
      IConfiguration configuration,
      string prefix,
      Func<DataProviderEnum, string, Server, string> _GetDbCreationScript,
      Func<DataProviderEnum, string, string?> _GetDbStructureCreationScript,
      Func<DataProviderEnum, string, string?>? _GetDbInitialDataScript,
      Func<IDataConnectionToken, string> alternativeConnectionStringCreator = null)
    {
        IDataConnectionToken connectionTokenByConfigFile = DataConnectionToken.GetTokenByConfigFile(configuration, prefix);
        // A stored token is used only if its connection test succeeds; a missing or failing one
        // falls through to the dialog.
        if (connectionTokenByConfigFile != null && connectionTokenByConfigFile.TestConnection(alternativeConnectionStringCreator)._ResultEnum == ConnectionTestResultEnum.Success)
            return connectionTokenByConfigFile;
        using (FrmDbTokenSpecification tokenSpecification = new FrmDbTokenSpecification(configuration, prefix, true, true, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, null, alternativeConnectionStringCreator, true))
        {
            if (tokenSpecification.ShowDialog() == DialogResult.OK)
            {
                if (tokenSpecification._Token != null && tokenSpecification._Token.TestConnection(alternativeConnectionStringCreator)._ResultEnum == ConnectionTestResultEnum.Success)
                    return tokenSpecification._Token;
                // Recursing repeats the whole configuration-then-dialog cycle, so each attempt
                // also picks up anything the form may have stored.
                return GetConnectionToken(configuration, prefix, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript, alternativeConnectionStringCreator);
            }
            // Cancelling here ends the whole process with exit code -1 instead of returning null
            // to the caller.
            Environment.Exit(-1);
        }
        return null;
    }

    public static string GetAndSetConnectionString(
      string configPath,
      string keyName,
      Func<DataSourceType, string, Server, string> _GetDbCreationScript,
      Func<DataSourceType, string, string?> _GetDbStructureCreationScript,
      Func<DataSourceType, string, string?>? _GetDbInitialDataScript)
    {
        string connectionString = AppSettingsManager.GetConnectionString(configPath, keyName);
        // Null and empty strings both count as no stored connection string.
        if (connectionString != null && connectionString != "")
            return connectionString;
        using (FrmDatabaseSpecification databaseSpecification = new FrmDatabaseSpecification(configPath, keyName, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript))
        {
            if (databaseSpecification.ShowDialog() == DialogResult.OK)
            {
                if (databaseSpecification.TestConnection() == ConnectionTestResultEnum.Success)
                    return databaseSpecification.GenerateCurrentGUIConnectionString(false);
                // Recursing re-reads the connection string stored under configPath and keyName
                // before showing the form again.
                return GetAndSetConnectionString(configPath, keyName, _GetDbCreationScript, _GetDbStructureCreationScript, _GetDbInitialDataScript);
            }
            Environment.Exit(-1);
        }
        return connectionString;
    }
}
