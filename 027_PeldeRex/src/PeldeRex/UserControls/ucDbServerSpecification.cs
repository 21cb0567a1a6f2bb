/*
 * A DevExpress user control that collects SQL Server connection settings (server, authentication
 * mode, login, password and, optionally, a database) and can list the databases on the chosen
 * server. On load it starts a background search for servers and fills the fields from a connection
 * string stored in the ProgramData settings under _SettingsKey. A successful _TestConnection
 * raises _ServerTestedSuccessfully. The control handles that event itself by starting
 * bw_RefreshDBList, and the names it returns, minus _DbToExclude, fill either the check list or
 * the database lookup. The shared flag canFetchDbList is set by any edit and cleared by a finished
 * fetch, and Ctrl_Enter retests only while it is set.
 */
using DevExpress.XtraEditors.Controls;
using RhoAppSettingsManagement.Logic;
using GarmeVo;
using ZalraVia;
using ZalraVia.Conversions;
using ZalraVia.EnumAndResourceHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;


namespace PeldeRex.UserControls
{
    public partial class ucDbServerSpecification : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Starts true so the first field entered can trigger a test. After a list loads, entering
        /// fields does nothing until some parameter is edited again.
        /// </summary>
        private bool canFetchDbList = true;

        /// <summary>
        /// Passed to every test and connection-string build. A database list is fetched only when
        /// this is SQLServer or SQLFileBase.
        /// </summary>
        private DataSourceType _DataSourceProvider = DataSourceType.SQLServer;

        private DatabaseListTypeEnum dbListType;

        /// <summary>
        /// Names are compared in lower case on both sides, so "MASTER" or "Master" returned by the
        /// server is dropped as well.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> _DbToExclude { get; set; } = new List<string>() { "master", "model", "msdb", "tempdb" };

        /// <summary>
        /// None hides the whole database group but leaves the inner items as they were. CheckList
        /// and Lookup show the group and exactly one of its two items.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DatabaseListTypeEnum _DatabaseListType
        {
            get { return dbListType; }
            set
            {
                dbListType = value;
                if (value == DatabaseListTypeEnum.None) {
                    lcgDatabaseSpecification.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                } else {
                    lcgDatabaseSpecification.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                }

                if (value == DatabaseListTypeEnum.CheckList) {
                    lciDbCheckList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lciDbLookup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
                if (value == DatabaseListTypeEnum.Lookup) {
                    lciDbCheckList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    lciDbLookup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                }
            }
        }
        /// <summary>
        /// The getter reads only the server group's borders. It matches the other two groups only
        /// when the value was last set through this property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowInGroups
        {
            get { return lcgServerSpecification.GroupBordersVisible; }
            set
            {
                lcgDatabaseSpecification.GroupBordersVisible = value;
                lcgServerAuthentication.GroupBordersVisible = value;
                lcgServerSpecification.GroupBordersVisible = value;
            }
        }

        /// <summary>
        /// Private alias of Password, used by the load, test and fetch code.
        /// </summary>
        private string _Password { get { return lPassword.Text; } set { lPassword.Text = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String ServerName { get { return ddServer.Text; } set { ddServer.Text = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String Username { get { return lUsername.Text; } set { lUsername.Text = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String Password { get { return lPassword.Text; } set { lPassword.Text = value; } }

        /// <summary>
        /// Setting key used both to read the stored connection string on Load and to write it on
        /// save. A different key must be set before Load runs.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String _SettingsKey { get; set; } = "SettingsKey";

        /// <summary>
        /// Raised with the filtered list of database names as sender, not with this control.
        /// </summary>
        public event EventHandler _DataBaseListFetched;
        public event EventHandler _DatabaseTestedSuccessfully;
        public event EventHandler _ParametersChanged;
        public event EventHandler _ServerTestedSuccessfully;
        public event EventHandler _DbCheckChanged;

        /// <summary>
        /// Each -= before its += removes any earlier subscription of the same handler, so the
        /// handler is attached exactly once.
        /// </summary>
        public ucDbServerSpecification()
        {
            InitializeComponent();
            _ServerTestedSuccessfully -= UcDbServerSpecification__ServerTestedSuccessfully;
            _ServerTestedSuccessfully += UcDbServerSpecification__ServerTestedSuccessfully;
            this.ucCheckList1.ItemCheck -= UcCheckList1_ItemCheck;
            this.ucCheckList1.ItemCheck += UcCheckList1_ItemCheck;
        }

        /// <summary>
        /// The server search is started before the stored values are applied, so it runs while the
        /// fields fill. Each assignment fires the editors' change handlers, which set
        /// canFetchDbList and raise _ParametersChanged. Setting ddAuthentication last enables or
        /// disables the login fields to match. An exception at any step skips the remaining
        /// assignments and is not passed on.
        /// </summary>
        private void ucDbServerSpecification_Load(object sender, EventArgs e)
        {
            ddServer.Focus();
            // Index 1 is the glyph button added in the designer. It shows the updating image until
            // bw_fillServer_RunWorkerCompleted replaces it.
            if (ddServer != null && ddServer.Properties.Buttons.Count > 1)
            {
                ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.updating;
            }
            // The lookup binds "Id" as value and "Name" as text. Throughout the class, value 0 is
            // treated as SQL Server authentication with login and password.
            ddAuthentication.Properties.DataSource = typeof(SqlAuthentication).ToEnumListStruct(PeldeRex.Properties.Resources.ResourceManager);
            ddAuthentication.Properties.ValueMember = "Id";
            ddAuthentication.Properties.DisplayMember = "Name";
            try
            {
                bw_fillServer.RunWorkerAsync();
                String[] constr = GetPreConnectionStringFromConfig();
                ConnectionStringElemetsStruct elements = new ConnectionStringElemetsStruct(constr);
                _Password = elements.Password;
                ddServer.Text = elements.ServerNameOrFilePath;
                lUsername.Text = elements.Username;
                ddDatabase.Text = elements.DbName;
                ddAuthentication.EditValue = (int)elements.AuthType;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a wait cursor and restores the arrow on every return path. Validation failures
        /// show a message and report ServerConnectionFailed without contacting the server.
        /// </summary>
        public ConnectionTestResultEnum _TestConnection()
        {
            this.Cursor = Cursors.WaitCursor;
            if (ddServer.Text == "")
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(PeldeRex.Properties.Resources.SpecifyDb, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ConnectionTestResultEnum.ServerConnectionFailed;
            }
            else if (lUsername.Text == "" && lPassword.Text == "" && ddAuthentication.EditValue.ToInt() == 0)
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(PeldeRex.Properties.Resources.CredentialMissing, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ConnectionTestResultEnum.ServerConnectionFailed;
            }
            else
            {
                // Non-zero authentication values all map to Windows authentication here. For
                // SQLFileBase the server name is sent as an empty string.
                ConnectionTestResultEnum result = SqlDatabaseConnector.TestConnection(_DataSourceProvider,
                  ddAuthentication.EditValue.ToInt() == 0 ? SqlAuthentication.SqlServerAuthentication : SqlAuthentication.WindowsAuthentication,
                 _DataSourceProvider == DataSourceType.SQLFileBase ? "" : ddServer.Text,
                 lUsername.Text, _Password, ddDatabase.Text
                    );
                if (result == ConnectionTestResultEnum.ConnectionCompleted)
                {
                    _DatabaseTestedSuccessfully?.Invoke(this, EventArgs.Empty);
                }
                // ConnectionCompleted raises both events, and ServerConnectionOnly raises only the
                // server one. The server event is what starts the database list refresh.
                if (result == ConnectionTestResultEnum.ServerConnectionOnly || result == ConnectionTestResultEnum.ConnectionCompleted)
                {
                    _ServerTestedSuccessfully?.Invoke(this, EventArgs.Empty);
                }
                this.Cursor = Cursors.Arrow;
                return result;
            }
        }

        /// <summary>
        /// Combines the checked items and the lookup text. The lookup text is appended even when it
        /// also appears among the checked items, so duplicates are possible.
        /// </summary>
        public List<String> _GetCheckedDatabaseList()
        {
            List<String> checkedDb = new List<string>();
            if (ucCheckList1.CheckedItems != null)
            {
                foreach (String item in ucCheckList1.CheckedItems)
                {
                    checkedDb.Add(item);
                }
            }
            if (!String.IsNullOrEmpty(ddDatabase.Text))
            {
                checkedDb.Add(ddDatabase.Text);
            }
            return checkedDb;
        }

        /// <summary>
        /// Builds a connection string with no initial catalog, so sp_databases lists the whole
        /// server. Nothing happens while a fetch is already running.
        /// </summary>
        private void UcDbServerSpecification__ServerTestedSuccessfully(object sender, EventArgs e)

        {
            if (!bw_RefreshDBList.IsBusy)
            {
                if (_DataSourceProvider == DataSourceType.SQLServer || _DataSourceProvider == DataSourceType.SQLFileBase)
                {
                    var csb = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder { DataSource = ddServer.Text };
                    if (ddAuthentication.EditValue.ToInt() == 0) { csb.UserID = lUsername.Text; csb.Password = _Password; }
                    else { csb.IntegratedSecurity = true; }
                    String constr = csb.ConnectionString;
                    bw_RefreshDBList.RunWorkerAsync(constr);
                }
            }
        }

        /// <summary>
        /// Passes the check list's ItemCheck on to listeners as _DbCheckChanged, with this control
        /// as sender.
        /// </summary>
        private void UcCheckList1_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            _DbCheckChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by the server, login, password and database editors. It re-enables fetching so
        /// the next Ctrl_Enter retests with the new values.
        /// </summary>
        private void Ctrl_EditValueChanged(object sender, EventArgs e)
        {
            canFetchDbList = true;
            _ParametersChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ddAuthentication_EditValueChanged(object sender, EventArgs e)
        {
            // Login and password are editable only for value 0. Under Windows authentication they
            // are disabled but keep their text.
            lUsername.Enabled = ddAuthentication.EditValue.ToInt() == 0;
            lPassword.Enabled = ddAuthentication.EditValue.ToInt() == 0;
            lUsername.Focus();
            Ctrl_EditValueChanged(sender, e);
        }

        private void ddDatabase_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Tag 1 is given in the designer to the glyph button of ddDatabase, so only that
            // button refreshes the list and the combo button is ignored.
            if (e.Button.Tag != null && e.Button.Tag.ToInt() == 1)
            {
                if (ddServer.Text == "")
                {
                    MessageBox.Show(PeldeRex.Properties.Resources.SpecifyDb, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    if (!bw_RefreshDBList.IsBusy)
                    {
                        if (_DataSourceProvider == DataSourceType.SQLServer || _DataSourceProvider == DataSourceType.SQLFileBase)
                        {
                            var csb = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder { DataSource = ddServer.Text };
                            if (ddAuthentication.EditValue.ToInt() == 0) { csb.UserID = lUsername.Text; csb.Password = _Password; }
                            else { csb.IntegratedSecurity = true; }
                            String constr = csb.ConnectionString;

                            bw_RefreshDBList.RunWorkerAsync(constr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wired to Enter of every editor. It demands both login and password under SQL Server
        /// authentication, which is stricter than _TestConnection. For example, Windows
        /// authentication with server "X" and no login goes on to the test, while SQL
        /// authentication with only a login returns early.
        /// </summary>
        public void Ctrl_Enter(object sender, EventArgs e)
        {
            if (ddServer.Text == "" || (ddAuthentication.EditValue.ToInt() == 0 && ((lUsername.Text == "" || lPassword.Text == ""))) || !canFetchDbList)
            { return; }
            else
            {
                if (!bw_RefreshDBList.IsBusy)
                {
                    _TestConnection();
                }
            }
        }

        /// <summary>
        /// Returns the stored value split on ';' for ConnectionStringElemetsStruct. A missing key
        /// gives an empty array.
        /// </summary>
        public virtual String[] GetPreConnectionStringFromConfig()
        {
            var conf = AppSettingsManager.GetConfigPath_ProgramData(null);
            var con = AppSettingsManager.FixPasswordToGet(AppSettingsManager.GetValue(conf, _SettingsKey));
            if (con == null)
            {
                return new String[] { };
            }

            return con.Split(';');
        }

        /// <summary>
        /// Casts the lookup value straight to SqlAuthentication, so the enum list's Id values must
        /// equal the enum values.
        /// </summary>
        public virtual String GenerateConnectionString()
        {
            return SqlDatabaseConnector.GenerateConnectionString(_DataSourceProvider,
                                ((SqlAuthentication)ddAuthentication.EditValue.ToInt()),
                                ddServer.Text, lUsername.Text, lPassword.Text, ddDatabase.Text);
        }

        /// <summary>
        /// Counterpart of GetPreConnectionStringFromConfig: it writes under the same path and key
        /// that Load reads.
        /// </summary>
        public virtual void SaveConnectionStringToConfig()
        {
            String constring = GenerateConnectionString();
            var conf = AppSettingsManager.GetConfigPath_ProgramData(null);
            AppSettingsManager.UpdateAppSettings(conf, _SettingsKey, AppSettingsManager.FixPasswordToPut(constring));
        }

        /// <summary>
        /// Runs on the worker thread. Any open or execute failure leaves e.Result null, which the
        /// completed handler reports as a failed connection.
        /// </summary>
        protected virtual void bw_RefreshDBList_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null) { return; }
            if (!(e.Argument is String)) { return; }

            Microsoft.Data.SqlClient.SqlConnection conn = new Microsoft.Data.SqlClient.SqlConnection(e.Argument.ToString());
            try
            {
                conn.Open();
            }
            catch
            {
                return;
            }
            Microsoft.Data.SqlClient.SqlDataReader reader = null;
            Microsoft.Data.SqlClient.SqlCommand cmdSql = new Microsoft.Data.SqlClient.SqlCommand();
            cmdSql.Connection = conn;
            cmdSql.CommandType = CommandType.StoredProcedure;
            cmdSql.CommandText = "sp_databases";

            try
            {
                // CloseConnection ties the connection's lifetime to the reader, so closing the
                // reader in the completed handler also closes the connection.
                reader = cmdSql.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Close();
                return;
            }
            e.Result = reader;
        }

        /// <summary>
        /// Runs on the UI thread and reads the reader handed over from DoWork. Column 0 of
        /// sp_databases holds the database name.
        /// </summary>
        protected virtual void bw_RefreshDBList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is Microsoft.Data.SqlClient.SqlDataReader)
            {
                IEnumerable<String> dbToExcludeLower = _DbToExclude.Select(x => x.ToLower());
                Microsoft.Data.SqlClient.SqlDataReader dataReader = (Microsoft.Data.SqlClient.SqlDataReader)e.Result;
                List<String> source = new List<String>();

                try
                {
                    while (dataReader.Read())
                    {
                        var val = dataReader.GetString(0);
                        if (!dbToExcludeLower.Contains(val.ToLower()))
                        {
                            source.Add(val);
                        }
                    }
                }
                finally
                {
                    dataReader.Close();
                }
                // The flag is cleared only after a successful read, so later field entries skip
                // retesting until a parameter changes.
                _DataBaseListFetched?.Invoke(source, EventArgs.Empty);
                canFetchDbList = false;
                // Any type other than CheckList, including None, sends the list to the lookup
                // editor.
                if (_DatabaseListType == DatabaseListTypeEnum.CheckList)
                {
                    this.ucCheckList1.DataSource = source;
                }
                else
                {
                    this.ddDatabase.Properties.DataSource = source;
                }
            }
            else
            {
                MessageBox.Show(PeldeRex.Properties.Resources.ConnectionTestFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The completed handler uses the result only when it is a string array, so any other
        /// result leaves the server list and button image unchanged.
        /// </summary>
        protected virtual void bw_fillServer_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = GarmeVo.SqlLocator.GetServers();
        }

        protected virtual void bw_fillServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is String[])
            {
                String[] sources = (String[])e.Result;
                
                ddServer.Properties.DataSource = (String[])e.Result;
                ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.Tik;
                // Fills the first server found only when the user has not typed or loaded one
                // already.
                if (ddServer.Text == "" && sources.Length > 0)
                {
                    ddServer.Text = sources.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Chooses how the database section of _DatabaseListType shows the fetched names: hidden, a
        /// single-choice lookup or a multi-choice check list.
        /// </summary>
        public enum DatabaseListTypeEnum
        {
            None,
            Lookup,
            CheckList
        }
    }
}
