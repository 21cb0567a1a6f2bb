/*
 * A dialog that lets the user pick a data source (a SQL Server instance, or an Access or SQLite
 * file), test the connection and save it as a connection string under a settings key, offering to
 * create the database when the test reports that it does not exist. On load it prefills its
 * controls from the stored connection string while a background worker scans for servers. The OK
 * and Test buttons go through TestConnection; a NotExistDatabase result leads to _UpgradeDatabase,
 * whose worker runs the three script callbacks given to the constructor. Three BackgroundWorkers
 * keep slow calls off the UI thread: one for the server list, one for the database list and one
 * for database creation. The private mode field decides which password box _Password reads and
 * writes, so the provider must be set before the password.
 */
using System.ComponentModel;
using System.Data;
using Microsoft.SqlServer.Management.Smo;

using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using System.Net.Sockets;

using RhoAppSettingsManagement.Logic;
using GarmeVo;
using System.Linq;
using CaldeNor;
using ZalraVia;
using ZalraVia.Conversions;


namespace JallaRel
{
    public class FrmDatabaseSpecification : Form
    {
        /// <summary>
        /// Default settings key, used when a constructor receives a null keyName or takes no key at
        /// all.
        /// </summary>
        public static String KEYNAME = SqlDatabaseConnector.KEYNAME;

        /// <summary>
        /// Mode1 is the server layout (server name, login group, database list); Mode2 is the file
        /// layout (file path and its own password box).
        /// </summary>
        private enum GUIMode
        {
            Mode1,
            Mode2
        }

        /// <summary>
        /// Set only by SetGuiByMode; _Password reads it to choose between lPassword and tPassword2.
        /// </summary>
        private GUIMode mode;
        /// <summary>
        /// Key under which AppSettingsManager reads and stores the connection string; the two
        /// public constructors also show it as the window title.
        /// </summary>
        private String keyName;
        /// <summary>
        /// Left null by the constructors that take no file name, and passed to AppSettingsManager
        /// in that state.
        /// </summary>
        private String configFilePath;
        /// <summary>
        /// The three script callbacks are not called by this form; _UpgradeDatabase copies them
        /// into the worker arguments and they reach SqlDatabaseConnector.CreateDbRefreshSchema
        /// unchanged.
        /// </summary>
        private Func<DataSourceType, String, Server, string> GetDbCreationScript;
        private Func<DataSourceType, String, string> GetDbStructureCreationScript;
        private Func<DataSourceType, String, string> GetDbInitialDataScript;

        /// <summary>
        /// Snapshot of everything bwUpgrade_DoWork needs, taken on the UI thread, because the
        /// worker thread must not read WinForms controls directly.
        /// </summary>
        private struct DbUpgradeBackgroundWorkerArgs
        {
            public Func<DataSourceType, String, Server, string> GetDbCreationScript { get; set; }
            public Func<DataSourceType, string, string> GetDbStructureCreationScript { get; set; }
            public Func<DataSourceType, string, string> GetDbInitialDataImportScript { get; set; }
            public IProgressReporter reporter { get; set; }
            public String serverName { get; set; }
            public String username { get; set; }
            public String password { get; set; }
            public DataSourceType dbType { get; set; }
            public SqlAuthentication authType { get; set; }
            public String dbName { get; set; }

            /// <summary>
            /// Copies each argument into the matching property in order; the struct adds no logic
            /// of its own.
            /// </summary>
            public DbUpgradeBackgroundWorkerArgs(Func<DataSourceType, String, Server, string> _GetDbCreationScript
                , Func<DataSourceType, string, string> _GetDbStructureCreationScript
                , Func<DataSourceType, string, string> _GetDbInitialDataImportScript
                , IProgressReporter _reporter
                , String _serverName
                , String _username
                , String _password
                , DataSourceType _dbType
                , SqlAuthentication _authType
                , String _dbName)
            {
                this.GetDbCreationScript = _GetDbCreationScript;
                this.GetDbStructureCreationScript = _GetDbStructureCreationScript;
                this.GetDbInitialDataImportScript = _GetDbInitialDataImportScript;
                this.reporter = _reporter;
                this.serverName = _serverName;
                this.username = _username;
                this.password = _password;
                this.dbType = _dbType;
                this.authType = _authType;
                this.dbName = _dbName;
            }
        }

        /// <summary>
        /// Setting this changes lcgDatabaseList at once, and SetGuiByMode also checks the stored
        /// flag before showing the list in Mode1.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowDataBaseName
        {
            get => showDataBaseName;
            set
            {
                showDataBaseName = value;
                if (value == true) lcgDatabaseList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                else lcgDatabaseList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            }
        }
        /// <summary>
        /// Starts true, so the database list appears in Mode1 unless a caller turns it off.
        /// </summary>
        bool showDataBaseName = true;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String _ConnectionString { get; set; } = "";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _StopRegisterSettings { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataSourceType _DataSourceProvider
        {
            get => dsp;
            set
            {
                dsp = value;
                ddDataSource.EditValue = (int)value;
                if (value == DataSourceType.SQLServer)
                {
                    SetGuiByMode(GUIMode.Mode1);
                }
                else if (value == DataSourceType.Access)
                {
                    SetGuiByMode(GUIMode.Mode2);
                }
                else if (value == DataSourceType.SQLite)
                {
                    SetGuiByMode(GUIMode.Mode2);
                }
            }
        }

        DataSourceType dsp = DataSourceType.SQLServer;

        /// <summary>
        /// Routed by mode, so with mode Mode2 a value written here lands in tPassword2 and
        /// lPassword is left untouched.
        /// </summary>
        private String _Password
        {
            get
            {
                if (mode == GUIMode.Mode1) return lPassword.Text;
                else return tPassword2.Text;
            }
            set
            {
                if (mode == GUIMode.Mode1) lPassword.Text = value;
                else tPassword2.Text = value;
            }
        }

        /// <summary>
        /// Unlike the public constructors, this one leaves the window title as the designer set it
        /// and always uses KEYNAME.
        /// </summary>
        protected FrmDatabaseSpecification
                                (Func<DataSourceType, String, Server, string> _GetDbCreationScript
                                , Func<DataSourceType, String, string> _GetDbStructureCreationScript
                                , Func<DataSourceType, String, string> _GetDbInitialDataScript)
        {
            InitializeComponent();
            DialogResult = DialogResult.None;

            keyName = KEYNAME;
            GetDbCreationScript = _GetDbCreationScript;
            GetDbStructureCreationScript = _GetDbStructureCreationScript;
            GetDbInitialDataScript = _GetDbInitialDataScript;
        }
        /// <summary>
        /// A null keyName falls back to KEYNAME; configFilePath stays null.
        /// </summary>
        public FrmDatabaseSpecification(
                                String? keyName,
                                Func<DataSourceType, String, Server, string> _GetDbCreationScript,
                                Func<DataSourceType, String, string> _GetDbStructureCreationScript,
                                Func<DataSourceType, String, string> _GetDbInitialDataScript)
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
            if (keyName != null)
                this.keyName = keyName;
            else
                this.keyName = KEYNAME;

            this.Text = this.keyName;

            GetDbCreationScript = _GetDbCreationScript;
            GetDbStructureCreationScript = _GetDbStructureCreationScript;
            GetDbInitialDataScript = _GetDbInitialDataScript;
        }

        /// <summary>
        /// Same as the constructor above, but it also records the settings file that
        /// AppSettingsManager reads and writes.
        /// </summary>
        public FrmDatabaseSpecification(String configFileName,
                                String? keyName,
                                Func<DataSourceType, String, Server, string> _GetDbCreationScript,
                                Func<DataSourceType, String, string> _GetDbStructureCreationScript,
                                Func<DataSourceType, String, string> _GetDbInitialDataScript)
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
            if (keyName != null)
                this.keyName = keyName;
            else
                this.keyName = KEYNAME;

            this.Text = this.keyName;

            configFilePath = configFileName;
            GetDbCreationScript = _GetDbCreationScript;
            GetDbStructureCreationScript = _GetDbStructureCreationScript;
            GetDbInitialDataScript = _GetDbInitialDataScript;
        }

        private void FrmDatabseSpecification_Load(object sender, EventArgs e)
        {
            // Shows the busy glyph on the server box's second button;
            // bw_fillServer_RunWorkerCompleted replaces it with the Tik image once a scan
            // succeeds.
            ddServer.Focus();
            ddServer.Properties.Buttons[1].ImageOptions.Image = global::JallaRel.Properties.Resources.updating;

            lcgProgressBar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lUpgradeReport.Text = "";


            // Drops the entry whose Id equals DataSourceType.None, so the user can't choose it.
            ddDataSource.Properties.DataSource = ZalraVia.EnumAndResourceHelper.Extensions
                .ToEnumListStruct(typeof(DataProviderEnum), GarmeVo.Properties.Resources.ResourceManager)
                .Where(_ => _.Id != (int)DataSourceType.None);

            ddDataSource.Properties.ValueMember = "Id";
            ddDataSource.Properties.DisplayMember = "Name";

            ddAuthentication.Properties.DataSource = ZalraVia.EnumAndResourceHelper.Extensions.ToEnumListStruct(typeof(SQLAuthModeEnum), GarmeVo.Properties.Resources.ResourceManager);
            ddAuthentication.Properties.ValueMember = "Id";
            ddAuthentication.Properties.DisplayMember = "Name";

            try
            {
                // Started before the prefill so the server scan runs while the stored settings are
                // read; bw_fillServer_RunWorkerCompleted only fills ddServer.Text if it is still
                // empty by then.
                bw_fillServer.RunWorkerAsync();

                // Null when no connection string is stored. Any exception from here to the end of
                // the try is swallowed, and the fields not yet set keep their designer defaults.
                var ss = GetPreConnectionString();
                
                var cns = new ConnectionStringElemetsStruct(ss);

                // Must come before _Password below: it sets the mode that decides which password
                // box receives the stored password.
                _DataSourceProvider = cns.DBType;
                tFileName.Text = cns.ServerNameOrFilePath;
                _Password = cns.Password;

                ddServer.Text = cns.ServerNameOrFilePath;
                ddDataSource.EditValue = (int)cns.DBType;
                lUsername.Text = cns.Username;
                ddDatabase.Text = cns.DbName;
                ddAuthentication.EditValue = (int)cns.AuthType;


                // Called directly so the username row's visibility follows the loaded type as
                // well.
                ddDataSource_EditValueChanged(null,null);
            }
            catch { }

        }

        private void ddDatabase_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Tag 1 is set on the refresh glyph button in InitializeComponent; the drop-down arrow
            // has no tag and is ignored here.
            if (e.Button.Tag != null && e.Button.Tag.ToInt() == 1)
            {
                if (ddServer.Text == "")
                {
                    MessageBox.Show(global::JallaRel.Properties.Resources.SpecifyDb, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // A request made while a refresh is still running is dropped, because
                // RunWorkerAsync throws on a busy worker.
                if (bw_RefreshDBList.IsBusy == false)
                {
                    String _connstr;
                    // EditValue 0 means SQL Server authentication; for example server "srv1", user
                    // "u" and password "p" give "server=srv1;uid=u;pwd=p;". Any other value uses
                    // Windows integrated security.
                    if (ddAuthentication.EditValue.ToInt() == 0)
                        _connstr = string.Format("server={0};uid={1};pwd={2};", ddServer.Text, lUsername.Text, _Password);
                    else
                        _connstr = "server=" + ddServer.Text + ";Integrated Security=SSPI";

                    this.bw_RefreshDBList.RunWorkerAsync(_connstr);
                }
            }
        }

        private void tFileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

            // CheckFileExists is the dialog's own option that makes it require an existing file;
            // it is not a test of the chosen file.
            if (openFileDialog1.ShowDialog() == DialogResult.OK && openFileDialog1.CheckFileExists == true)
            {
                tFileName.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Only a Connected result closes the dialog with OK. The saved string carries the encoded
        /// password and the current data source type.
        /// </summary>
        private void comOk_Click(object sender, EventArgs e)
        {
            ConnectionTestResultEnum rr = TestConnection();
            if (rr == ConnectionTestResultEnum.Connected)
            {
                if (_StopRegisterSettings == false)
                {
                    _ConnectionString = GenerateCurrentGUIConnectionString(true);
                    AppSettingsManager.UpdateSettingsConnectionString(configFilePath, keyName, _ConnectionString, (int)dsp);
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            else if (rr == ConnectionTestResultEnum.NotExistDatabase)
            {
                // Asks whether to create the database; if it is created,
                // bwUpgrade_RunWorkerCompleted calls this handler again to retest and save.
                _UpgradeDatabase();
            }
            else
            {
                MessageBox.Show(global::JallaRel.Properties.Resources.ConnectionFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Same branches as comOk_Click, but a working connection only shows a message and the
        /// dialog stays open.
        /// </summary>
        private void comTest_Click(object sender, EventArgs e)
        {
            ConnectionTestResultEnum rr = TestConnection();
            if (rr == ConnectionTestResultEnum.Connected)
            {
                MessageBox.Show(global::JallaRel.Properties.Resources.ConnectionOk, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            if (rr == ConnectionTestResultEnum.NotExistDatabase)
            {
                _UpgradeDatabase();
            }
            else
            {
                MessageBox.Show(global::JallaRel.Properties.Resources.ConnectionFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void ddDataSource_EditValueChanged(object sender, EventArgs e)
        {
            // Goes through the property setter, so choosing a type in the list also switches the
            // layout; the username row is hidden for SQLite and shown for Access and SQL Server.
            this._DataSourceProvider = (DataSourceType)this.ddDataSource.EditValue.ToInt();
            (lciUsername ).Visibility = _DataSourceProvider == DataSourceType.SQLite ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        private void ddAuthentication_EditValueChanged(object sender, EventArgs e)
        {
            // Username and password are editable only for SQL Server authentication (EditValue 0).
            lUsername.Enabled = ddAuthentication.EditValue.ToInt() == 0;
            lPassword.Enabled = ddAuthentication.EditValue.ToInt() == 0;
            lUsername.Focus();
        }

        /// <summary>
        /// Runs every time the database box gets focus, fetching the same list as the refresh
        /// button.
        /// </summary>
        private void ddDatabase_Enter(object sender, EventArgs e)
        {
            if (ddServer.Text == "")
            {
                MessageBox.Show(global::JallaRel.Properties.Resources.SpecifyDb, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            if (bw_RefreshDBList.IsBusy == false)
            {
                String _connstr;
                if (ddAuthentication.EditValue.ToInt() == 0)
                    _connstr = string.Format("server={0};uid={1};pwd={2};", ddServer.Text, lUsername.Text, _Password);
                else
                    _connstr = "server=" + ddServer.Text + ";Integrated Security=SSPI";

                this.bw_RefreshDBList.RunWorkerAsync(_connstr);
            }
        }



        /// <summary>
        /// Access and SQLite are tested against the file path in tFileName, every other type
        /// against ddServer.Text; username and database name are passed whatever the type.
        /// </summary>
        public ConnectionTestResultEnum TestConnection()
        {
            return SqlDatabaseConnector.TestConnection
                 (_DataSourceProvider
                , ddAuthentication.EditValue.ToInt() == 0 ? SqlAuthentication.SqlServerAuthentication : SqlAuthentication.WindowsAuthentication
                , (_DataSourceProvider == DataSourceType.Access || _DataSourceProvider == DataSourceType.SQLite) ? this.tFileName.Text : this.ddServer.Text
                , lUsername.Text
                , this._Password
                , ddDatabase.Text);
        }

        /// <summary>
        /// Virtual so a subclass can supply the starting values; the base reads the stored string
        /// and splits it at each ';', and returns null when nothing is stored.
        /// </summary>
        protected virtual string[]? GetPreConnectionString()
        {
            var connStr = AppSettingsManager.GetConnectionString(configFilePath, keyName);
            return connStr?.Split(';');
        }

        /// <summary>
        /// With getEncodedPass true the password goes through
        /// AppSettingsManager.GetEncodedPassword, with null treated as an empty string; with false
        /// it is passed as typed. The result is also stored in _ConnectionString.
        /// </summary>
        public String GenerateCurrentGUIConnectionString(bool getEncodedPass)
        {
            String serNamOrFilePath = "";
            if (this._DataSourceProvider == DataSourceType.SQLite || this._DataSourceProvider == DataSourceType.Access)
            {
                serNamOrFilePath = this.tFileName.Text;
            }
            else
            {
                serNamOrFilePath = this.ddServer.Text;
            }
            this._ConnectionString = SqlDatabaseConnector.GenerateConnectionString(
                _DataSourceProvider
                , (SqlAuthentication)(ddAuthentication.EditValue)
                , serNamOrFilePath
                , this.lUsername.Text
                , getEncodedPass == true ? AppSettingsManager.GetEncodedPassword(this._Password == null ? "" : this._Password) : this._Password
                , ddDatabase.Text);

            return _ConnectionString;
        }

        /// <summary>
        /// Mode1 gives the form a height of 490 and Mode2 380, so the hidden groups leave no empty
        /// space.
        /// </summary>
        private void SetGuiByMode(GUIMode _mode)
        {
            this.mode = _mode;

            switch (_mode)
            {
                case GUIMode.Mode1:
                    {
                        lciServer.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                        // In Mode1 the database list is shown only when _ShowDataBaseName allows
                        // it; Mode2 hides it unconditionally.
                        if (showDataBaseName) lcgDatabaseList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                        lcgSqlLogin.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                        lcgSqlCompact.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                        this.Height = 490;
                    }; break;

                case GUIMode.Mode2:
                    {
                        lciServer.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                        lcgDatabaseList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                        lcgSqlLogin.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                        lcgSqlCompact.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                        this.Height = 380;
                    }; break;
            }
        }

        /// <summary>
        /// false greys out the whole layout and shows the progress group while an upgrade runs;
        /// true reverses both.
        /// </summary>
        private void ChangeEnablity(bool enable)
        {
            lcgProgressBar.Visibility = enable ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.layoutControl1.Enabled = enable;
        }

        /// <summary>
        /// Runs on the worker thread. When there is no string argument, or the connection fails to
        /// open, it returns without setting a result, and the completed handler then reports
        /// ConnectionTestFail.
        /// </summary>
        protected virtual void bw_RefreshDBList_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null) return;
            if (e.Argument is not string) return;

            SqlConnection conn = new SqlConnection(e.Argument.ToString());
            try
            {
                conn.Open();
            }
            catch
            {
                return;
            }

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = "sp_databases";

            // CloseConnection ties the connection's lifetime to the reader, which the completed
            // handler disposes after reading.
            SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

            e.Result = reader;
        }

        /// <summary>
        /// Runs on the UI thread, so it can fill ddDatabase directly.
        /// </summary>
        protected virtual void bw_RefreshDBList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result is SqlDataReader)
            {
                using SqlDataReader reader = (SqlDataReader)e.Result;

                List<String> rr = [];
                while (reader.Read())
                {
                    // Column 0 of the sp_databases result holds the database name.
                    rr.Add(reader.GetString(0));
                }

                ddDatabase.Properties.DataSource = rr;
            }
            else MessageBox.Show(global::JallaRel.Properties.Resources.ConnectionTestFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// The scan result is handed to the completed handler, which binds it only if it is a
        /// string array.
        /// </summary>
        protected virtual void bw_fillServer_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = SqlLocator.GetServers();

        }

        protected virtual void bw_fillServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed scan, or any result other than a string array, leaves the list empty and
            // keeps the "updating" glyph set in Load.
            if (e.Error == null && e.Result is String[])
            {
                var ss = (String[])e.Result;
                ddServer.Properties.DataSource = (String[])e.Result;
                // Swaps the busy glyph set in Load for the Tik image.
                ddServer.Properties.Buttons[1].ImageOptions.Image = global::JallaRel.Properties.Resources.Tik;

                // Only an empty server box is filled, so a server loaded from settings is kept.
                if (ddServer.Text == "" && ss.Length > 0) ddServer.Text = ss.FirstOrDefault();
            }
        }

        /// <summary>
        /// Answering No leaves the form unchanged. Yes disables the form and starts bwUpgrade with
        /// a snapshot of the current inputs.
        /// </summary>
        public void _UpgradeDatabase()
        {
            if (MessageBox.Show(global::JallaRel.Properties.Resources.DbNotExist, Application.CompanyName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ChangeEnablity(false);

                // The server argument follows the TestConnection rule: the file path for Access
                // and SQLite, the server name otherwise. The reporter receives bwUpgrade, whose
                // ProgressChanged handler shows each reported log line.
                var args = new DbUpgradeBackgroundWorkerArgs(
                                    this.GetDbCreationScript,
                                    this.GetDbStructureCreationScript,
                                    this.GetDbInitialDataScript,
                                    new CaldeNor.BackgroundWorkerProgressReporter(this.bwUpgrade),
                                    (_DataSourceProvider == DataSourceType.Access || _DataSourceProvider == DataSourceType.SQLite) ? tFileName.Text : ddServer.Text,
                                    lUsername.Text,
                                    _Password,
                                    _DataSourceProvider,
                                    (SqlAuthentication)ddAuthentication.EditValue,
                                    ddDatabase.Text);

                bwUpgrade.RunWorkerAsync(args);
            }
        }

        /// <summary>
        /// Any argument other than DbUpgradeBackgroundWorkerArgs leaves the result null, and the
        /// completed handler then just re-enables the form.
        /// </summary>
        private void bwUpgrade_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument is DbUpgradeBackgroundWorkerArgs)
            {
                var args = (DbUpgradeBackgroundWorkerArgs)e.Argument;
                var same = SqlDatabaseConnector.CreateDbRefreshSchema(
                                                    args.GetDbCreationScript
                                                    , args.GetDbStructureCreationScript
                                                    , args.GetDbInitialDataImportScript
                                                    , args.reporter
                                                    , args.serverName
                                                    , args.username
                                                    , args.password
                                                    , args.dbType
                                                    , args.authType
                                                    , args.dbName);

                e.Result = same;
            }
            return;
        }

        /// <summary>
        /// Only ProgressReportData states are shown; other progress reports do not change the
        /// label.
        /// </summary>
        private void bwUpgrade_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
                if (e.UserState is ProgressReportData)
                {
                    lUpgradeReport.Text = ((ProgressReportData)e.UserState).LogTxt;
                }
        }

        /// <summary>
        /// Re-enables the form and clears the log before anything else, so this runs even when the
        /// result is missing.
        /// </summary>
        private void bwUpgrade_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ChangeEnablity(true);
            lUpgradeReport.Text = "";
            if (e.Result != null && e.Result is UpgradeDbResult)
            {
                var result = (UpgradeDbResult)e.Result;
                // ErrorStr is shown with the Information icon for both success and failure.
                MessageBox.Show(result.ErrorStr, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // On success, OK is run again, so the new database is retested and, if Connected,
                // the settings are saved and the dialog closes.
                if (result.Succeed)
                    comOk_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Standard designer disposal of the components container before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the DevExpress layout, binds the event handlers used above, gives ddDatabase a
        /// refresh button tagged 1 and sets the file dialog to an sdf filter.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ddDatabase = new DevExpress.XtraEditors.LookUpEdit();
            this.tPassword2 = new DevExpress.XtraEditors.TextEdit();
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.lUpgradeReport = new DevExpress.XtraEditors.LabelControl();
            this.comCancel = new DevExpress.XtraEditors.SimpleButton();
            this.comOk = new DevExpress.XtraEditors.SimpleButton();
            this.comTest = new DevExpress.XtraEditors.SimpleButton();
            this.tFileName = new DevExpress.XtraEditors.ButtonEdit();
            this.ddAuthentication = new DevExpress.XtraEditors.LookUpEdit();
            this.lPassword = new DevExpress.XtraEditors.TextEdit();
            this.lUsername = new DevExpress.XtraEditors.TextEdit();
            this.ddServer = new DevExpress.XtraEditors.LookUpEdit();
            this.ddDataSource = new DevExpress.XtraEditors.LookUpEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgSqlLogin = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUsername = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgSqlCompact = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgDatabaseList = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgProgressBar = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.bw_RefreshDBList = new System.ComponentModel.BackgroundWorker();
            this.bw_fillServer = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.bwUpgrade = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSqlLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsername)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSqlCompact)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabaseList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(289, 13);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Enter information to connect to the data source or create it.";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ddDatabase);
            this.layoutControl1.Controls.Add(this.tPassword2);
            this.layoutControl1.Controls.Add(this.marqueeProgressBarControl1);
            this.layoutControl1.Controls.Add(this.lUpgradeReport);
            this.layoutControl1.Controls.Add(this.comCancel);
            this.layoutControl1.Controls.Add(this.comOk);
            this.layoutControl1.Controls.Add(this.comTest);
            this.layoutControl1.Controls.Add(this.tFileName);
            this.layoutControl1.Controls.Add(this.ddAuthentication);
            this.layoutControl1.Controls.Add(this.lPassword);
            this.layoutControl1.Controls.Add(this.lUsername);
            this.layoutControl1.Controls.Add(this.ddServer);
            this.layoutControl1.Controls.Add(this.ddDataSource);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(692, 268, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(384, 622);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            this.layoutControl1.AllowCustomization = false;
            // 
            // ddDatabase
            // 
            this.ddDatabase.Location = new System.Drawing.Point(112, 393);
            this.ddDatabase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddDatabase.Name = "ddDatabase";
            this.ddDatabase.Properties.AutoHeight = false;
            editorButtonImageOptions1.Image = global::JallaRel.Properties.Resources.refresh_16x16;
            this.ddDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", 1, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.ddDatabase.Properties.NullText = "";
            this.ddDatabase.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.ddDatabase.Size = new System.Drawing.Size(243, 24);
            this.ddDatabase.StyleController = this.layoutControl1;
            this.ddDatabase.TabIndex = 8;
            this.ddDatabase.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ddDatabase_ButtonClick);
            this.ddDatabase.Enter += new System.EventHandler(this.ddDatabase_Enter);
            // 
            // tPassword2
            // 
            this.tPassword2.EnterMoveNextControl = true;
            this.tPassword2.Location = new System.Drawing.Point(112, 320);
            this.tPassword2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tPassword2.Name = "tPassword2";
            this.tPassword2.Properties.PasswordChar = '*';
            this.tPassword2.Size = new System.Drawing.Size(243, 20);
            this.tPassword2.StyleController = this.layoutControl1;
            this.tPassword2.TabIndex = 7;
            // 
            // marqueeProgressBarControl1
            // 
            this.marqueeProgressBarControl1.EditValue = 0;
            this.marqueeProgressBarControl1.Location = new System.Drawing.Point(23, 463);
            this.marqueeProgressBarControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            this.marqueeProgressBarControl1.Size = new System.Drawing.Size(337, 12);
            this.marqueeProgressBarControl1.StyleController = this.layoutControl1;
            this.marqueeProgressBarControl1.TabIndex = 1;
            // 
            // lUpgradeReport
            // 
            this.lUpgradeReport.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.lUpgradeReport.Appearance.Options.UseForeColor = true;
            this.lUpgradeReport.Appearance.Options.UseTextOptions = true;
            this.lUpgradeReport.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lUpgradeReport.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lUpgradeReport.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lUpgradeReport.Location = new System.Drawing.Point(23, 479);
            this.lUpgradeReport.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lUpgradeReport.Name = "lUpgradeReport";
            this.lUpgradeReport.Size = new System.Drawing.Size(337, 46);
            this.lUpgradeReport.StyleController = this.layoutControl1;
            this.lUpgradeReport.TabIndex = 1;
            this.lUpgradeReport.Text = "labelControl2";
            // 
            // comCancel
            // 
            this.comCancel.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.comCancel.Appearance.Options.UseFont = true;
            this.comCancel.Location = new System.Drawing.Point(135, 577);
            this.comCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(117, 33);
            this.comCancel.StyleController = this.layoutControl1;
            this.comCancel.TabIndex = 10;
            this.comCancel.Text = "&Cancel";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // comOk
            // 
            this.comOk.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            this.comOk.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.comOk.Appearance.Options.UseBackColor = true;
            this.comOk.Appearance.Options.UseFont = true;
            this.comOk.Location = new System.Drawing.Point(256, 577);
            this.comOk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comOk.Name = "comOk";
            this.comOk.Size = new System.Drawing.Size(116, 33);
            this.comOk.StyleController = this.layoutControl1;
            this.comOk.TabIndex = 11;
            this.comOk.Text = "&OK";
            this.comOk.Click += new System.EventHandler(this.comOk_Click);
            // 
            // comTest
            // 
            this.comTest.Location = new System.Drawing.Point(247, 433);
            this.comTest.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comTest.Name = "comTest";
            this.comTest.Size = new System.Drawing.Size(108, 26);
            this.comTest.StyleController = this.layoutControl1;
            this.comTest.TabIndex = 9;
            this.comTest.Text = "&Test Connection";
            this.comTest.Click += new System.EventHandler(this.comTest_Click);
            // 
            // tFileName
            // 
            this.tFileName.EnterMoveNextControl = true;
            this.tFileName.Location = new System.Drawing.Point(112, 292);
            this.tFileName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tFileName.Name = "tFileName";
            this.tFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tFileName.Size = new System.Drawing.Size(243, 20);
            this.tFileName.StyleController = this.layoutControl1;
            this.tFileName.TabIndex = 6;
            this.tFileName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.tFileName_ButtonClick);
            // 
            // ddAuthentication
            // 
            this.ddAuthentication.EnterMoveNextControl = true;
            this.ddAuthentication.Location = new System.Drawing.Point(112, 163);
            this.ddAuthentication.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddAuthentication.Name = "ddAuthentication";
            this.ddAuthentication.Properties.Appearance.BackColor = System.Drawing.Color.Gainsboro;
            this.ddAuthentication.Properties.Appearance.Options.UseBackColor = true;
            this.ddAuthentication.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddAuthentication.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 23, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.ddAuthentication.Properties.NullText = "";
            this.ddAuthentication.Size = new System.Drawing.Size(243, 20);
            this.ddAuthentication.StyleController = this.layoutControl1;
            this.ddAuthentication.TabIndex = 3;
            this.ddAuthentication.EditValueChanged += new System.EventHandler(this.ddAuthentication_EditValueChanged);
            // 
            // lPassword
            // 
            this.lPassword.EnterMoveNextControl = true;
            this.lPassword.Location = new System.Drawing.Point(112, 219);
            this.lPassword.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lPassword.Name = "lPassword";
            this.lPassword.Properties.PasswordChar = '*';
            this.lPassword.Size = new System.Drawing.Size(243, 20);
            this.lPassword.StyleController = this.layoutControl1;
            this.lPassword.TabIndex = 5;
            // 
            // lUsername
            // 
            this.lUsername.EnterMoveNextControl = true;
            this.lUsername.Location = new System.Drawing.Point(112, 191);
            this.lUsername.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lUsername.Name = "lUsername";
            this.lUsername.Size = new System.Drawing.Size(243, 20);
            this.lUsername.StyleController = this.layoutControl1;
            this.lUsername.TabIndex = 4;
            // 
            // ddServer
            // 
            this.ddServer.EnterMoveNextControl = true;
            this.ddServer.Location = new System.Drawing.Point(112, 90);
            this.ddServer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddServer.Name = "ddServer";
            editorButtonImageOptions2.Image = global::JallaRel.Properties.Resources.Tik;
            this.ddServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.ddServer.Properties.NullText = "";
            this.ddServer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.ddServer.Size = new System.Drawing.Size(243, 24);
            this.ddServer.StyleController = this.layoutControl1;
            this.ddServer.TabIndex = 2;
            // 
            // ddDataSource
            // 
            this.ddDataSource.EnterMoveNextControl = true;
            this.ddDataSource.Location = new System.Drawing.Point(112, 62);
            this.ddDataSource.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddDataSource.Name = "ddDataSource";
            this.ddDataSource.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ddDataSource.Properties.Appearance.Options.UseBackColor = true;
            this.ddDataSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddDataSource.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 23, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.ddDataSource.Properties.NullText = "";
            this.ddDataSource.Size = new System.Drawing.Size(243, 20);
            this.ddDataSource.StyleController = this.layoutControl1;
            this.ddDataSource.TabIndex = 0;
            this.ddDataSource.EditValueChanged += new System.EventHandler(this.ddDataSource_EditValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem1,
            this.lcgSqlLogin,
            this.lcgSqlCompact,
            this.lcgDatabaseList,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.emptySpaceItem3,
            this.layoutControlGroup4,
            this.lcgProgressBar,
            this.layoutControlItem9,
            this.emptySpaceItem4,
            this.emptySpaceItem2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(384, 622);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(364, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 517);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(364, 48);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgSqlLogin
            // 
            this.lcgSqlLogin.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.lciUsername,
            this.layoutControlItem7});
            this.lcgSqlLogin.Location = new System.Drawing.Point(0, 118);
            this.lcgSqlLogin.Name = "lcgSqlLogin";
            this.lcgSqlLogin.Size = new System.Drawing.Size(364, 129);
            this.lcgSqlLogin.Text = "Server Login";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.ddAuthentication;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(340, 28);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.Text = "Authentication";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(76, 13);
            // 
            // lciUsername
            // 
            this.lciUsername.Control = this.lUsername;
            this.lciUsername.Location = new System.Drawing.Point(0, 28);
            this.lciUsername.MaxSize = new System.Drawing.Size(335, 28);
            this.lciUsername.MinSize = new System.Drawing.Size(335, 28);
            this.lciUsername.Name = "lciUsername";
            this.lciUsername.Size = new System.Drawing.Size(340, 28);
            this.lciUsername.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUsername.Text = "Login";
            this.lciUsername.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.lPassword;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 56);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(340, 28);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.Text = "Password";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(76, 13);
            // 
            // lcgSqlCompact
            // 
            this.lcgSqlCompact.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem14});
            this.lcgSqlCompact.Location = new System.Drawing.Point(0, 247);
            this.lcgSqlCompact.Name = "lcgSqlCompact";
            this.lcgSqlCompact.Size = new System.Drawing.Size(364, 101);
            this.lcgSqlCompact.Text = "Server Login";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.tFileName;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(340, 28);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.Text = "Db File";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.tPassword2;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 28);
            this.layoutControlItem14.MaxSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem14.MinSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(340, 28);
            this.layoutControlItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.Text = "Password";
            this.layoutControlItem14.TextSize = new System.Drawing.Size(76, 13);
            // 
            // lcgDatabaseList
            // 
            this.lcgDatabaseList.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.lcgDatabaseList.Location = new System.Drawing.Point(0, 348);
            this.lcgDatabaseList.Name = "lcgDatabaseList";
            this.lcgDatabaseList.Size = new System.Drawing.Size(364, 73);
            this.lcgDatabaseList.Text = "Choose Database";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ddDatabase;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(340, 28);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "Database Name";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.comOk;
            this.layoutControlItem10.Location = new System.Drawing.Point(244, 565);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(120, 37);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(120, 37);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(120, 37);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.comCancel;
            this.layoutControlItem11.Location = new System.Drawing.Point(123, 565);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(121, 37);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(121, 37);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(121, 37);
            this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 565);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(121, 28);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(123, 37);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.lciServer});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 17);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(364, 101);
            this.layoutControlGroup4.Text = "Server Specification";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ddDataSource;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(335, 28);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(340, 28);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Text = "Server Type";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(76, 13);
            // 
            // lciServer
            // 
            this.lciServer.Control = this.ddServer;
            this.lciServer.Location = new System.Drawing.Point(0, 28);
            this.lciServer.MaxSize = new System.Drawing.Size(335, 28);
            this.lciServer.MinSize = new System.Drawing.Size(335, 28);
            this.lciServer.Name = "lciServer";
            this.lciServer.Size = new System.Drawing.Size(340, 28);
            this.lciServer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciServer.Text = "Server Name";
            this.lciServer.TextSize = new System.Drawing.Size(76, 13);
            // 
            // lcgProgressBar
            // 
            this.lcgProgressBar.GroupBordersVisible = false;
            this.lcgProgressBar.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem13});
            this.lcgProgressBar.Location = new System.Drawing.Point(0, 451);
            this.lcgProgressBar.Name = "lcgProgressBar";
            this.lcgProgressBar.Size = new System.Drawing.Size(364, 66);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.lUpgradeReport;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 16);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(363, 50);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(363, 50);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new DevExpress.XtraLayout.Utils.Padding(13, 13, 2, 2);
            this.layoutControlItem12.Size = new System.Drawing.Size(364, 50);
            this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.marqueeProgressBarControl1;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(363, 16);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(363, 16);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new DevExpress.XtraLayout.Utils.Padding(13, 13, 2, 2);
            this.layoutControlItem13.Size = new System.Drawing.Size(364, 16);
            this.layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.comTest;
            this.layoutControlItem9.Location = new System.Drawing.Point(235, 421);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(111, 30);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(111, 30);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 1, 2, 2);
            this.layoutControlItem9.Size = new System.Drawing.Size(111, 30);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 421);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(235, 0);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(235, 24);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(235, 30);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(346, 421);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(18, 30);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // bw_RefreshDBList
            // 
            this.bw_RefreshDBList.WorkerReportsProgress = true;
            this.bw_RefreshDBList.WorkerSupportsCancellation = true;
            this.bw_RefreshDBList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_RefreshDBList_DoWork);
            this.bw_RefreshDBList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RefreshDBList_RunWorkerCompleted);
            // 
            // bw_fillServer
            // 
            this.bw_fillServer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_fillServer_DoWork);
            this.bw_fillServer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_fillServer_RunWorkerCompleted);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "sdf";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Database files (*.sdf)|*.sdf|All files (*.*)|*.*";
            // 
            // bwUpgrade
            // 
            this.bwUpgrade.WorkerReportsProgress = true;
            this.bwUpgrade.WorkerSupportsCancellation = true;
            this.bwUpgrade.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwUpgrade_DoWork);
            this.bwUpgrade.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwUpgrade_ProgressChanged);
            this.bwUpgrade.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwUpgrade_RunWorkerCompleted);
            // 
            // FrmDatabaseSpecification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 622);
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDatabseSpecification";
            this.Text = "Form1";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmDatabseSpecification_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ddDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSqlLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsername)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSqlCompact)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabaseList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.TextEdit tPassword2;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DevExpress.XtraEditors.LabelControl lUpgradeReport;
        private DevExpress.XtraEditors.SimpleButton comCancel;
        private DevExpress.XtraEditors.SimpleButton comOk;
        private DevExpress.XtraEditors.SimpleButton comTest;
        private DevExpress.XtraEditors.ButtonEdit tFileName;
        private DevExpress.XtraEditors.LookUpEdit ddAuthentication;
        private DevExpress.XtraEditors.TextEdit lPassword;
        private DevExpress.XtraEditors.TextEdit lUsername;
        private DevExpress.XtraEditors.LookUpEdit ddServer;
        private DevExpress.XtraEditors.LookUpEdit ddDataSource;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSqlLogin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem lciUsername;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSqlCompact;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDatabaseList;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciServer;
        private DevExpress.XtraLayout.LayoutControlGroup lcgProgressBar;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Runs sp_databases for ddDatabase; it is started from both ddDatabase_ButtonClick and
        /// ddDatabase_Enter.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bw_RefreshDBList;
        private DevExpress.XtraEditors.LookUpEdit ddDatabase;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        /// <summary>
        /// Started once in Load to fill the server list.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bw_fillServer;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Reports progress, which the ProgressReporter passed in _UpgradeDatabase depends on.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwUpgrade;
    }
}
