/*
 * A modal form that collects a database connection (server or file, authentication, login,
 * database), tests it, and saves it to app settings when OK is pressed. On load it fills the
 * lookups, starts a background search for servers and restores any saved connection. OK and Test
 * both call TestConnection; a reachable server without the schema leads to _UpgradeDatabase, which
 * runs creation scripts on bwUpgrade and, on success, calls the OK handler again. The three
 * background workers hand results back to UI-thread handlers. The fields mode and dsp decide which
 * controls are shown and which values are read.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using Common_AppSettingsManagement;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ComponentModel;
using Common_Extensions.Conversions;
using Common_Extensions.EnumAndResourceHelper;
using System.Linq;
using Common_DbSpecificationAppLayer;
using Common_ProgressReport;

namespace Common_DbSpecification
{
    public partial class FrmDatabaseSpecification : Form
    {
        /// <summary>
        /// Carries every input the schema upgrade needs into bwUpgrade, so the worker thread never
        /// has to read form controls.
        /// </summary>
        private struct DbUpgradeBackgroundWorkerArgs
        {
            public DbUpgradeBackgroundWorkerArgs(Func<DataSourceType, string, Microsoft.SqlServer.Management.Smo.Server, string> _GetDbCreationScript, Func<DataSourceType, string, string> _GetDbStructureCreationScript, Func<DataSourceType, string, string> _GetDbInitialDataImportScript, IProgressReporter _reporter, string _serverName, string _username, string _password, DataSourceType _dbType, SqlAuthentication _authType, string _dbName)
            {
                GetDbCreationScript = _GetDbCreationScript;
                GetDbStructureCreationScript = _GetDbStructureCreationScript;
                GetDbInitialDataImportScript = _GetDbInitialDataImportScript;
                reporter = _reporter;
                serverName = _serverName;
                username = _username;
                password = _password;
                dbType = _dbType;
                authType = _authType;
                dbName = _dbName;
            }

            /// <summary>
            /// The three script providers are passed through unchanged to
            /// SqlDatabaseConnector.CreateDbRefreshSchema.
            /// </summary>
            public Func<DataSourceType, string, Microsoft.SqlServer.Management.Smo.Server, string> GetDbCreationScript { get; set; }
            public Func<DataSourceType, string, string> GetDbStructureCreationScript { get; set; }
            public Func<DataSourceType, string, string> GetDbInitialDataImportScript { get; set; }
            public IProgressReporter reporter { get; set; }
            public string serverName { get; set; }
            public string username { get; set; }
            public string password { get; set; }
            public DataSourceType dbType { get; set; }
            public SqlAuthentication authType { get; set; }
            public string dbName { get; set; }
        }
        /// <summary>
        /// Settings key used to load and save the connection string; it falls back to KEYNAME when
        /// a constructor gets null or none.
        /// </summary>
        private string keyName;
        /// <summary>
        /// Script providers given by the caller; they are used only when the upgrade runs.
        /// </summary>
        private readonly Func<DataSourceType, string, Microsoft.SqlServer.Management.Smo.Server, string> GetDbCreationScript;
        private readonly Func<DataSourceType, string, string> GetDbStructureCreationScript;
        private readonly Func<DataSourceType, string, string> GetDbInitialDataScript;

        /// <summary>
        /// Public and writable; constructors read it at construction time, so changing it affects
        /// only forms created later.
        /// </summary>
        public static string KEYNAME = SqlDatabaseConnector.KEYNAME;
        /// <summary>
        /// Set by GenerateCurrentGUIConnectionString; comOk_Click skips that call when
        /// _StopRegisterSettings is true, so the previous value is kept then.
        /// </summary>
        public string _ConnectionString { get; set; } = "";
        /// <summary>
        /// Stores the flag and shows or hides the database group at once; SetGuiByMode reads the
        /// flag again whenever it switches to the server mode.
        /// </summary>
        public bool _ShowDataBaseName
        {
            get
            {
                return showDataBaseName;
            }
            set
            {
                showDataBaseName = value;
                if(value)
                    lcgDatabaseList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                else
                    lcgDatabaseList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }
        /// <summary>
        /// When true, OK closes with DialogResult.OK without writing the connection string to
        /// settings.
        /// </summary>
        public bool _StopRegisterSettings { get; set; }
        /// <summary>
        /// Setting this also selects the matching lookup entry and switches the layout: MSSQL uses
        /// the server layout, MSSQLCE and LocalDb use the file layout; any other value leaves the
        /// layout unchanged.
        /// </summary>
        public DataSourceType _DataSourceProvider
        {
            get
            {
                return dsp;
            }
            set
            {
                dsp = value;
                ddDataSource.EditValue = (int)value;
                if (value == DataSourceType.MSSQL)
                {
                    SetGuiByMode(GUIMode.Mode1);
                }else if (value == DataSourceType.MSSQLCE)
                {
                    SetGuiByMode(GUIMode.Mode2);
                }else if(value == DataSourceType.LocalDb)
                {
                    SetGuiByMode(GUIMode.Mode2);
                }
            }
        }
        /// <summary>
        /// Reads or writes the password box of the current layout, lPassword in Mode1 and
        /// tPassword2 in Mode2, so mode must be set before this is used.
        /// </summary>
        private string _Password
        {
            get
            {
                if (mode == GUIMode.Mode1)
                    return lPassword.Text;
                else
                    return tPassword2.Text;
            }
            set
            {
                if (mode == GUIMode.Mode1)
                    lPassword.Text = value;
                else
                    tPassword2.Text = value;
            }
        }
        private bool showDataBaseName = true;
        private DataSourceType dsp = DataSourceType.MSSQL;
        /// <summary>
        /// Mode1 is the server layout (server name, login group, database list); Mode2 is the file
        /// layout (file name and password).
        /// </summary>
        private GUIMode mode = GUIMode.Mode1;
        /// <summary>
        /// Null unless the three-argument constructor supplies it; it is passed as-is to
        /// AppSettingsManager for reading and saving.
        /// </summary>
        private string configFilePath = null;

        
        private enum GUIMode
        {
            Mode1,
            Mode2
        }
        
        /// <summary>
        /// Uses KEYNAME as the key and, unlike the public constructors, leaves the caption as
        /// designed.
        /// </summary>
        protected FrmDatabaseSpecification(Func<DataSourceType, string, Microsoft.SqlServer.Management.Smo.Server, string> _GetDbCreationScript, Func<DataSourceType, string, string> _GetDbStructureCreationScript, Func<DataSourceType, string, string> _GetDbInitialDataScript)
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
            keyName = KEYNAME;
            this.GetDbCreationScript = _GetDbCreationScript;
            this.GetDbStructureCreationScript = _GetDbStructureCreationScript;
            this.GetDbInitialDataScript = _GetDbInitialDataScript;
        }

        /// <summary>
        /// A null keyName falls back to KEYNAME; the chosen key also becomes the window caption.
        /// </summary>
        public FrmDatabaseSpecification(string keyName, Func<DataSourceType, string, Microsoft.SqlServer.Management.Smo.Server, string> _GetDbCreationScript, Func<DataSourceType, string, string> _GetDbStructureCreationScript, Func<DataSourceType, string, string> _GetDbInitialDataScript)
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
            if (keyName != null)
                this.keyName = keyName;
            else
                this.keyName = KEYNAME;
            this.Text = this.keyName;
            this.GetDbCreationScript = _GetDbCreationScript;
            this.GetDbStructureCreationScript = _GetDbStructureCreationScript;
            this.GetDbInitialDataScript = _GetDbInitialDataScript;
        }

        /// <summary>
        /// Same as the key-only constructor but also records the config file used to read and save
        /// the connection.
        /// </summary>
        public FrmDatabaseSpecification(string configFileName, string keyName, Func<DataSourceType, string, Microsoft.SqlServer.Management.Smo.Server, string> _GetDbCreationScript, Func<DataSourceType, string, string> _GetDbStructureCreationScript, Func<DataSourceType, string, string> _GetDbInitialDataScript)
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
            if (keyName != null)
                this.keyName = keyName;
            else
                this.keyName = KEYNAME;
            this.Text = this.keyName;
            this.configFilePath = configFileName;
            this.GetDbCreationScript = _GetDbCreationScript;
            this.GetDbStructureCreationScript = _GetDbStructureCreationScript;
            this.GetDbInitialDataScript = _GetDbInitialDataScript;
        }

        /// <summary>
        /// Event handlers run here on the UI thread, so the completion handler of bw_fillServer
        /// cannot run before this method returns and the saved values are in place.
        /// </summary>
        private void FrmDatabseSpecification_Load(object sender, EventArgs e)
        {
            ddServer.Focus();
            // Shows the updating image on the server glyph until bw_fillServer_RunWorkerCompleted
            // swaps it for the Tik image.
            ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.updating;
            lcgProgressBar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lUpgradeReport.Text = "";
            // Builds the server-type list from the enum and its resource names, leaving out the
            // entry whose Id is 0.
            ddDataSource.Properties.DataSource = Common_Extensions.EnumAndResourceHelper.Extensions.ToEnumListStruct(typeof(DataProviderEnum), Common_DbSpecificationAppLayer.Properties.Resources.ResourceManager,null).Where(t=>t.Id != 0);
            ddDataSource.Properties.ValueMember = "Id";
            ddDataSource.Properties.DisplayMember = "Name";

            /* list of sql server auth types */
            ddAuthentication.Properties.DataSource = Common_Extensions.EnumAndResourceHelper.Extensions.ToEnumListStruct(typeof(SQLAuthModeEnum), Common_DbSpecificationAppLayer.Properties.Resources.ResourceManager,null);
            ddAuthentication.Properties.ValueMember = "Id";
            ddAuthentication.Properties.DisplayMember = "Name";
            /* end of list of sql server auth types */
            /* get default connection string (if exist) and configure gui */
            try
            {
                // Server search starts first so it runs while the saved connection is read; its
                // result fills ddServer only if the text is still empty.
                bw_fillServer.RunWorkerAsync();
                // Any exception from here on, for example when no saved string exists, is
                // swallowed, and fields assigned before it keep their values.
                string[] preConnection = GetPreConnectionString();
                ConnectionStringElemetsStruct csElements = new ConnectionStringElemetsStruct(preConnection);
                // Setting the provider first selects the layout, which decides which box the
                // _Password assignment below fills.
                _DataSourceProvider = csElements.DBType;
                tFileName.Text = csElements.ServerNameOrFilePath;
                _Password = csElements.Password;
                ddServer.Text = csElements.ServerNameOrFilePath;
                ddDataSource.EditValue = (int)csElements.DBType;
                lUsername.Text = csElements.Username;
                ddDatabase.Text = csElements.DbName;
                ddAuthentication.EditValue = (int)csElements.AuthType;

                // Called explicitly so the Login row visibility is applied even if setting
                // EditValue raised no change.
                ddDataSource_EditValueChanged(null, null);
            }
            catch
            {
                // ignored
            }
            /* end of get default connection string (if exist) and configure gui */
        }
        /// <summary>
        /// Only the glyph button whose Tag is 1, the refresh image added in the designer, reloads
        /// the list; the combo button has no Tag and only opens the drop-down.
        /// </summary>
        private void ddDatabase_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Tag != null)
                if (e.Button.Tag.ToInt(0) == 1)
                    if (ddServer.Text == "")
                    {
                        MessageBox.Show(Properties.Resources.SpecifyDb, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // A refresh still running makes this click do nothing, since a
                        // BackgroundWorker cannot start while busy.
                        if (!bw_RefreshDBList.IsBusy)
                        {
                            // NativeMode uses the typed login and password; any other mode uses
                            // Windows credentials, e.g. server srv1 gives "Data
                            // Source=srv1;Integrated Security=True". No catalog is set, since
                            // sp_databases lists every database on the server.
                            string param1 = ddAuthentication.EditValue.ToInt(0) == (int)SQLAuthModeEnum.NativeMode ?
                            new SqlConnectionStringBuilder { DataSource = ddServer.Text, UserID = lUsername.Text, Password = _Password }.ConnectionString
                            :
                            new SqlConnectionStringBuilder { DataSource = ddServer.Text, IntegratedSecurity = true }.ConnectionString;
                            bw_RefreshDBList.RunWorkerAsync(param1);
                        }
                    }
        }

        /// <summary>
        /// Puts the chosen file path into tFileName; cancelling the dialog leaves the text
        /// unchanged.
        /// </summary>
        private void tFileName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            DialogResult dialogResult = openFileDialog1.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                tFileName.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Only a working connection with the schema present saves and closes; a missing schema
        /// offers the upgrade, and any other result shows an error and keeps the form open.
        /// </summary>
        private void comOk_Click(object sender, EventArgs e)
        {
            ConnectionTestResultEnum testResult = TestConnection();
            if (testResult == ConnectionTestResultEnum.ConnectionOkAndSchemaExist)
            {
                // Saves with the password encoded by AppSettingsManager, together with the
                // provider type as an int.
                if (!_StopRegisterSettings)
                {
                    _ConnectionString = GenerateCurrentGUIConnectionString(true);
                    AppSettingsManager.UpdateSettingsConnectionString(configFilePath, keyName, _ConnectionString, (int)dsp);
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (testResult == ConnectionTestResultEnum.ConnectionOkButSchemaNotExist)
                _UpgradeDatabase();
            else
                MessageBox.Show(Properties.Resources.ConnectionFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Closes without saving; _ConnectionString keeps whatever value it had.
        /// </summary>
        private void comCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Same tests as OK, but success only shows a message and never saves or closes.
        /// </summary>
        private void comTest_Click(object sender, EventArgs e)
        {
            ConnectionTestResultEnum testResult = TestConnection();
            if (testResult == ConnectionTestResultEnum.ConnectionOkAndSchemaExist)
                MessageBox.Show(Properties.Resources.ConnectionOk, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (testResult == ConnectionTestResultEnum.ConnectionOkButSchemaNotExist)
                _UpgradeDatabase();
            else
                MessageBox.Show(Properties.Resources.ConnectionFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Reads the selected type back into _DataSourceProvider, switching the layout, and hides
        /// the Login row for LocalDb.
        /// </summary>
        private void ddDataSource_EditValueChanged(object sender, EventArgs e)
        {
            _DataSourceProvider = (DataSourceType)ddDataSource.EditValue.ToInt(0);
            lciUsername.Visibility = (_DataSourceProvider != DataSourceType.LocalDb)
                                   ? LayoutVisibility.Always
                                   : LayoutVisibility.Never;
        }
        
        /// <summary>
        /// Username and password boxes are editable only for NativeMode; Windows authentication
        /// uses no typed credentials.
        /// </summary>
        private void ddAuthentication_EditValueChanged(object sender, EventArgs e)
        {
            lUsername.Enabled = (ddAuthentication.EditValue.ToInt(0) == (int)SQLAuthModeEnum.NativeMode);

            lPassword.Enabled = (ddAuthentication.EditValue.ToInt(0) == (int)SQLAuthModeEnum.NativeMode);
            lUsername.Focus();
        }
        /// <summary>
        /// Refreshes the database list each time the field takes focus, under the same rules as the
        /// refresh button.
        /// </summary>
        private void ddDatabase_Enter(object sender, EventArgs e)
        {
            if (ddServer.Text == "")
            {
                MessageBox.Show(Properties.Resources.SpecifyDb, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (!bw_RefreshDBList.IsBusy)
                {
                    string param1 = ddAuthentication.EditValue.ToInt(0) == (int)SQLAuthModeEnum.NativeMode ?
                    new SqlConnectionStringBuilder { DataSource = ddServer.Text, UserID = lUsername.Text, Password = _Password }.ConnectionString
                    :
                    new SqlConnectionStringBuilder { DataSource = ddServer.Text, IntegratedSecurity = true }.ConnectionString;
                    bw_RefreshDBList.RunWorkerAsync(param1);
                }
            }
        }
        /// <summary>
        /// Sends the file path for MSSQLCE and LocalDb and the server name otherwise; NativeMode
        /// maps to SQL authentication and anything else to Windows.
        /// </summary>
        public ConnectionTestResultEnum TestConnection()
        {
            ConnectionTestResultEnum result = SqlDatabaseConnector.TestConnection(_DataSourceProvider, ddAuthentication.EditValue.ToInt(0) == (int)SQLAuthModeEnum.NativeMode ? SqlAuthentication.Sql : SqlAuthentication.Windows, (_DataSourceProvider == DataSourceType.MSSQLCE || _DataSourceProvider == DataSourceType.LocalDb) ? tFileName.Text : ddServer.Text, lUsername.Text,
                                                _Password, ddDatabase.Text);
            return (result);
        }
        /// <summary>
        /// Virtual so a subclass can supply the saved connection another way; returns the
        /// ';'-separated parts of the stored string, or null when none is stored.
        /// </summary>
        protected virtual string[] GetPreConnectionString()
        {
            string preConnectionString = AppSettingsManager.GetConnectionString(configFilePath, keyName);
            // For example "A=1;B=2" becomes two elements; a trailing ';' yields an empty last
            // element.
            return (preConnectionString?.Split(';'));
        }
        /// <summary>
        /// Builds the string from the current controls, picking file path or server name the same
        /// way as TestConnection, and also stores it in _ConnectionString.
        /// </summary>
        public string GenerateCurrentGUIConnectionString(bool getEncodedPass)
        {
            string dbFileName = "";
            if (_DataSourceProvider == DataSourceType.MSSQLCE || _DataSourceProvider == DataSourceType.LocalDb)
                dbFileName = tFileName.Text;
            else
                dbFileName = ddServer.Text;
            // With getEncodedPass true the password is encoded first, and a null password becomes
            // an empty string before encoding.
            _ConnectionString = SqlDatabaseConnector.GenerateConnectionString(_DataSourceProvider,(SqlAuthentication)ddAuthentication.EditValue ,dbFileName, lUsername.Text, getEncodedPass ? AppSettingsManager.GetEncodedPassword(_Password ?? "") : _Password, ddDatabase.Text);

            return _ConnectionString;
        }
        /// <summary>
        /// Records the mode, shows one of the two login groups and resizes the form: 490 pixels
        /// high for Mode1, 380 for Mode2.
        /// </summary>
        private void SetGuiByMode(GUIMode _mode)
        {
            this.mode = _mode;
            switch (_mode)
            {
                case GUIMode.Mode1:
                    lciServer.Visibility = LayoutVisibility.Always;
                    // The database list comes back only if _ShowDataBaseName allows it; Mode2
                    // hides it either way.
                    if(showDataBaseName)
                        lcgDatabaseList.Visibility = LayoutVisibility.Always;
                    lcgSqlLogin.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lcgSqlCompact.Visibility = LayoutVisibility.Never;
                    Height = 490;
                    break;
                case GUIMode.Mode2:
                    lciServer.Visibility = LayoutVisibility.Never;
                    lcgDatabaseList.Visibility = LayoutVisibility.Never;
                    lcgSqlLogin.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    lcgSqlCompact.Visibility = LayoutVisibility.Always;
                    Height = 380;
                    break;
            }
        }

        /// <summary>
        /// False shows the progress area and disables the whole layout, including Cancel, while the
        /// upgrade runs; true reverses both.
        /// </summary>
        private void ChangeEnablity(bool enable)
        {
            lcgProgressBar.Visibility = enable ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutControl1.Enabled = enable;
        }

        /// <summary>
        /// Runs on a worker thread with a connection string argument; if the argument is missing or
        /// the open fails, Result stays null and the completion handler shows a failure message.
        /// </summary>
        protected virtual void bw_RefreshDBList_DoWork(object sender, DoWorkEventArgs e)
        {
            if(e.Argument == null)
                return;
            if (!(e.Argument is string))
                return;
            // The connection is not disposed here on success; it belongs to the reader returned
            // below.
            SqlConnection conn = new SqlConnection(e.Argument.ToString());
            try
            {
                conn.Open();
            }
            catch
            {
                conn.Dispose();
                return;
            }

            SqlCommand command = new SqlCommand()
            {
                Connection = conn,
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "sp_databases"
            };
            
            // CloseConnection ties the connection to the reader, so disposing the reader in the
            // completion handler also closes the connection.
            SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            command.Dispose();
            e.Result = reader;
        }

        /// <summary>
        /// Reads the reader returned by the worker on the UI thread and binds the names to the
        /// database drop-down.
        /// </summary>
        protected virtual void bw_RefreshDBList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(e.Error == null && e.Result is SqlDataReader)
            {
                SqlDataReader reader = (SqlDataReader)e.Result;
                List<string> databaseList = new List<string>();
                try
                {
                    while(reader.Read())
                    {
                        // Takes the database name from the first column of each row returned by
                        // sp_databases.
                        databaseList.Add(reader.GetString(0));
                    }
                }
                finally
                {
                    // Disposed in finally so the connection closes even if a read fails.
                    reader.Dispose();
                }
                ddDatabase.Properties.DataSource = databaseList;
            }
            else
                MessageBox.Show(Properties.Resources.ConnectionTestFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Locates servers on a worker thread so the form stays responsive during the search.
        /// </summary>
        protected virtual void bw_fillServer_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] serverList = SqlLocator.GetServers();
            e.Result = serverList;
        }

        /// <summary>
        /// On failure nothing changes, so the server glyph keeps the updating image.
        /// </summary>
        protected virtual void bw_fillServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result is string[])
            {
                string[] serverList = (string[])e.Result;
                ddServer.Properties.DataSource = (string[])e.Result;
                ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.Tik;
                // Fills in the first server found only when the user and the saved connection left
                // the box empty.
                if (ddServer.Text == "" && serverList.Length > 0)
                    ddServer.Text = serverList.FirstOrDefault();
            }
        }


        /// <summary>
        /// Asks for confirmation, then copies all control values into the args struct on the UI
        /// thread and starts bwUpgrade; answering No leaves the form as it was.
        /// </summary>
        public void _UpgradeDatabase()
        {
            DialogResult dResult = MessageBox.Show(Properties.Resources.DbNotExist, Application.CompanyName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dResult != DialogResult.Yes)
                return;
            
            ChangeEnablity(false);
            // Progress reports go through bwUpgrade, so bwUpgrade_ProgressChanged receives them on
            // the UI thread.
            DbUpgradeBackgroundWorkerArgs args = new DbUpgradeBackgroundWorkerArgs
                (GetDbCreationScript, GetDbStructureCreationScript, GetDbInitialDataScript, new BackgroundWorkerProgressReporter(bwUpgrade, 0), (_DataSourceProvider == DataSourceType.MSSQLCE || _DataSourceProvider == DataSourceType.LocalDb) ? tFileName.Text : ddServer.Text, lUsername.Text, _Password, _DataSourceProvider, (SqlAuthentication)ddAuthentication.EditValue, ddDatabase.Text);
            bwUpgrade.RunWorkerAsync(args);
        }

        /// <summary>
        /// An argument of any other type leaves Result null, and the completion handler then only
        /// re-enables the form.
        /// </summary>
        private void bwUpgrade_DoWork(object sender, DoWorkEventArgs e)
        {
            if(e.Argument is DbUpgradeBackgroundWorkerArgs)
            {
                DbUpgradeBackgroundWorkerArgs args = (DbUpgradeBackgroundWorkerArgs)e.Argument;
                UpgradeDbResult result = SqlDatabaseConnector.CreateDbRefreshSchema(args.GetDbCreationScript, args.GetDbStructureCreationScript, args.GetDbInitialDataImportScript, args.reporter, args.serverName, args.username, args.password, args.dbType, args.authType, args.dbName);
                e.Result = result;
            }
        }
        /// <summary>
        /// Shows the latest log line; reports without ProgressReportData are ignored.
        /// </summary>
        private void bwUpgrade_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is ProgressReportData)
                lUpgradeReport.Text = (e.UserState as ProgressReportData).LogTxt;
        }

        /// <summary>
        /// Re-enables the form and clears the log before showing the outcome.
        /// </summary>
        private void bwUpgrade_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ChangeEnablity(true);
            lUpgradeReport.Text = "";
            if (e.Result != null && e.Result is UpgradeDbResult)
            {
                UpgradeDbResult result = (UpgradeDbResult)e.Result;
                // The result text is shown in an information box whether or not the upgrade
                // succeeded.
                MessageBox.Show(result.ErrorStr, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // On success the OK path runs again, which re-tests the connection and then saves
                // and closes if the schema now exists.
                if(result.Succeed)
                    comOk_Click(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Disposes the designer components container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
