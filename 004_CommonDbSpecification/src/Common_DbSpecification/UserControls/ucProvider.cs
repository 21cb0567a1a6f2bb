/*
 * A DevExpress user control lets the user choose a data provider and then enter that provider's
 * source, using one of three input rows: a server lookup that a background worker fills, a
 * free-text server or API base URI, or a file path. Each provider change hides all three rows and
 * then shows at most one of them. _ServerTxt and _IsValid read whichever row is visible. The
 * loading flag keeps change events quiet while the control fills itself. The configuration passed
 * to _GetTokenByValues is stored and later reused when the Plus button creates a database file.
 */
using Common_DbSpecification.EventHandlers;
using Common_DbSpecification.Properties;
using Common_DbSpecificationAppLayer;
using Common_DbSpecificationAppLayer.SqlInstanceHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common_Extensions.Conversions;
using Common_Extensions.EnumAndResourceHelper;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Extensions.Configuration;

namespace Common_DbSpecification.Usercontrols
{
    public partial class ucProvider : XtraUserControl
    {
        public const int ElementHeight = 50;
        /// <summary>
        /// Set only by _GetTokenByValues and read when creating a database file; it stays null
        /// until that method has run.
        /// </summary>
        IConfiguration __configuration;
        public event EventHandler _Changed;
        public event EventHandler _DataProviderChanged;
        public event EventHandler _ServerChanged;
        /// <summary>
        /// Raised with a height of 100 on Load and on every provider change, whichever row becomes
        /// visible.
        /// </summary>
        public event HeightChangedHandler _HeightChanged;
        public event EventHandler _DatabaseCreated;
        /// <summary>
        /// Read only in ucProvider_Load, so it must be filled before the control loads to affect
        /// the provider list.
        /// </summary>
        public List<DataProviderEnum> _ExcludedProviders { get; set; } = new();
        /// <summary>
        /// Checks the rows in a fixed order (lookup, free text, file) and uses the first visible
        /// one. The getter returns "" when none is visible, and the setter then does nothing.
        /// </summary>
        public string _ServerTxt
        {
            get
            {
                if (lciServerLookup.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                    return ddServer.Text;
                if (lciServerTxt.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                    return tServer.Text;
                if (lciSourceFile.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                    return tFilePath.Text;
                return "";
            }
            set
            {
                if (lciServerLookup.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                    ddServer.Text = value;
                else if (lciServerTxt.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                    tServer.Text = value;
                else if (lciSourceFile.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                    tFilePath.Text = value;
            }
        }

        /// <summary>
        /// EditValue is stored as an int. Setting this raises EditValueChanged, which picks the
        /// visible row.
        /// </summary>
        public DataProviderEnum _ProviderEnum
        {
            get => (DataProviderEnum)ddProvider.EditValue.ToInt();
            set => ddProvider.EditValue = (int)value;
        }
        bool loading = false;
        /// <summary>
        /// Used only on the worker thread in bw_fillServer_DoWork.
        /// </summary>
        private SqlBrowserClient bClient = new();
        public string? _Password { get; set; }

        public ucProvider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the token from the current provider and source text, and keeps the configuration
        /// for later file creation.
        /// </summary>
        public IDataConnectionToken? _GetTokenByValues(IConfiguration configuration, string prefix)
        {
            __configuration = configuration;
            return Common_DbSpecificationAppLayer.DataProviderConnection.DataConnectionToken.GetEmptyTokenByProvider(configuration, prefix, _ProviderEnum, _ServerTxt);
        }

        /// <summary>
        /// The provider is set before the source text because its change handler chooses which row
        /// _ServerTxt writes into. With loading set to true, the provider and server change events
        /// are not raised.
        /// </summary>
        public void _SetByToken(IDataConnectionToken token)
        {
            loading = true;
            _ProviderEnum = token.GetProvider();
            _ServerTxt = token.SourceAddress_Alias;
            loading = false;
        }

        /// <summary>
        /// Only the visible row is checked. The first failed check sets an error on that editor and
        /// returns false; an empty file path is reported before a missing file.
        /// </summary>
        public bool _IsValid()
        {
            if (lciServerLookup.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always && ddServer.Text == "")
            {
                this.dxErrorProvider1.SetError(ddServer, Resources.ucProvider_Server_Specification_CanNotBeEmpty);
                return false;
            }
            else if (lciServerTxt.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always && tServer.Text == "")
            {
                this.dxErrorProvider1.SetError(tServer, Resources.ucProvider_Server_Specification_CanNotBeEmpty);
                return false;
            }
            else if (lciSourceFile.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always && tFilePath.Text == "")
            {
                this.dxErrorProvider1.SetError(tFilePath, Resources.ucProvider_Server_Specification_CanNotBeEmpty);
                return false;
            }
            else if (lciSourceFile.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always && !File.Exists(tFilePath.Text))
            {
                this.dxErrorProvider1.SetError(tFilePath, Resources.ucProvider_Server_Specification_FileNotExists);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Swaps the lookup button image and fills the provider list under the loading flag, then
        /// reports a height of 100.
        /// </summary>
        private void ucProvider_Load(object sender, EventArgs e)
        {
            loading = true;
            ddServer.Properties.Buttons[1].ImageOptions.Image = Common_DbSpecification.Properties.Resources.updating;
            var result = typeof(DataProviderEnum).ToEnumListStruct(Common_DbSpecificationAppLayer.Properties.Resources.ResourceManager);
            // Leaves out the entry with Id 0 and any provider listed in _ExcludedProviders.
            ddProvider.Properties.DataSource = result.Where(t => t.Id != 0 && !this._ExcludedProviders.Where(p => t.Id == (int)p).Any());
            ddProvider.Properties.ValueMember = "Id";
            ddProvider.Properties.DisplayMember = "Name";
            loading = false;
            this.Height = 100;
            this._HeightChanged?.Invoke(this, new HeightChangedArgs(100));

            // Runs after loading is reset, so when no provider was set, defaulting to ORACLE
            // raises _DataProviderChanged and _Changed.
            if (this.ddProvider.EditValue == null)
                ddProvider.EditValue = (int?)DataProviderEnum.ORACLE;
        }

        private void ddDataSource_EditValueChanged(object sender, EventArgs e)
        {
            // The Plus (create file) button is shown only for SQLITE.
            this.tFilePath.Properties.Buttons[1].Visible = this.ddProvider.EditValue.ToInt() == (int)DataProviderEnum.SQLITE;
            this.lciServerLookup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lciServerTxt.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lciSourceFile.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // Reset to the server caption because the REST branch below changes it to the API base
            // URI caption.
            this.lciServerTxt.Text = Resources.ucProvider_Server_Specification_Server;
            this.Height = 100;
            this._HeightChanged?.Invoke(this, new HeightChangedArgs(100));

            //bei Oracle Datenprovider wird nach der Server gefragt
            if (_ProviderEnum == DataProviderEnum.ORACLE || _ProviderEnum == DataProviderEnum.SQLSERVER_NORMAL)
            {
                lciServerLookup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // Only ORACLE and SQLSERVER_NORMAL use the lookup, so only they start an instance
                // scan.
                RefreshServerList();
            }
            else if (_ProviderEnum == DataProviderEnum.POSTGRES)
                lciServerTxt.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            else if (_ProviderEnum == DataProviderEnum.SQLSERVER_OLEDB || _ProviderEnum == DataProviderEnum.ODBC || _ProviderEnum == DataProviderEnum.SQLITE)
                lciSourceFile.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            else if (_ProviderEnum == DataProviderEnum.REST)
            {
                this.lciServerTxt.Text = Resources.ucProvider_Server_Specification_APIBaseUri;
                lciServerTxt.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            // Raised only for user changes, not while filling from Load or a token.
            if (!loading)
            {
                _DataProviderChanged?.Invoke(this, EventArgs.Empty);
                _Changed?.Invoke(this, EventArgs.Empty);
            }
        }
        private void RefreshServerList()
        {
            // A refresh requested while a scan is running is ignored, because
            // BackgroundWorker.RunWorkerAsync throws when the worker is busy.
            if (bwFillServerList.IsBusy == true)
                return;
            // Shows the refresh image while scanning; the completion handler puts Tik back only on
            // success.
            ddServer.Properties.Buttons[1].ImageOptions.Image = Common_DbSpecification.Properties.Resources.refresh_16x16;
            this.bwFillServerList.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the UI thread and hands the client's instance list to the completion handler.
        /// </summary>
        protected virtual void bw_fillServer_DoWork(object sender, DoWorkEventArgs e)
        {

            this.bClient.GetInstances();
            e.Result = bClient.AllInstances;
        }

        protected virtual void bw_fillServer_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            // Any error, or a result that is not a List<string>, leaves the list and the refresh
            // image unchanged.
            if (e != null && e.Error == null && e.Result != null && e.Result is List<string>)
            {
                List<string> all = (List<string>)e.Result;
                ddServer.Properties.DataSource = (List<string>)e.Result;
                try
                {
                    ddServer.Properties.Buttons[1].ImageOptions.Image = Common_DbSpecification.Properties.Resources.Tik;
                    // When no server is entered yet, the first found instance is picked and
                    // _ServerChanged is raised even while loading is true.
                    if (ddServer.Text == "" && all.Count() > 0)
                    {
                        ddServer.Text = all.FirstOrDefault();
                        _ServerChanged.Invoke(this, EventArgs.Empty);
                    }
                }
                catch
                {
                    //ist anders instanziert schon geschehen
                }
            }
        }

        /// <summary>
        /// Plus creates a new database file. Any other button opens the file dialog.
        /// </summary>
        private void buttonEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Plus)//Plus new File
            {
                if (string.IsNullOrEmpty(tFilePath.Text))
                    MessageBox.Show(Resources.ucProvider_ChooseFileNameForYourDb, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (File.Exists(tFilePath.Text))
                    MessageBox.Show(Resources.ucProvider_FileExistsToCreate, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    // A bare file name with no folder gives an empty directory, which
                    // Directory.Exists reports as false.
                    var path = Path.GetDirectoryName(tFilePath.Text);
                    if(!Directory.Exists(path))
                        MessageBox.Show(Resources.ucProvider_GivenPathNotValid, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        // Uses the configuration stored by the last _GetTokenByValues call and an
                        // empty prefix.
                        var token = _GetTokenByValues(this.__configuration, "");
                        if (token is IDbFileCreator)
                        {
                            Exception? ex = null;
                            // Failure is reported through the out exception rather than thrown.
                            // The message shows its text and stack trace, and _DatabaseCreated is
                            // raised only on success.
                            var result = ((IDbFileCreator)token).CreateDataBaseFile(tFilePath.Text, _Password, out ex);
                            if (ex != null)
                                MessageBox.Show(Resources.ucDatabaseSpecification_Error + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                            {
                                MessageBox.Show(Resources.ucDatabaseSpecification_DbCreatedSuccessfully, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this._DatabaseCreated?.Invoke(this, new EventArgs());
                            }
                        }
                        else
                            MessageBox.Show(Resources.ucProvider_ProviderDoesNotSupportCreation, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Any button other than Plus, in practice the Ellipsis button, opens the dialog;
                // cancelling leaves the path unchanged.
                var result = openFileDialog1.ShowDialog();
                if (result == DialogResult.OK)
                    tFilePath.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Shared by the server lookup, the server text box and the file path, so an edit in any of
        /// them raises _ServerChanged unless loading is true.
        /// </summary>
        private void ServerTxt_EditValueChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                this._ServerChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Button 0 is the dropdown; only the glyph button at index 1 rescans the instances.
        /// </summary>
        private void ddServer_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button == ddServer.Properties.Buttons[1])
                RefreshServerList();
        }
    }
}
