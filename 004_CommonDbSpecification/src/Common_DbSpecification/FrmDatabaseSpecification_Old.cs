/*
 * Lets the user pick a data source type and either a server with login details or a database file,
 * test the connection, and store the resulting connection string under a settings key. On load it
 * splits the stored string on ';' and fills the controls from it, while a background worker looks
 * for servers to fill the server list. The fields `dsp` and `mode` decide which controls are read:
 * `tFileName` or `ddServer` for the location, and `tPassword2` or `lPassword` for the password.
 * When a test reports that the server answered but the database failed, `_UpgradeDatabase` runs
 * `SqlDatabaseConnector.CreateDbRefreshSchema` on `bwUpgrade` with the caller's script delegates.
 * On success it calls `comOk_Click` again, which retests the connection and saves it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using ZalraVia.EnumAndResourceHelper;
using RhoAppSettingsManagement.Logic;
using GarmeVo;

using Microsoft.SqlServer.Management.Smo;
using CaldeNor;
using ZalraVia.Conversions;
using System.Linq;

namespace JallaRel
{
    public partial class FrmDatabaseSpecification_Old : Form
    {
        /// <summary>
        /// Stores the flag so that `SetGuiByMode` respects it when it switches to Mode1, and shows
        /// or hides the database group at once. Mode2 hides that group whatever this flag holds.
        /// </summary>
        public bool _ShowDataBaseName
        {
            get => showDataBaseName;
            set
            {
                showDataBaseName = value;
                if (value)
                    lcgDatabaseList.Visibility = LayoutVisibility.Always;
                else
                    lcgDatabaseList.Visibility = LayoutVisibility.Never;
            }
        }        

        /// <summary>
        /// When true, `comOk_Click` closes with OK without building `_ConnectionString` or writing
        /// it to the settings.
        /// </summary>
        public bool _StopRegisterSettings { set; get; }
        /// <summary>
        /// Overwritten on every call to `GenerateCurrentGUIConnectionString`. When `comOk_Click`
        /// builds it, the password inside is encoded.
        /// </summary>
        public string _ConnectionString { set; get; }
        /// <summary>
        /// The setter stores the value, pushes it into `ddDataSource` and switches the layout.
        /// SQLServer gives Mode1, and SQLCompact and SQLite both give Mode2. Any other value leaves
        /// `mode` and the layout as they were.
        /// </summary>
        public DataSourceType _DataSourceProvider
        {
            set
            {
                dsp = value;
                ddDataSource.EditValue = (int)value;
                if (value == DataSourceType.SQLServer)
                {
                    SetGuiByMode(GUIMode.Mode1);
                }
                else if (value == DataSourceType.SQLCompact)
                {
                    SetGuiByMode(GUIMode.Mode2);
                }
                else if (value == DataSourceType.SQLite)
                {
                    SetGuiByMode(GUIMode.Mode2);
                }                
            }
            get => this.dsp;
        }
        /// <summary>
        /// Reads or writes whichever password box belongs to the current `mode`. `mode` must
        /// therefore be set before a password is assigned, as `FrmDatabseSpecification_Load` does
        /// by setting `_DataSourceProvider` first.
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
        private DataSourceType dsp = DataSourceType.SQLServer;
        /// <summary>
        /// Mode1 shows server name, login group and database list. Mode2 shows only the file path
        /// and its password.
        /// </summary>
        private enum GUIMode { Mode1, Mode2 }
        private GUIMode mode = GUIMode.Mode1;

        /// <summary>
        /// Default settings key, used when no key or a null key is passed to a constructor.
        /// </summary>
        public static string KEYNAME = SqlDatabaseConnector.KEYNAME;
        private string keyName;
        /// <summary>
        /// Stays null unless the constructor taking `configFileName` is used. It is passed as-is to
        /// every `AppSettingsManager` call.
        /// </summary>
        private string configFilePath = null;
        /// <summary>
        /// The three script delegates are not called by this form. They are only handed on to
        /// `CreateDbRefreshSchema` through `DbUpgradeBackgroundWorkerArgs`.
        /// </summary>
        private Func<DataSourceType, string, Server, string> GetDbCreationScript;
        private Func<DataSourceType, string, string> GetDbStructureCreationScript ;
        private Func<DataSourceType, string, string> GetDbInitialDataScript ;

        #region FILLGUI

        /// <summary>
        /// Uses the default key and leaves the window title as the designer set it.
        /// </summary>
        protected FrmDatabaseSpecification_Old(
                Func<DataSourceType, string, Server, string> _GetDbCreationScript,
                Func<DataSourceType, string, string> _GetDbStructureCreationScript,
                Func<DataSourceType, string, string> _GetDbInitialDataScript
            )
        {
            this.InitializeComponent();
            this.DialogResult = DialogResult.None;
            this.keyName = KEYNAME;
            this.GetDbCreationScript = _GetDbCreationScript;
            this.GetDbStructureCreationScript = _GetDbStructureCreationScript;
            this.GetDbInitialDataScript = _GetDbInitialDataScript;                        
        }

        /// <summary>
        /// A null `keyName` falls back to `KEYNAME`. The chosen key also becomes the window title.
        /// </summary>
        public FrmDatabaseSpecification_Old(
            
              string keyName
            , Func<DataSourceType, string, Server, string> _GetDbCreationScript
            , Func<DataSourceType, string, string> _GetDbStructureCreationScript
            , Func<DataSourceType, string, string> _GetDbInitialDataScript 
            )
        {
            this.InitializeComponent();
            this.DialogResult = DialogResult.None;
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
        /// آدرس فایل کانفیگ را اصلاح می کند
        /// </summary>
        public FrmDatabaseSpecification_Old(
                  string configFileName
                , string keyName
                , Func<DataSourceType, string, Server, string> _GetDbCreationScript
                , Func<DataSourceType, string, string> _GetDbStructureCreationScript
                , Func<DataSourceType, string, string> _GetDbInitialDataScript               
            )
        {
            // Same as the key-only constructor, but it also stores the settings file path used to
            // read and write the connection string.
            this.InitializeComponent();
            this.DialogResult = DialogResult.None;
            if (keyName != null)
                this.keyName = keyName;
            else
                this.keyName = KEYNAME;
            this.Text = this.keyName;
            // آدرس فایل کانفیگ مشخص شده
            this.configFilePath = configFileName;            
            this.GetDbCreationScript = _GetDbCreationScript;
            this.GetDbStructureCreationScript = _GetDbStructureCreationScript;
            this.GetDbInitialDataScript = _GetDbInitialDataScript;                       
        }

        /// <summary>
        /// Order matters here. The lookups get their data sources before any `EditValue` is set,
        /// and `_DataSourceProvider` is set before `_Password` so the password lands in the box for
        /// that mode.
        /// </summary>
        private void FrmDatabseSpecification_Load(object sender, EventArgs e)
        {            

            ddServer.Focus();            
            // Shows the busy image on the server glyph button until
            // `bw_fillServer_RunWorkerCompleted` swaps it back.
            ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.updating;
            lcgProgressBar.Visibility = LayoutVisibility.Never;

            lUpgradeReport.Text = "";
            this.ddDataSource.Properties.DataSource = ZalraVia.EnumAndResourceHelper.Extensions.ToEnumListStruct(typeof(DataSourceType), Properties.Resources.ResourceManager, null);
            this.ddDataSource.Properties.ValueMember = ("Id");
            this.ddDataSource.Properties.DisplayMember = ("Name");

            this.ddAuthentication.Properties.DataSource = ZalraVia.EnumAndResourceHelper.Extensions.ToEnumListStruct(typeof(SqlAuthentication), Properties.Resources.ResourceManager, null);
            this.ddAuthentication.Properties.ValueMember = ("Id");
            this.ddAuthentication.Properties.DisplayMember = ("Name");

            // Any exception while reading or applying the stored string is swallowed. The form
            // then stays with whatever was filled in before the throw.
            try
            {                 
                // Started before the stored string is read, so server discovery runs alongside the
                // rest of loading.
                this.bw_fillServer.RunWorkerAsync();
                string[] constr = GetPreConnectionString();

                ConnectionStringElemetsStruct connectionStringInf = new ConnectionStringElemetsStruct(constr);
                _DataSourceProvider = connectionStringInf.DBType;

                tFileName.Text = connectionStringInf.ServerNameOrFilePath;
                _Password = connectionStringInf.Password;

                // The same value goes into both the file box and the server box. Only the one
                // matching the provider is read later.
                this.ddServer.Text = connectionStringInf.ServerNameOrFilePath;            
                this.ddDataSource.EditValue = (int)connectionStringInf.DBType;
                this.lUsername.Text = connectionStringInf.Username;            
                this.ddDatabase.Text = connectionStringInf.DbName;                            
                this.ddAuthentication.EditValue = (int)connectionStringInf.AuthType;                

                // Called directly so the provider is applied again and the Login row is hidden for
                // SQLite after the stored values are loaded.
                ddDataSource_EditValueChanged(null, null);
            }
            catch
            {
            }
        }

        #endregion

        #region EVENTHANDLER

        
        private void ddDatabase_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
              // Only the glyph button whose Tag is 1 reloads the list. The designer gives the
              // refresh button that tag, while the combo button has none.
              if (e.Button.Tag != null) 
                   if (e.Button.Tag.ToInt(0) == 1)  
                   {
                        // A database list needs a server, so an empty server name stops here with
                        // a message.
                        if (ddServer.Text == "") {                               
                            MessageBox.Show(Properties.Resources.SpecifyDb, 
                            Application.CompanyName , 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);   

                            return;
                        }

                        if (!bw_RefreshDBList.IsBusy) {                            
                            // With SqlServerAuthentication, the user and the mode's password (null
                            // becomes "") go into the string. Any other choice uses integrated
                            // security.
                            string connectionStringToSeachersver = ddAuthentication.EditValue.ToInt(0) == (int)SqlAuthentication.SqlServerAuthentication
                                ? new SqlConnectionStringBuilder { DataSource = ddServer.Text, UserID = lUsername.Text, Password = this._Password ?? "" }.ConnectionString
                                : new SqlConnectionStringBuilder { DataSource = ddServer.Text, IntegratedSecurity = true }.ConnectionString;
                            // The `IsBusy` check keeps a second click from calling
                            // `RunWorkerAsync` on a worker that is still running, which
                            // BackgroundWorker rejects with an exception.
                            bw_RefreshDBList.RunWorkerAsync(connectionStringToSeachersver);
                        }                   
                   }
        }

        /// <summary>
        /// Puts the chosen file path into the box only when the dialog returns OK. Cancelling keeps
        /// the old text.
        /// </summary>
        private void tFileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if(openFileDialog1.ShowDialog() == DialogResult.OK)
            {                
                tFileName.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// A full success saves the settings (unless told not to) and closes with OK.
        /// ServerOKDbFailed offers to create the database. Any other result shows a failure message
        /// and the form stays open.
        /// </summary>
        private void comOk_Click(object sender, EventArgs e)
        {
            ConnectionTestResultEnum testResult = TestConnection();
            if ( testResult == ConnectionTestResultEnum.Successfull)
            {
                if (!_StopRegisterSettings)
                {
                    // Built with the password encoded. The provider is passed as its int value
                    // taken from `dsp`.
                    this._ConnectionString = this.GenerateCurrentGUIConnectionString(true);
                    AppSettingsManager.UpdateSettingsConnectionString(configFilePath, keyName, _ConnectionString, (int)dsp);
                }

                DialogResult = DialogResult.OK;
                this.Close();
            }
            else if(testResult == ConnectionTestResultEnum.ServerOKDbFailed)
            {                
                // If the upgrade succeeds, `bwUpgrade_RunWorkerCompleted` calls this handler
                // again, so the test and save run a second time.
                _UpgradeDatabase();
            }            
            else
                MessageBox.Show(Properties.Resources.ConnectionFail,
                 Application.CompanyName,
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Error);
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            // The form closes with Cancel and the settings are left untouched.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Same three-way branch as `comOk_Click`, but a success only reports, without saving or
        /// closing.
        /// </summary>
        private void comTest_Click(object sender, EventArgs e)
        {
            ConnectionTestResultEnum testResult = TestConnection();
            if ( testResult == ConnectionTestResultEnum.Successfull)
                MessageBox.Show(Properties.Resources.ConnectionOk,
                  Application.CompanyName,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information);
            else if(testResult == ConnectionTestResultEnum.ServerOKDbFailed)
            {                
                _UpgradeDatabase();
            }
            else 
                MessageBox.Show(Properties.Resources.ConnectionFail,
                   Application.CompanyName,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
        }

        #endregion

        #region EVENT_HANDLERS_GUI
        private void ddDataSource_EditValueChanged(object sender, EventArgs e)
        {            
            // A value that `ToInt(0)` cannot turn into a number becomes 0 before the cast. Going
            // through the property also switches the layout mode.
            _DataSourceProvider = (DataSourceType)ddDataSource.EditValue.ToInt(0);
            // The Login row is hidden for SQLite and shown for every other provider.
            lciUsername.Visibility = _DataSourceProvider == DataSourceType.SQLite ? LayoutVisibility.Never : LayoutVisibility.Always;
        }

        private void ddAuthentication_EditValueChanged(object sender, EventArgs e)
        {
            // Login and password boxes are enabled only for SqlServerAuthentication. Windows
            // authentication needs neither.
            lUsername.Enabled = ddAuthentication.EditValue.ToInt(0) == (int)SqlAuthentication.SqlServerAuthentication;
            lPassword.Enabled = ddAuthentication.EditValue.ToInt(0) == (int)SqlAuthentication.SqlServerAuthentication;
            this.lUsername.Focus();
        }


        /// <summary>
        /// Runs each time the database box gets focus, so the list is reloaded on every entry
        /// unless a load is still running. An empty server name shows the message on each entry.
        /// </summary>
        private void ddDatabase_Enter(object sender, EventArgs e)
        {
            if (ddServer.Text == "")
            {
                MessageBox.Show(Properties.Resources.SpecifyDb,
                         Application.CompanyName,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Error);
                return;
            }

            if (!bw_RefreshDBList.IsBusy)
            {
                string connectionStringToSeachersver = ddAuthentication.EditValue.ToInt(0) == (int)SqlAuthentication.SqlServerAuthentication
                    ? new SqlConnectionStringBuilder { DataSource = ddServer.Text, UserID = lUsername.Text, Password = this._Password ?? "" }.ConnectionString
                    : new SqlConnectionStringBuilder { DataSource = ddServer.Text, IntegratedSecurity = true }.ConnectionString;
                bw_RefreshDBList.RunWorkerAsync(connectionStringToSeachersver);
            }   

        }
        #endregion

        #region BusinessLogic

        #region private_methods

        /// <summary>
        /// بررسی و تست صحت اطلاعات
        /// </summary>
        public ConnectionTestResultEnum TestConnection()
        {
            // An authentication value of 0 is treated as SqlServerAuthentication and any other
            // value as WindowsAuthentication. For SQLite and SQLCompact the file path takes the
            // place of the server name.
            var result = SqlDatabaseConnector.TestConnection(
                _DataSourceProvider
                , this.ddAuthentication.EditValue.ToInt(0) == 0 ? SqlAuthentication.SqlServerAuthentication : SqlAuthentication.WindowsAuthentication
                , _DataSourceProvider == DataSourceType.SQLite || _DataSourceProvider == DataSourceType.SQLCompact ?
                this.tFileName.Text :
                this.ddServer.Text
                , this.lUsername.Text
                , this._Password
                , this.ddDatabase.Text
                );
            // The result drives the three-way branch in `comOk_Click` and `comTest_Click`.
            return result;
        }
        /// <summary>
        /// Picks the file path for SQLCompact and SQLite and the server name otherwise.
        /// `getEncodedPass` decides whether the password is passed through `GetEncodedPassword`
        /// first.
        /// </summary>
        public string GenerateCurrentGUIConnectionString(bool getEncodedPass)
        {
            string serverNameOrFilePath = "";
            if (_DataSourceProvider == DataSourceType.SQLCompact
                    || _DataSourceProvider == DataSourceType.SQLite)
                serverNameOrFilePath = this.tFileName.Text;
            else
                serverNameOrFilePath = this.ddServer.Text;

            // Writes `_ConnectionString` as a side effect, as well as returning it.
            _ConnectionString = SqlDatabaseConnector.GenerateConnectionString(
                _DataSourceProvider
                , (SqlAuthentication)this.ddAuthentication.EditValue
                , serverNameOrFilePath
                , this.lUsername.Text
                , getEncodedPass ? AppSettingsManager.GetEncodedPassword(this._Password ?? "") : this._Password
                , this.ddDatabase.Text
                );

            return _ConnectionString;

        }

        /// <summary>
        /// مشخص کردی ظاهر اصلی پنجره 
        /// </summary>
        private void SetGuiByMode(GUIMode _mode)
        {
            // `mode` is stored before the layout changes, so `_Password` reads and writes the
            // matching box from now on.
            this.mode = _mode;
            switch (_mode)
            {
                case GUIMode.Mode1:
                    lciServer.Visibility = LayoutVisibility.Always;
                    // The database group is shown only if `_ShowDataBaseName` allows it.
                    if (showDataBaseName)
                        lcgDatabaseList.Visibility = LayoutVisibility.Always;
                    lcgSqlLogin.Visibility = LayoutVisibility.Always;
                    lcgSqlCompact.Visibility = LayoutVisibility.Never;
                    // The form height is fitted to the visible groups: 490 for Mode1 and 380 for
                    // Mode2.
                    Height = 490;
                    break;

                case GUIMode.Mode2:
                    lciServer.Visibility = LayoutVisibility.Never;
                    lcgDatabaseList.Visibility = LayoutVisibility.Never;
                    lcgSqlLogin.Visibility = LayoutVisibility.Never;
                    lcgSqlCompact.Visibility = LayoutVisibility.Always;
                    Height = 380;
                    break;
            }
        }

        protected virtual string[] GetPreConnectionString()
        {
            // Returns null when no setting exists for the key, because of `?.`. It is virtual, so
            // a derived form can supply the parts itself.
            return AppSettingsManager.GetConnectionString(configFilePath, keyName)?.Split(';');
        }

        #endregion

        #region UI_DEPENDENT

        private void ChangeEnablity(bool enable)
        {
            // With `false` the whole layout is disabled and the progress group is shown; `true`
            // reverses both.
            lcgProgressBar.Visibility = enable ? LayoutVisibility.Never : LayoutVisibility.Always;
            layoutControl1.Enabled = enable;            
        }

        #endregion

        #region BW_DOWRK

        protected virtual void bw_RefreshDBList_DoWork(object sender, DoWorkEventArgs e)
        {
            // An argument that is not a string, or a failed open, returns with no result. The
            // completed handler then shows the failure message.
            if (e.Argument == null)
                return;
            if (!(e.Argument is string))
                return;
            
            SqlConnection c = new SqlConnection(e.Argument.ToString());

            try
            {
                c.Open();
            }
            catch
            {
                return;
            }
            SqlCommand cm = new SqlCommand();
            cm.Connection = c;
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "sp_databases";
            // The open reader is handed to the UI thread as the result. Because of
            // `CloseConnection`, the connection closes when the completed handler disposes the
            // reader.
            SqlDataReader r = cm.ExecuteReader(CommandBehavior.CloseConnection);
            e.Result = r;
        }

        protected virtual void bw_RefreshDBList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Anything but an error-free `SqlDataReader` result, including the early returns in
            // `DoWork`, counts as a failure.
            if (e.Error == null && e.Result is SqlDataReader)
            {
                using SqlDataReader reader = (SqlDataReader)e.Result;
                List<string> list = new List<string>();
                while (reader.Read())
                {
                    // Only the first column is read. `sp_databases` returns the database name
                    // there.
                    list.Add(reader.GetString(0));
                }
                ddDatabase.Properties.DataSource = list;
            }
            else
                MessageBox.Show(Properties.Resources.ConnectionTestFail,
                    Application.CompanyName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
        }

        protected virtual void bw_fillServer_DoWork(object sender, DoWorkEventArgs e){
            // متد زیر به همه نویی اس کیو ال مروجود لوکال ماشین دسترسی پیدا می کند
            string[] list = SqlLocator.GetServers();
            // The result must be a `string[]`, because the completed handler ignores any other
            // type.
            e.Result = list;         
        }

        protected virtual void bw_fillServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e){
            // مقادیر به دست آمده به گزینه های سمت کاربر ارسال می شود
            if (e.Error == null && e.Result is string[]){
                string[] list = (string[])e.Result;
                // On error or a wrong result type this block is skipped and the glyph keeps its
                // busy image.
                ddServer.Properties.DataSource = (string[])e.Result;
                ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.Tik;
                // The first found server is filled in only when the box is still empty, so a
                // server loaded from settings is not replaced. The `Length > 0` check ensures
                // `FirstOrDefault` returns a real name.
                if(ddServer.Text == "" && list.Length > 0)
                    ddServer.Text = list.FirstOrDefault();
            }

        }


        public void _UpgradeDatabase()
        {
            // Nothing happens unless the user answers Yes.
            var result = MessageBox.Show(Properties.Resources.DbNotExist,Application.CompanyName, MessageBoxButtons.YesNo , MessageBoxIcon.Question);
            if(result != DialogResult.Yes)
            {
                return;
            }

            // The layout is disabled before the worker starts and is enabled again only in
            // `bwUpgrade_RunWorkerCompleted`.
            this.ChangeEnablity(false);
            // All control values are copied into the struct here on the UI thread, so
            // `bwUpgrade_DoWork` never touches a control. The reporter wraps `bwUpgrade`, so
            // progress comes back through `ProgressChanged`.
            DbUpgradeBackgroundWorkerArgs args = new DbUpgradeBackgroundWorkerArgs(
                this.GetDbCreationScript
                , this.GetDbStructureCreationScript
                , this.GetDbInitialDataScript
                , new BackgroundWorkerProgressReporter(this.bwUpgrade, 0)
                , _DataSourceProvider == DataSourceType.SQLite || _DataSourceProvider == DataSourceType.SQLCompact ? this.tFileName.Text : this.ddServer.Text
                , this.lUsername.Text
                , this._Password
                , _DataSourceProvider
                , (SqlAuthentication)this.ddAuthentication.EditValue
                , this.ddDatabase.Text
            );
            bwUpgrade.RunWorkerAsync(args);
        }

        private void bwUpgrade_DoWork(object sender, DoWorkEventArgs e)
        {
            // For any other argument type, `Result` stays null and the completed handler only
            // re-enables the form.
            if (e.Argument is DbUpgradeBackgroundWorkerArgs)
            {
                DbUpgradeBackgroundWorkerArgs args = (DbUpgradeBackgroundWorkerArgs)e.Argument;
                UpgradeDbResult result = SqlDatabaseConnector.CreateDbRefreshSchema(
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


                e.Result = result;
            }
        }

        private void bwUpgrade_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Shows the latest log text under the progress bar. Each report replaces the text
            // before it.
            if (e.UserState is ProgressReportData)
                lUpgradeReport.Text = ((ProgressReportData)e.UserState).LogTxt;   
        }

        private void bwUpgrade_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form is enabled and the report text cleared before the result message is shown.
            this.ChangeEnablity(true);              
            lUpgradeReport.Text = "";
            if (e.Result != null && e.Result is UpgradeDbResult)
            {
                UpgradeDbResult result = (UpgradeDbResult)e.Result;
                // `ErrorStr` is shown with the information icon whether or not the upgrade
                // succeeded.
                MessageBox.Show(result.ErrorStr, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // On success `comOk_Click` runs again, which retests the connection and, when it
                // passes, saves the settings and closes.
                if (result.Succeed)
                    this.comOk_Click(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Holds the values copied from the controls for one upgrade run, so the worker thread
        /// reads only this copy and never the controls.
        /// </summary>
        private struct DbUpgradeBackgroundWorkerArgs
        {
            public DbUpgradeBackgroundWorkerArgs(
                  Func<DataSourceType, string, Server, string> _GetDbCreationScript
                , Func<DataSourceType, string, string> _GetDbStructureCreationScript
                , Func<DataSourceType, string, string> _GetDbInitialDataImportScript
                , IProgressReporter _reporter
                , string _serverName
                , string _username
                , string _password
                , DataSourceType _dbType
                , SqlAuthentication _authType
                , string _dbName)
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

            public Func<DataSourceType, string, Server, string> GetDbCreationScript { get; set; }
            public Func<DataSourceType, string, string> GetDbStructureCreationScript { get; set; }
            public Func<DataSourceType, string, string> GetDbInitialDataImportScript {get;set;}
            public IProgressReporter reporter { get; set; }
            public string serverName { get; set; }
            public string username { get; set; }
            public string password { get; set; }
            public DataSourceType dbType { get; set; }
            public SqlAuthentication authType { get; set; }
            public string dbName { get; set; }
        }        


        #endregion
        #endregion

    }



}
