/*
 * Edits the database part of a connection token: a database box with refresh and create buttons, a
 * package size field and SQL Server option checkboxes. A host passes in a token through
 * _SetByToken, which copies its values into the controls, or through _SetToken, which only sets
 * the layout. _SetProvider then shows or hides options and resizes the control, reporting the new
 * height through _HeightChanged. User edits flow back through Ctrl_EditValueChanged into the same
 * token object the host passed in, and the loading flag stops that write-back while a token is
 * being loaded. The database list is fetched on a BackgroundWorker and cached against a clone of
 * the token, so it reloads only when the token changes.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Data;
using Microsoft.Data.SqlClient;
using ZalraVia.Conversions;
using GarmeVo;
using static GarmeVo.DataProviderConnection.DataConnectionToken;
using System.Collections.Generic;
using HeightChangedHandler = JallaRel.EventHandlers.HeightChangedHandler;

namespace JallaRel.UserControls
{
    public partial class ucDatabaseSpecification : XtraUserControl
    {
        public event EventHandler _Changed;
        /// <summary>
        /// Carries the height chosen in _SetProvider: 71 for the SQL Server kinds, 50 for every
        /// other provider.
        /// </summary>
        public event HeightChangedHandler _HeightChanged;
        /// <summary>
        /// Raised only after _CreateDb has created a database and IDbCreator reported no error.
        /// </summary>
        public event EventHandler _DatabaseCreated;

        /// <summary>
        /// Hidden from designer serialization so the form designer does not store these runtime
        /// values; each property reads and writes its control directly, not the token.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _AsynchronousProcessing
        {
            get { return cAssynchronousProcessing.Checked; }
            set { cAssynchronousProcessing.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _TrustedConnection
        {
            get { return cTrustedConnection.Checked; }
            set { cTrustedConnection.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _DatabaseName
        {
            get { return ddDatabase.Text; }
            set { ddDatabase.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _PackageSize
        {
            // Empty text gives 0; any other text goes through the ToInt extension, e.g. "4096"
            // gives 4096. The key filter on nPackageSize limits typed input to digits and editing
            // keys.
            get { return (nPackageSize.Text == "") ? 0 : nPackageSize.Text.ToInt(); }
            set { nPackageSize.Text = value.ToString(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _TrustedConnectionVisible 
        {
            get { return this.lciTrustedConnection.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
            // Visibility is set on the layout item rather than on the checkbox, so hiding it also
            // removes its slot from the layout.
            set { this.lciTrustedConnection.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _AsynchronousProcessingVisible 
        {
            get { return this.lciAssynchronousProcessing.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
            set { this.lciAssynchronousProcessing.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _PackageSizeVisible
        {
            get { return this.lciPackageSize.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
            set { this.lciPackageSize.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never; }
        }


        /// <summary>
        /// Assigned in the Load handler by matching button tags; they stay null until then, so
        /// visibility changes made before Load do not reach the buttons.
        /// </summary>
        private DevExpress.XtraEditors.Controls.EditorButton refreshBtn;
        private DevExpress.XtraEditors.Controls.EditorButton createBtn;

        /// <summary>
        /// Clone of the token taken when the database list last loaded; IsEqual against it decides
        /// whether Enter or _SetByToken should query the server again.
        /// </summary>
        private IDataConnectionToken lastRefreshedToken;

        private IDataConnectionToken _Token;
        private DataProviderEnum provider;
        private string prefix;
        /// <summary>
        /// True while _SetByToken copies token values into the controls; Ctrl_EditValueChanged
        /// ignores all changes during that time.
        /// </summary>
        private bool loading;

        public ucDatabaseSpecification()
        {
            InitializeComponent();
        }

        private void ucDatabaseSpecification_Load(object sender, EventArgs e)
        {
            //get reference to buttons
            foreach (DevExpress.XtraEditors.Controls.EditorButton btn in this.ddDatabase.Properties.Buttons)
            {
                // The designer gives the Refresh button tag 1 and the Create Db button tag 2; the
                // dropdown button has no tag and matches neither.
                if (btn.Tag.ToString("") == "1")
                {
                    refreshBtn = btn;
                }
                else if (btn.Tag.ToString("") == "2")
                {
                    createBtn = btn;
                }
            }
        }

        /// <summary>
        /// Returns false and marks the database box with a critical error when the name is empty,
        /// unless the provider is SQLite, WebAPI or None. The mark is removed on the next user edit
        /// through Ctrl_EditValueChanged. _Token must be set before calling.
        /// </summary>
        public bool _Validate()
        {
            if (ddDatabase.Text == ""
                && _Token.GetProvider() != DataProviderEnum.SQLite
                && _Token.GetProvider() != DataProviderEnum.WebAPI
                && _Token.GetProvider() != DataProviderEnum.None)
            {
                dxErrorProvider1.SetError(ddDatabase, "Can not be empty", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                return false;
            }
            return true;
        }

        private void _ClearErrors()
        {
            dxErrorProvider1.ClearErrors();
        }

        /// <summary>
        /// Keeps the token reference, so later edits write back into this same object. The token
        /// and prefix are stored even when the token is null, but a null token stops before any
        /// control changes. With refreshList true, the list is queried only if the token differs
        /// from the one last loaded.
        /// </summary>
        public void _SetByToken(IDataConnectionToken _token, string _prefix, bool refreshList = false)
        {
            this._Token = _token;
            this.prefix = _prefix;

            if (_token == null)
                return;

            loading = true;

            //db name
            _DatabaseName = _token.DbName_Alias;
            // Runs before the values are copied so that the layout and button visibility already
            // match the new provider.
            _SetProvider(_token.GetProvider(), this.prefix);

            //trusted connection
            if (_token is ISqlConnectionToken)
            {
                cTrustedConnection.Checked = ((ISqlConnectionToken)_token).TrustedConnection;
                cTrustServerCertificate.Checked = ((ISqlConnectionToken)_token).TrustServerCertificate;

                // A token is expected to match only one of these two SQL Server kinds; both blocks
                // copy the same two settings, and only SQLServer has Encrypt.
                if (_token is GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)
                {
                    cAssynchronousProcessing.Checked = ((GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)_token).AsynchronousProcessing;
                    nPackageSize.EditValue = ((GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)_token).PacketSize;
                    // Encrypt is stored as an integer; only the value 1 ticks the box.
                    cEncrypt.Checked = ((GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)_token).Encrypt == 1;
                }
                if (_token is SQLServer_ByIPAddress)
                {
                    cAssynchronousProcessing.Checked = ((SQLServer_ByIPAddress)_token).AsynchronousProcessing;
                    nPackageSize.EditValue = ((SQLServer_ByIPAddress)_token).PacketSize;
                }
            }

            if (refreshList)
            {
                if (lastRefreshedToken == null || !_Token.IsEqual(lastRefreshedToken))
                    _RefreshDbList();
            }
            // The refresh runs asynchronously, so the list usually arrives after the flag has been
            // cleared.
            loading = false;
        }

        public void _SetTokenByValues()
        {
            _SetTokenByValues(this._Token);
        }

        /// <summary>
        /// Reverse of _SetByToken: writes the current control values into t. A null t does nothing,
        /// and fields that t's type lacks are left alone.
        /// </summary>
        public void _SetTokenByValues(IDataConnectionToken t)
        {
            if (t == null)
                return;

            t.DbName_Alias = ddDatabase.Text;
            if (t is ISqlConnectionToken)
            {
                ((ISqlConnectionToken)t).TrustedConnection = cTrustedConnection.Checked;
                ((ISqlConnectionToken)t).TrustServerCertificate = cTrustServerCertificate.Checked;

                if (t is GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)
                {
                    ((GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)t).AsynchronousProcessing = cAssynchronousProcessing.Checked;
                    ((GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)t).PacketSize = nPackageSize.EditValue.ToInt();
                    ((GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)t).Encrypt = cEncrypt.Checked ? 1 : 0;
                }
                if (t is SQLServer_ByIPAddress)
                {
                    ((SQLServer_ByIPAddress)t).AsynchronousProcessing = cAssynchronousProcessing.Checked;
                    ((SQLServer_ByIPAddress)t).PacketSize = nPackageSize.EditValue.ToInt();
                }
            }
        }

        /// <summary>
        /// Both fields are set first because SetDatabaseListButtonVisibilityProvider reads
        /// provider, together with _Token.
        /// </summary>
        public void _SetProvider(DataProviderEnum _provider, string _prefix)
        {
            this.prefix = _prefix;
            this.provider = _provider;

            SetDatabaseListButtonVisibilityProvider();

            // Encrypt is hidden first so that every provider outside the four SQL Server kinds
            // ends with it hidden; the switch shows it again for those kinds.
            lciEncrypt.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            switch (_provider)
            {
                case DataProviderEnum.SQLExpress:
                case DataProviderEnum.SQL_ByIPAddress:
                case DataProviderEnum.SQLServer:
                case DataProviderEnum.SQLExpress_InDataDirectory:

                    lciEncrypt.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                    _TrustedConnectionVisible = true;
                    // The control resizes itself and also reports the same height, so a host can
                    // adjust its own layout to match.
                    this.Height = 71;
                    _HeightChanged?.Invoke(this, new EventHandlers.HeightChangedArgs(71));
                    break;
                default:
                    {
                        _TrustedConnectionVisible = false;
                        this.Height = 50;
                        _HeightChanged?.Invoke(this, new EventHandlers.HeightChangedArgs(50));
                    }
                    break;
            }

            // Package size and asynchronous processing apply only to SQLServer and
            // SQL_ByIPAddress, the two token types that carry those fields in _SetByToken.
            switch (_provider)
            {
                case DataProviderEnum.SQL_ByIPAddress:
                case DataProviderEnum.SQLServer:
                    _PackageSizeVisible = true;
                    _AsynchronousProcessingVisible = true;
                    break;
                default:
                    _PackageSizeVisible = false;
                    _AsynchronousProcessingVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Like _SetByToken, but only stores the token and adjusts the layout; the controls keep
        /// their values and the list is not refreshed. A null token leaves the prefix and layout as
        /// they were.
        /// </summary>
        public void _SetToken(IDataConnectionToken _token, string _prefix)
        {
            this._Token = _token;
            if (_Token == null)
                return;

            _SetProvider(_Token.GetProvider(), _prefix);
        }

        /// <summary>
        /// Lets through digits from both the top row and the keypad, plus editing and arrow keys.
        /// SuppressKeyPress swallows any other key, so letters never reach the package size box.
        /// </summary>
        private void spinEdit1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.D0:
                case System.Windows.Forms.Keys.D1:
                case System.Windows.Forms.Keys.D2:
                case System.Windows.Forms.Keys.D3:
                case System.Windows.Forms.Keys.D4:
                case System.Windows.Forms.Keys.D5:
                case System.Windows.Forms.Keys.D6:
                case System.Windows.Forms.Keys.D7:
                case System.Windows.Forms.Keys.D8:
                case System.Windows.Forms.Keys.D9:
                case System.Windows.Forms.Keys.NumPad0:
                case System.Windows.Forms.Keys.NumPad1:
                case System.Windows.Forms.Keys.NumPad2:
                case System.Windows.Forms.Keys.NumPad3:
                case System.Windows.Forms.Keys.NumPad4:
                case System.Windows.Forms.Keys.NumPad5:
                case System.Windows.Forms.Keys.NumPad6:
                case System.Windows.Forms.Keys.NumPad7:
                case System.Windows.Forms.Keys.NumPad8:
                case System.Windows.Forms.Keys.NumPad9:
                case System.Windows.Forms.Keys.Delete:
                case System.Windows.Forms.Keys.Back:
                case System.Windows.Forms.Keys.Tab:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Down:
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Insert:
                    return;
            }
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Wired by the designer to the database box, package size, asynchronous and trusted
        /// connection controls. It raises _Changed first, then clears validation marks and writes
        /// every control value into the current token.
        /// </summary>
        private void Ctrl_EditValueChanged(object sender, EventArgs e)
        {
            if (loading)
                return;

            _Changed?.Invoke(this, EventArgs.Empty);
            _ClearErrors();
            _SetTokenByValues();
        }

        private void _RefreshDbList()
        {
            // RunWorkerAsync throws if the worker is already running, so a request made while one
            // is in flight is dropped.
            if (bw_RefreshDBList.IsBusy || _Token == null)
                return;

            // Only the two SQL Server kinds can list databases; for any other provider nothing
            // happens and the list stays as it is. Each token supplies a server-level connection
            // string.
            if (_Token.GetProvider() == DataProviderEnum.SQL_ByIPAddress)
            {
                var connstring = ((SQLServer_ByIPAddress)_Token).GetServerConnectionString_ByVars();
                bw_RefreshDBList.RunWorkerAsync(connstring);
            }
            else if (_Token.GetProvider() == DataProviderEnum.SQLServer)
            {
                var connstring = ((GarmeVo.DataProviderConnection.DataConnectionToken.SQLServer)_Token).GetServerConnectionString_ByVars();
                bw_RefreshDBList.RunWorkerAsync(connstring);
            }
        }

        /// <summary>
        /// Runs on a worker thread. It opens a connection, runs sp_databases and passes the
        /// still-open reader to the UI thread as the result. Any failure is swallowed, leaving
        /// Result null and Error unset.
        /// </summary>
        protected virtual void bw_RefreshDBList_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null)
                return;

            if (!(e.Argument is string))
                return;

            try
            {
                var conn = new Microsoft.Data.SqlClient.SqlConnection(e.Argument.ToString());
                conn.Open();

                var command = new Microsoft.Data.SqlClient.SqlCommand()
                {
                    Connection = conn,
                    CommandType = System.Data.CommandType.StoredProcedure,
                    CommandText = "sp_databases"
                };

                // CloseConnection makes closing the reader also close the connection, so the
                // completion handler only has to close the reader.
                SqlDataReader dr = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                e.Result = dr;
            }
            catch { }
        }

        /// <summary>
        /// Runs on the UI thread. A missing or non-reader result, as after a failed query, returns
        /// early and leaves lastRefreshedToken unchanged, so the next Enter tries again.
        /// </summary>
        protected virtual void bw_RefreshDBList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(e.Result is Microsoft.Data.SqlClient.SqlDataReader))
                return;

            SqlDataReader dr = (SqlDataReader)e.Result;

            List<string> l = new List<string>();

            while (dr.Read())
            {
                // Column 0 holds the database name; for example, three rows give a three-item list
                // as the box's data source.
                l.Add(dr.GetString(0));
            }

            ddDatabase.Properties.DataSource = l;

            try
            {
                dr.Close();
            }
            catch { }

            // The clone keeps the token's state at this moment, so a later change to _Token makes
            // IsEqual fail and triggers a reload.
            lastRefreshedToken = this._Token.Clone();
        }

        private void ddDatabase_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The dropdown button has no tag, so opening the list ends here.
            if (e.Button.Tag == null)
                return;

            // Refresh needs a token to build a connection string; without one the user sees the
            // SpecifyDb message instead.
            if (e.Button.Tag.ToInt() == 1)
            {
                //refresh button
                if (_Token == null)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Properties.Resources.SpecifyDb,
                        System.Windows.Forms.Application.CompanyName,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                }

                _RefreshDbList();
            }
            else if (e.Button.Tag.ToInt() == 2)
            {
                //create button
                _CreateDb();
            }
        }


        /// <summary>
        /// The refresh button shows only for providers whose list can be queried, and the create
        /// button only when the token can create databases. Buttons still null before Load are
        /// skipped.
        /// </summary>
        private void SetDatabaseListButtonVisibilityProvider()
        {
            if (refreshBtn != null)
            {
                refreshBtn.Visible = (provider == DataProviderEnum.SQL_ByIPAddress ||
                        provider == DataProviderEnum.SQLServer);
            }

            if (createBtn != null)
            {
                createBtn.Visible = (_Token is IDbCreator);
            }
        }

        /// <summary>
        /// Checks run in this order: a token, a reachable server, a non-empty name, a database not
        /// already present, and the user's confirmation. The first check that fails shows a message
        /// and returns false; only success raises _DatabaseCreated.
        /// </summary>
        private bool _CreateDb()
        {
            string dbName = ddDatabase.Text;

            if (_Token == null)
            {
                System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.ucDatabaseSpecification_CanNotConnectToTheServer,
                    System.Windows.Forms.Application.CompanyName,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            else if (!_Token.TestServerConnection(null)._ConnectionResult)
            {
                System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.ucDatabaseSpecification_CanNotConnectToTheServer,
                    System.Windows.Forms.Application.CompanyName,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(ddDatabase.Text))
            {
                System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.ucDatabaseSpecification_SpecifiyDBNameToCreate,
                    System.Windows.Forms.Application.CompanyName,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            // The existence check runs only after a list has been loaded into the box. Before any
            // refresh, DataSource is null, and creation goes straight to the confirmation.
            if (ddDatabase.Properties.DataSource != null &&
                ddDatabase.Properties.DataSource is List<string> &&
                _Token is IDbCreator)
            {
                Exception exError;
                bool dbExists = ((IDbCreator)_Token).DatabaseExists(dbName, out exError);
                if (dbExists)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Properties.Resources.ucDatabaseSpecification_DBAlreadyExists,
                        System.Windows.Forms.Application.CompanyName,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
                else if (exError != null)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Properties.Resources.ucDatabaseSpecification_Error + System.Environment.NewLine +
                        exError.Message + System.Environment.NewLine +
                        exError.StackTrace,
                        System.Windows.Forms.Application.CompanyName,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }

            if (System.Windows.Forms.MessageBox.Show(
                string.Format(Properties.Resources.ucDatabaseSpecification_SureToCreateDatabase, ddDatabase.Text),
                System.Windows.Forms.Application.CompanyName,
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return false;

            // A token that is not an IDbCreator passes the confirmation and then falls through to
            // return false without creating anything.
            if (_Token is IDbCreator)
            {
                Exception ex;
                ((IDbCreator)_Token).CreateDatabase(dbName, out ex);
                if (ex != null)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Properties.Resources.ucDatabaseSpecification_Error + System.Environment.NewLine +
                        ex.Message + System.Environment.NewLine +
                        ex.StackTrace,
                        System.Windows.Forms.Application.CompanyName,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(
                        Properties.Resources.ucDatabaseSpecification_DbCreatedSuccessfully,
                        System.Windows.Forms.Application.CompanyName,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);

                    _DatabaseCreated?.Invoke(this, EventArgs.Empty);

                    return true;
                }
            }


            return false;
        }

        private void ddDatabase_Enter(object sender, EventArgs e)
        {
            // Entering the box loads the list on first use or after the token has changed; with no
            // token (no provider chosen) nothing is loaded.
            if (_Token != null && (lastRefreshedToken == null || !_Token.IsEqual(lastRefreshedToken)))
                _RefreshDbList();
        }
    }
}
