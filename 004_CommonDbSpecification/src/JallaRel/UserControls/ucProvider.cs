/*
 * Lets the user choose a data provider and then give its source: a server picked from a browsed
 * list, a typed server or API address, or a database file path. A change in ddProvider decides
 * which one of three layout items is shown, and _ServerTxt, _IsValid and token building all read
 * whichever item is visible. The server list is gathered on a background worker through
 * SqlBrowserClient and bound to ddServer when the worker completes. The loading flag keeps change
 * events quiet while the control fills itself or applies a token. The create-file button reuses
 * the configuration stored by the last _GetTokenByValues call.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout;
using JallaRel.EventHandlers;
using Microsoft.Extensions.Configuration;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using System;
using System.Linq;
using GarmeVo;
using ZalraVia.Conversions;
using ZalraVia.EnumAndResourceHelper;
using GarmeVo.SqlInstanceHelper;
using DataProviderConnection = GarmeVo.DataProviderConnection;
using System.Collections.Generic;
using DevExpress.XtraEditors.DXErrorProvider;

namespace JallaRel.UserControls
{

    public partial class ucProvider : XtraUserControl
    {
        /// <summary>
        /// Raised together with _DataProviderChanged only after a provider change made outside
        /// loading. Server or file edits raise only _ServerChanged.
        /// </summary>
        public event EventHandler _Changed = null!;
        public event EventHandler _DataProviderChanged = null!;
        public event EventHandler _ServerChanged = null!;
        /// <summary>
        /// Raised with a height of 100 on load and on every provider change.
        /// </summary>
        public event HeightChangedHandler _HeightChanged = null!;
        public const int ElementHeight = 50;
        /// <summary>
        /// True while Load fills the provider list and while _SetByToken applies values, so the
        /// edit handlers raise no events then.
        /// </summary>
        private bool loading = false;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _ServerTxt
        {
            // Checks the items in a fixed order (lookup, text, file) and returns the first visible
            // editor's text. It returns "" when no item is visible.
            get
            {
                if (lciServerLookup.Visibility == LayoutVisibility.Always)
                {
                    return ddServer.Text;
                }
                if (lciServerTxt.Visibility == LayoutVisibility.Always)
                {
                    return tServer.Text;
                }
                if (lciSourceFile.Visibility == LayoutVisibility.Always)
                {
                    return tFilePath.Text;
                }
                return "";
            }
            // Writes only to the visible editor, so the provider must be set first. Otherwise the
            // value is dropped or goes to the wrong editor.
            set
            {
                if (lciServerLookup.Visibility == LayoutVisibility.Always)
                {
                    ddServer.Text = value;
                }
                else if (lciServerTxt.Visibility == LayoutVisibility.Always)
                {
                    tServer.Text = value;
                }
                else if (lciSourceFile.Visibility == LayoutVisibility.Always)
                {
                    tFilePath.Text = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataProviderEnum _ProviderEnum
        {
            get
            {
                return (DataProviderEnum)ddProvider.EditValue.ToInt(0);
            }
            // Stores the enum's int value to match ValueMember "Id". This raises EditValueChanged,
            // which rebuilds the layout.
            set
            {
                ddProvider.EditValue = ((int)value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string? _Password { get; set; }

        /// <summary>
        /// Read only in ucProvider_Load, so it must be filled before the control loads to hide
        /// those providers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DataProviderEnum> _ExcludedProviders {  get; set; } = new List<DataProviderEnum>();
        public ucProvider()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Saved by _GetTokenByValues and passed back in when the Plus button creates a database
        /// file.
        /// </summary>
        private IConfiguration? __configuration = null;
        /// <summary>
        /// Builds an empty token for the selected provider, using the visible editor's text as its
        /// source.
        /// </summary>
        public IDataConnectionToken _GetTokenByValues(IConfiguration configuration,string prefix)
        {
            __configuration = configuration;
            return DataProviderConnection.DataConnectionToken.GetEmptyTokenByProvider(configuration, prefix, _ProviderEnum,_ServerTxt);
        }

        public void _SetByToken(IDataConnectionToken token)
        {
            // The provider is applied before the server text so that the matching editor is
            // already visible when _ServerTxt is set.
            loading = true;
            _ProviderEnum = token.GetProvider();
            _ServerTxt = token.SourceAddress_Alias;
            loading = false;
        }

        /// <summary>
        /// Validates only the visible editor and stops at the first failure, flagging that editor.
        /// A file source must be non-empty and must also exist on disk. Errors set earlier are not
        /// cleared here.
        /// </summary>
        public bool _IsValid()
        {
            if (lciServerLookup.Visibility == LayoutVisibility.Always && ddServer.Text == "")
            {
                dxErrorProvider1.SetError(ddServer, Properties.Resources.ucProvider_Server_Specification_CanNotBeEmpty);
                return false;
            }
            if (lciServerTxt.Visibility == LayoutVisibility.Always && tServer.Text == "")
            {
                dxErrorProvider1.SetError(tServer, Properties.Resources.ucProvider_Server_Specification_CanNotBeEmpty);
                return false;
            }
            if (lciSourceFile.Visibility == LayoutVisibility.Always && tFilePath.Text == "")
            {
                dxErrorProvider1.SetError(tFilePath, Properties.Resources.ucProvider_Server_Specification_CanNotBeEmpty);
                return false;
            }
            if (lciSourceFile.Visibility == LayoutVisibility.Always && !System.IO.File.Exists(tFilePath.Text))
            {
                dxErrorProvider1.SetError(tFilePath, Properties.Resources.ucProvider_Server_Specification_FileNotExists);
                return false;
            }
            return true;
        }

        private void ucProvider_Load(object sender, EventArgs e)
        {
            loading = true;
            ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.updating;

            // Drops the entry with Id 0 and every excluded provider from the resource-named enum
            // list. For example, excluding one provider from a list of five non-zero Ids leaves
            // four choices.
            ddProvider.Properties.DataSource = ZalraVia.EnumAndResourceHelper.Extensions.ToEnumListStruct(typeof(DataProviderEnum), GarmeVo.Properties.Resources.ResourceManager, null).Where(t => t.Id != 0 && !_ExcludedProviders.Where(p=>t.Id == ((int)p)).Any() );
            ddProvider.Properties.ValueMember = "Id";
            ddProvider.Properties.DisplayMember = "Name";
            loading = false;
            Height = 100;
            _HeightChanged?.Invoke(this, new HeightChangedArgs(100));
            // Runs after loading has been cleared, so this default selection also raises
            // _DataProviderChanged and _Changed.
            if (ddProvider.EditValue == null)
            {
                ddProvider.EditValue = 6;// Sql Server
            }
        }

        private void ddDataSource_EditValueChanged(object sender, EventArgs e)
        {
            // The Plus button (index 1 of tFilePath) is shown only while the provider Id is 3.
            tFilePath.Properties.Buttons[1].Visible = ddProvider.EditValue.ToInt(0) == 3;

            // All three items are hidden and the caption is reset before one is shown again, so at
            // most one item is visible. A provider not listed below leaves all of them hidden.
            lciServerLookup.Visibility = LayoutVisibility.Never;
            lciServerTxt.Visibility = LayoutVisibility.Never;
            lciSourceFile.Visibility = LayoutVisibility.Never;
            lciServerTxt.Text = Properties.Resources.ucProvider_Server_Specification_Server;

            Height = 100;
            _HeightChanged?.Invoke(this, new HeightChangedArgs(100));
            if (_ProviderEnum == DataProviderEnum.SQLServer)
            {

                lciServerLookup.Visibility = LayoutVisibility.Always;
                // Showing the lookup starts a server browse each time SQLServer is chosen.
                RefreshServerList();
            }
            else if (_ProviderEnum == DataProviderEnum.SQL_ByIPAddress || _ProviderEnum == DataProviderEnum.MySQL || _ProviderEnum == DataProviderEnum.Postgres)
            {
                lciServerTxt.Visibility = LayoutVisibility.Always;
            }
            else if (_ProviderEnum == DataProviderEnum.SQLite || _ProviderEnum == DataProviderEnum.SQLExpress || _ProviderEnum == DataProviderEnum.SQLExpress_InDataDirectory)
            {
                lciSourceFile.Visibility = LayoutVisibility.Always;
            }
            else if (_ProviderEnum == DataProviderEnum.WebAPI)
            {
                // WebAPI reuses the typed-server item with a different caption. The caption is
                // reset above on the next change.
                lciServerTxt.Text = JallaRel.Properties.Resources.ucProvider_Server_Specification_APIBaseUri;
                lciServerTxt.Visibility = LayoutVisibility.Always;
            }
            if (!loading)
            {
                _DataProviderChanged?.Invoke(this, EventArgs.Empty);
                _Changed?.Invoke(this, EventArgs.Empty);
            }

        }

        void RefreshServerList()
        {
            // Only one browse runs at a time. A refresh request made while the worker is busy is
            // ignored.
            if (bwFillServerList.IsBusy)
            {
                return;
            }
            // The glyph image shows that a browse is running and is set back to Tik when a list
            // arrives.
            ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.refresh_16x16;
            bwFillServerList.RunWorkerAsync();
        }
        SqlBrowserClient bClient = new SqlBrowserClient();
        /// <summary>
        /// Runs on the worker thread and touches no controls. The instance list travels back
        /// through e.Result.
        /// </summary>
        protected virtual void bw_fillServer_DoWork(object sender, DoWorkEventArgs e)
        {
            bClient.GetInstances();
            e.Result = bClient.AllInstances;
        }

        protected virtual void bw_fillServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           
            // Binds only a successful List<string> result. On an error or any other result, the
            // glyph keeps the image set in RefreshServerList.
            if (e != null && e.Error == null && e.Result != null && e.Result is List<string>)
            {
                var list = (List<string>)e.Result;
                ddServer.Properties.DataSource = (List<string>)e.Result;
                try
                {
                    ddServer.Properties.Buttons[1].ImageOptions.Image = Properties.Resources.Tik;
                    // Picks the first server only when the box is still empty, then raises
                    // _ServerChanged directly. Any exception inside this try, including one from
                    // that call, is swallowed by the catch.
                    if (ddServer.Text == "" && list.Count() > 0)
                    {
                        ddServer.Text = list.FirstOrDefault()!;
                        _ServerChanged.Invoke(this, EventArgs.Empty);
                    }
                }
                catch 
                {
                    ;
                }
            }
        }

        private void buttonEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The Plus button creates a new database file. Any other button, namely the ellipsis,
            // opens the file dialog.
            if (e.Button.Kind == ButtonPredefines.Plus)
            {
                // Before creating, three checks run in order: a name is given, no file exists at
                // that path, and the parent directory exists. Each failure shows a message and
                // stops.
                if (String.IsNullOrEmpty(tFilePath.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.ucProvider_ChooseFileNameForYourDb, System.Windows.Forms.Application.CompanyName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                if (System.IO.File.Exists(tFilePath.Text))
                {
                     System.Windows.Forms.MessageBox.Show(Properties.Resources.ucProvider_FileExistsToCreate, System.Windows.Forms.Application.CompanyName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(tFilePath.Text)))
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.ucProvider_GivenPathNotValid, System.Windows.Forms.Application.CompanyName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                // The token is built with an empty prefix. Only tokens that implement
                // IDbFileCreator can create the file.
                var token = _GetTokenByValues(__configuration!,"");
                if (token is IDbFileCreator)
                {
                    Exception? exe = null;
                    ((IDbFileCreator)token).CreateDataBaseFile(tFilePath.Text, _Password, out exe);
                    if (exe != null)
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ucDatabaseSpecification_Error+Environment.NewLine+ exe.Message+Environment.NewLine+ exe.StackTrace, System.Windows.Forms.Application.CompanyName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ucDatabaseSpecification_DbCreatedSuccessfully, System.Windows.Forms.Application.CompanyName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    // Raised only after CreateDataBaseFile reports no exception.
                    _DatabaseCreated?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                     System.Windows.Forms.MessageBox.Show(Properties.Resources.ucProvider_ProviderDoesNotSupportCreation, System.Windows.Forms.Application.CompanyName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }
            else if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tFilePath.Text = openFileDialog1.FileName;
            }
           
        }

        /// <summary>
        /// Shared by tServer, ddServer and tFilePath, so an edit in any of the three sources raises
        /// the same event.
        /// </summary>
        private void ServerTxt_EditValueChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                this._ServerChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ddServer_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the glyph button at index 1 triggers a browse. The Combo button at index 0 just
            // opens the list.
            if (e.Button == ddServer.Properties.Buttons[1])
            {
                RefreshServerList();
            }
        }

        public event EventHandler _DatabaseCreated = null!;
    }
}
