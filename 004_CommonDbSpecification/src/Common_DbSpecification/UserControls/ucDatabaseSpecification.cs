/*
 * Edits the database part of a connection token: database name (a lookup list with Refresh and
 * Create Db buttons), trusted connection, asynchronous processing, packet size and encrypt. A host
 * binds a token with _SetByToken or _SetToken, and _SetProvider then shows or hides fields per
 * provider, resizes the control to 71 or 50 pixels and raises _HeightChanged. Each user edit goes
 * through Ctrl_EditValueChanged, which raises _Changed and writes every field back into the held
 * token through _SetTokenByValues. The database list is fetched on a BackgroundWorker running
 * sp_databases for SQLServer and SQLServer_ByIPAddress tokens. A cloned snapshot in
 * lastRefreshedToken stops re-fetching while the token is unchanged.
 */
#pragma warning disable CS8618

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Common_DbCommands.ProviderDbCommands;
using Common_DbSpecification.EventHandlers;
using Common_DbSpecification.Properties;
using Common_DbSpecificationAppLayer;
using Common_DbSpecificationAppLayer.DataProviderConnection.DataConnectionToken;
using Common_Extensions.Conversions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using LayoutVisibility = DevExpress.XtraLayout.Utils.LayoutVisibility;

namespace Common_DbSpecification.UserControls;

public class ucDatabaseSpecification : XtraUserControl
{
    #region Common functions

    /// <summary>
    /// Raised on each user edit, but not while _SetByToken is filling the controls, because the
    /// loading flag blocks it.
    /// </summary>
    public event EventHandler? _Changed;

    /// <summary>
    /// Carries the height that _SetProvider just applied (71 or 50), so the host can re-lay out
    /// around the control.
    /// </summary>
    public event HeightChangedHandler? _HeightChanged;

    /// <summary>
    /// Raised only at the end of _CreateDb, after CreateDatabase reported no failure and the
    /// success message was shown.
    /// </summary>
    public event EventHandler? _DatabaseCreated;

    #endregion

    #region Token properties

    public bool _AsynchronousProcessing
    {
        get => cAssynchronousProcessing.Checked;
        set => cAssynchronousProcessing.Checked = value;
    }

    public bool _TrustedConnection
    {
        get => cTrustedConnection.Checked;
        set => cTrustedConnection.Checked = value;
    }

    public string _DatabaseName
    {
        get => ddDatabase.Text;
        set => ddDatabase.Text = value;
    }

    public int _PackageSize
    {
        // Empty text maps to 0; otherwise the text goes through the ToInt extension, so "4096"
        // reads as 4096.
        get => nPackageSize.Text == "" ? 0 : nPackageSize.Text.ToInt();
        set => nPackageSize.Text = value.ToString();
    }

    #endregion

    private EditorButton refreshBtn;
    private EditorButton createBtn;
    /// <summary>
    /// Clone of _Token taken after the last successful list load; compared with IsEqual so that
    /// focus or _SetByToken(refreshList: true) skip the fetch when nothing changed.
    /// </summary>
    private IDataConnectionToken lastRefreshedToken;
    /// <summary>
    /// Token being edited; while it is null, most methods return early or show a message.
    /// </summary>
    private IDataConnectionToken? _Token;

    private DataProviderEnum provider;
    private string prefix;
    /// <summary>
    /// True during _SetByToken, so the EditValueChanged events fired by setting controls neither
    /// raise _Changed nor write half-set values back into the token.
    /// </summary>
    private bool loading;

    #region Visibility

    public bool _TrustedConnectionVisible
    {
        get => lciTrustedConnection.Visibility == LayoutVisibility.Always;
        set => lciTrustedConnection.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never;
    }

    public bool _AsynchronousProcessingVisible
    {
        get => lciAssynchronousProcessing.Visibility == LayoutVisibility.Always;
        set => lciAssynchronousProcessing.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never;
    }

    public bool _PackageSizeVisible
    {
        get => lciPackageSize.Visibility == LayoutVisibility.Always;
        set => lciPackageSize.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never;
    }

    #endregion

    private System.ComponentModel.IContainer components = null;

    public ucDatabaseSpecification()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Picks the Refresh (tag 1) and Create Db (tag 2) buttons set up in InitializeComponent. Until
    /// this runs both fields are null, so a _SetProvider call made before Load leaves button
    /// visibility untouched until _SetProvider runs again.
    /// </summary>
    private void ucDatabaseSpecification_Load(object sender, EventArgs e)
    {
        foreach (EditorButton b in ddDatabase.Properties.Buttons)
        {
            if (b.Tag.ToString("", "") == "1")
                refreshBtn = b;
            else if (b.Tag.ToString("", "") == "2") createBtn = b;
        }
    }

    // Validate User Control
    public bool _Validate()
    {
        // A database name is required for every provider except MSAccess, SQLite and None. _Token
        // is read without a null check, so a token must be bound before validating.
        if (ddDatabase.Text == "" && _Token.GetProvider() != DataProviderEnum.MSAccess &&
            _Token.GetProvider() != DataProviderEnum.SQLite &&
            _Token.GetProvider() != DataProviderEnum.None)
        {
            // The error mark stays until the next edit, when Ctrl_EditValueChanged calls
            // _ClearErrors.
            dxErrorProvider1.SetError(ddDatabase, "Can not be empty", ErrorType.Critical);
            return false;
        }

        return true;
    }

    private void _ClearErrors()
    {
        dxErrorProvider1.ClearErrors();
    }

    // Set User control by Token Object
    public void _SetByToken(IDataConnectionToken _token, string _prefix, bool refreshList = false)
    {
        // The token and prefix are stored before the null check, so passing null unbinds the
        // control but leaves the controls showing their old values.
        _Token = _token;
        prefix = _prefix;
        if (_token == null)
            return;
        loading = true;

        // Provider layout is applied before the values are filled, so field visibility and height
        // already match the token.
        _SetProvider(_token.GetProvider(), prefix);
        _DatabaseName = _token.DbName_Alias;

        if (_token is ISqlConnectionToken)
        {
            // Trusted connection applies to every ISqlConnectionToken, while the other fields
            // below depend on the concrete type.
            cTrustedConnection.Checked = ((ISqlConnectionToken)_token).TrustedConnection;

            if (_token is SQLServer)
            {
                cAssynchronousProcessing.Checked = ((SQLServer)_token).AsynchronousProcessing;
                nPackageSize.EditValue = ((SQLServer)_token).PacketSize;
                // Encrypt is an integer on the token: only 1 checks the box, and any other value
                // clears it.
                cEncrypt.Checked = ((SQLServer)_token).Encrypt == 1;
            }

            // Each SQL Server token type is checked separately. The async and packet-size fields
            // are read per concrete type, not through a shared interface; only SQLServer has Encrypt.
            if (_token is SQLServer_ByIPAddress)
            {
                cAssynchronousProcessing.Checked = ((SQLServer_ByIPAddress)_token).AsynchronousProcessing;
                nPackageSize.EditValue = ((SQLServer_ByIPAddress)_token).PacketSize;
            }
        }

        // Fetches only when asked and when the token differs from the last loaded one. The fetch
        // runs asynchronously, so the list arrives after loading has been reset.
        if (refreshList && (lastRefreshedToken == null || !_Token.IsEqual(lastRefreshedToken)))
            _RefreshDbList();

        loading = false;
    }

    // Set Token Values from user control
    public void _SetTokenByValues()
    {
        // With no token bound, edits stay in the controls only.
        if (_Token == null)
            return;

        _Token.DbName_Alias = ddDatabase.Text;
        if (_Token is ISqlConnectionToken)
        {
            ((ISqlConnectionToken)_Token).TrustedConnection = cTrustedConnection.Checked;

            if (_Token is SQLServer)
            {
                ((SQLServer)_Token).AsynchronousProcessing = cAssynchronousProcessing.Checked;
                ((SQLServer)_Token).PacketSize = nPackageSize.EditValue.ToInt();
                ((SQLServer)_Token).Encrypt = cEncrypt.Checked ? 1 : 0;
            }

            if (_Token is SQLServer_ByIPAddress)
            {
                ((SQLServer_ByIPAddress)_Token).AsynchronousProcessing = cAssynchronousProcessing.Checked;
                ((SQLServer_ByIPAddress)_Token).PacketSize = nPackageSize.EditValue.ToInt();
            }
        }
    }

    public void _SetProvider(DataProviderEnum _provider, string _prefix)
    {
        prefix = _prefix;
        provider = _provider;
        // Reads provider and _Token, so callers assign both before this call, as _SetByToken and
        // _SetToken do.
        SetDatabaseListButtonVisibilityProvider();
        // Hidden first, then shown again only for the SQL Server family below.
        lciEncrypt.Visibility = LayoutVisibility.Never;

        // The four SQL Server providers show Encrypt and Trusted Connection at height 71. Any
        // other provider hides Trusted Connection at height 50; Encrypt stays hidden from the
        // reset above.
        if (_provider == DataProviderEnum.SQLServer_ByIPAddress
            || _provider == DataProviderEnum.SQLServer
            || _provider == DataProviderEnum.SQLServer_LocalDb
            || _provider == DataProviderEnum.SQLServer_Azure)
        {
            lciEncrypt.Visibility = LayoutVisibility.Always;
            _TrustedConnectionVisible = true;
            Height = 71;
            _HeightChanged?.Invoke(this, new HeightChangedArgs(71));
        }
        else
        {
            _TrustedConnectionVisible = false;
            Height = 50;
            _HeightChanged?.Invoke(this, new HeightChangedArgs(50));
        }

        // Packet size and asynchronous processing appear only for SQLServer_ByIPAddress and
        // SQLServer, the two types whose fields _SetByToken reads.
        if (_provider == DataProviderEnum.SQLServer_ByIPAddress || _provider == DataProviderEnum.SQLServer)
        {
            _PackageSizeVisible = true;
            _AsynchronousProcessingVisible = true;
        }
        else
        {
            _PackageSizeVisible = false;
            _AsynchronousProcessingVisible = false;
        }
    }

    // Set UserControl UI by Token Object
    public void _SetToken(IDataConnectionToken? _token, string _prefix)
    {
        // Unlike _SetByToken, this adjusts layout only: control values are not filled and loading
        // is not set.
        _Token = _token;
        if (_Token == null)
            return;

        _SetProvider(_Token.GetProvider(), _prefix);
    }

    private void spinEdit1_KeyDown(object sender, KeyEventArgs e)
    {
        // Lets through top-row and numpad digits plus Delete, Backspace, Tab, arrows and Insert;
        // any other key press is suppressed.
        if (e.KeyCode != Keys.D1 &&
            e.KeyCode != Keys.D2 &&
            e.KeyCode != Keys.D3 &&
            e.KeyCode != Keys.D4 &&
            e.KeyCode != Keys.D5 &&
            e.KeyCode != Keys.D6 &&
            e.KeyCode != Keys.D7 &&
            e.KeyCode != Keys.D8 &&
            e.KeyCode != Keys.D9 &&
            e.KeyCode != Keys.D0 &&
            e.KeyCode != Keys.NumPad0 &&
            e.KeyCode != Keys.NumPad1 &&
            e.KeyCode != Keys.NumPad2 &&
            e.KeyCode != Keys.NumPad3 &&
            e.KeyCode != Keys.NumPad4 &&
            e.KeyCode != Keys.NumPad5 &&
            e.KeyCode != Keys.NumPad6 &&
            e.KeyCode != Keys.NumPad7 &&
            e.KeyCode != Keys.NumPad8 &&
            e.KeyCode != Keys.NumPad9 &&
            e.KeyCode != Keys.Delete &&
            e.KeyCode != Keys.Back &&
            e.KeyCode != Keys.Tab &&
            e.KeyCode != Keys.Up &&
            e.KeyCode != Keys.Down &&
            e.KeyCode != Keys.Left &&
            e.KeyCode != Keys.Right &&
            e.KeyCode != Keys.Insert) e.SuppressKeyPress = true;
    }

    private void Ctrl_EditValueChanged(object sender, EventArgs e)
    {
        if (loading) return;

        _Changed?.Invoke(this, EventArgs.Empty);

        // Any edit clears the mark set by _Validate.
        _ClearErrors();
        // Every edit is pushed into the token right away, so the host sees current values without
        // an explicit save.
        _SetTokenByValues();
    }

    private BackgroundWorker bw_RefreshDBList;

    private void _RefreshDbList()
    {
        // A request made while a fetch is running is dropped, not queued. Providers other than the
        // two SQL Server types fetch nothing.
        if (!bw_RefreshDBList.IsBusy)
            if (_Token != null)
            {
                if (_Token.GetProvider() == DataProviderEnum.SQLServer_ByIPAddress)
                {
                    // Only the server connection string crosses to the worker thread, so DoWork
                    // never reads _Token.
                    string conStr = ((SQLServer_ByIPAddress)_Token).GetServerConnectionString_ByVars();
                    bw_RefreshDBList.RunWorkerAsync(conStr);
                }
                else if (_Token.GetProvider() == DataProviderEnum.SQLServer)
                {
                    string conStr = ((SQLServer)_Token).GetServerConnectionString_ByVars();
                    bw_RefreshDBList.RunWorkerAsync(conStr);
                }
            }
    }

    /// <summary>
    /// Runs on the worker thread. Anything other than a string argument ends with a null Result.
    /// </summary>
    protected virtual void bw_RefreshDBList_DoWork(object sender, DoWorkEventArgs e)
    {
        if (e.Argument == null) return;
        if (!(e.Argument is string)) return;

        SqlConnection? con = null;
        try
        {
            con = new SqlConnection(e.Argument.ToString());
            con.Open();
            SqlCommand Command = new SqlCommand();
            Command.Connection = con;
            Command.CommandType = CommandType.StoredProcedure;
            Command.CommandText = "sp_databases";
            // CloseConnection ties the connection to the reader, so closing the reader in
            // RunWorkerCompleted also closes the connection handed over through e.Result.
            SqlDataReader Reader = Command.ExecuteReader(CommandBehavior.CloseConnection);
            e.Result = Reader;
        }
        catch
        {
            // After a failure Result stays null, so the completed handler leaves the list and
            // lastRefreshedToken as they were, and the next focus tries again.
            con?.Dispose();
        }
    }

    protected virtual void bw_RefreshDBList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Runs on the UI thread, where the list can be assigned to the control.
        if (e.Result is SqlDataReader)
        {
            SqlDataReader Reader = (SqlDataReader)e.Result;
            List<string> items = new List<string>();
            while (Reader.Read())
            {
                // sp_databases returns the database name in its first column.
                items.Add(Reader.GetString(0));
            }

            // _CreateDb treats a List<string> data source as proof that the list was loaded.
            ddDatabase.Properties.DataSource = items;
            try
            {
                Reader.Close();
            }
            catch
            {
                // ignored
            }

            // A clone rather than the reference: _SetTokenByValues changes _Token in place, so a
            // stored reference would always compare equal and the list would never refresh.
            lastRefreshedToken = _Token.Clone();
        }
    }

    private void ddDatabase_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
        // The Combo button carries no tag and is left to the editor's own handling.
        if (e.Button.Tag == null) return;
        if (e.Button.Tag.ToInt() == 1)
        {
            if (_Token == null)
                MessageBox.Show(Resources.SpecifyDb, Application.CompanyName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            else
                _RefreshDbList();
        }
        else if (e.Button.Tag.ToInt() == 2)
            // Create Db
            _CreateDb();
    }

    private void SetDatabaseListButtonVisibilityProvider()
    {
        if (refreshBtn != null)
            refreshBtn.Visible =
                provider == DataProviderEnum.SQLServer_ByIPAddress || provider == DataProviderEnum.SQLServer;
        if (createBtn != null)
            createBtn.Visible = _Token is IDbCreator;
    }

    private bool _CreateDb()
    {
        string dbName = ddDatabase.Text;
        if (_Token == null)
        {
            MessageBox.Show(Resources.ucDatabaseSpecification_CanNotConnectToTheServer,
                Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        StringBuilder sb = new StringBuilder();
        // The server must be reachable before anything else is checked.
        if (_Token.TestServerConnection(null, sb) != DataProviderError.NoProblem)
        {
            MessageBox.Show(Resources.ucDatabaseSpecification_CanNotConnectToTheServer,
                Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        if (string.IsNullOrEmpty(ddDatabase.Text))
        {
            MessageBox.Show(Resources.ucDatabaseSpecification_SpecifiyDBNameToCreate,
                Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        // The existence check runs only once the list has been loaded; otherwise the flow goes
        // straight to confirmation.
        if (ddDatabase.Properties.DataSource != null && ddDatabase.Properties.DataSource is List<string>)
        {
            if (_Token is IDbCreator)
            {
                DataCommandResult rID = ((IDbCreator)_Token).DatabaseExists(dbName);
                // A successful DatabaseExists means the name is taken; a failed one aborts with
                // its message, and any other result continues.
                if (rID.IsSucceed)
                {
                    MessageBox.Show(Resources.ucDatabaseSpecification_DBAlreadyExists, Application.CompanyName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (rID.IsFailed)
                {
                    MessageBox.Show(StringExtensions.MergeFromSB(Resources.ucDatabaseSpecification_Error, rID._Message),
                        Application.CompanyName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }

        DialogResult r = MessageBox.Show(
            string.Format(Resources.ucDatabaseSpecification_SureToCreateDatabase, ddDatabase.Text),
            Application.CompanyName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (!(r == DialogResult.Yes)) return false;

        // A token that cannot create databases stops silently after the user has confirmed.
        if (_Token is not IDbCreator) return false;

        DataCommandResult rCD = ((IDbCreator)_Token).CreateDatabase(dbName);
        if (rCD.IsFailed)
        {
            MessageBox.Show(StringExtensions.MergeFromSB(Resources.ucDatabaseSpecification_Error, rCD._Message),
                Application.CompanyName,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        MessageBox.Show(Resources.ucDatabaseSpecification_DbCreatedSuccessfully,
            Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        _DatabaseCreated?.Invoke(this, EventArgs.Empty);
        return true;
    }

    /// <summary>
    /// Focusing the name field loads the list lazily whenever the token changed since the last
    /// load.
    /// </summary>
    private void ddDatabase_Enter(object sender, EventArgs e)
    {
        if (_Token != null && (lastRefreshedToken == null || !_Token.IsEqual(lastRefreshedToken)))
            _RefreshDbList();
    }

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components owns dxErrorProvider1, which is disposed with it.
        if (disposing && (components != null)) components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
        EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucDatabaseSpecification));
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
        nPackageSize = new TextEdit();
        layoutControl1 = new LayoutControl();
        cAssynchronousProcessing = new CheckEdit();
        cTrustedConnection = new CheckEdit();
        ddDatabase = new LookUpEdit();
        Root = new LayoutControlGroup();
        layoutControlItem1 = new LayoutControlItem();
        lciPackageSize = new LayoutControlItem();
        lciAssynchronousProcessing = new LayoutControlItem();
        emptySpaceItem1 = new EmptySpaceItem();
        lciTrustedConnection = new LayoutControlItem();
        bw_RefreshDBList = new BackgroundWorker();
        dxErrorProvider1 = new DXErrorProvider(components);
        cEncrypt = new CheckEdit();
        lciEncrypt = new LayoutControlItem();
        ((System.ComponentModel.ISupportInitialize)nPackageSize.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)cAssynchronousProcessing.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)cTrustedConnection.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)ddDatabase.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lciPackageSize).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lciAssynchronousProcessing).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lciTrustedConnection).BeginInit();
        ((System.ComponentModel.ISupportInitialize)dxErrorProvider1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)cEncrypt.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lciEncrypt).BeginInit();
        SuspendLayout();
        // 
        // nPackageSize
        // 
        nPackageSize.EditValue = "";
        nPackageSize.Location = new Point(318, 18);
        nPackageSize.Name = "nPackageSize";
        nPackageSize.Properties.Appearance.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point);
        nPackageSize.Properties.Appearance.Options.UseFont = true;
        nPackageSize.Properties.AutoHeight = false;
        nPackageSize.Size = new Size(62, 24);
        nPackageSize.StyleController = layoutControl1;
        nPackageSize.TabIndex = 2;
        nPackageSize.EditValueChanged += Ctrl_EditValueChanged;
        nPackageSize.KeyDown += spinEdit1_KeyDown;
        // 
        // layoutControl1
        // 
        layoutControl1.Controls.Add(cEncrypt);
        layoutControl1.Controls.Add(cAssynchronousProcessing);
        layoutControl1.Controls.Add(nPackageSize);
        layoutControl1.Controls.Add(cTrustedConnection);
        layoutControl1.Controls.Add(ddDatabase);
        layoutControl1.Dock = DockStyle.Fill;
        layoutControl1.Location = new Point(0, 0);
        layoutControl1.Name = "layoutControl1";
        layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(995, 172, 650, 400);
        layoutControl1.Root = Root;
        layoutControl1.Size = new Size(382, 93);
        layoutControl1.TabIndex = 1;
        layoutControl1.Text = "layoutControl1";
        layoutControl1.AllowCustomization = false;
        // 
        // cAssynchronousProcessing
        // 
        cAssynchronousProcessing.Location = new Point(2, 46);
        cAssynchronousProcessing.Name = "cAssynchronousProcessing";
        cAssynchronousProcessing.Properties.Caption = "Asynchronous Processing";
        cAssynchronousProcessing.Size = new Size(175, 20);
        cAssynchronousProcessing.StyleController = layoutControl1;
        cAssynchronousProcessing.TabIndex = 4;
        cAssynchronousProcessing.EditValueChanged += Ctrl_EditValueChanged;
        // 
        // cTrustedConnection
        // 
        cTrustedConnection.Location = new Point(181, 46);
        cTrustedConnection.Name = "cTrustedConnection";
        cTrustedConnection.Properties.Caption = "Trusted Connection";
        cTrustedConnection.Size = new Size(199, 20);
        cTrustedConnection.StyleController = layoutControl1;
        cTrustedConnection.TabIndex = 5;
        cTrustedConnection.EditValueChanged += Ctrl_EditValueChanged;
        // 
        // ddDatabase
        // 
        ddDatabase.Location = new Point(2, 18);
        ddDatabase.Margin = new Padding(4, 3, 4, 3);
        ddDatabase.Name = "ddDatabase";
        ddDatabase.Properties.Appearance.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point);
        ddDatabase.Properties.Appearance.Options.UseFont = true;
        ddDatabase.Properties.AutoHeight = false;
        editorButtonImageOptions1.Image = Resources.refresh_16x16;
        editorButtonImageOptions2.Image = (System.Drawing.Image)resources.GetObject("editorButtonImageOptions4.Image");
        ddDatabase.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo), new EditorButton(ButtonPredefines.Glyph, "Refresh", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", 1, null, DevExpress.Utils.ToolTipAnchor.Default), new EditorButton(ButtonPredefines.Glyph, "Create Db", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", 2, null, DevExpress.Utils.ToolTipAnchor.Default) });
        ddDatabase.Properties.NullText = "";
        ddDatabase.Properties.TextEditStyle = TextEditStyles.Standard;
        ddDatabase.Size = new Size(312, 24);
        ddDatabase.StyleController = layoutControl1;
        ddDatabase.TabIndex = 0;
        ddDatabase.ButtonClick += ddDatabase_ButtonClick;
        ddDatabase.EditValueChanged += Ctrl_EditValueChanged;
        ddDatabase.Enter += ddDatabase_Enter;
        // 
        // Root
        // 
        Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        Root.GroupBordersVisible = false;
        Root.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, lciPackageSize, lciAssynchronousProcessing, emptySpaceItem1, lciTrustedConnection, lciEncrypt });
        Root.Name = "Root";
        Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        Root.Size = new Size(382, 93);
        Root.TextVisible = false;
        // 
        // layoutControlItem1
        // 
        layoutControlItem1.AppearanceItemCaption.ForeColor = Color.DimGray;
        layoutControlItem1.AppearanceItemCaption.Options.UseForeColor = true;
        layoutControlItem1.Control = ddDatabase;
        layoutControlItem1.Location = new Point(0, 0);
        layoutControlItem1.MaxSize = new Size(0, 44);
        layoutControlItem1.MinSize = new Size(66, 44);
        layoutControlItem1.Name = "layoutControlItem1";
        layoutControlItem1.Size = new Size(316, 44);
        layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem1.Text = "Databases";
        layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItem1.TextSize = new Size(62, 13);
        // 
        // lciPackageSize
        // 
        lciPackageSize.AppearanceItemCaption.ForeColor = Color.DimGray;
        lciPackageSize.AppearanceItemCaption.Options.UseForeColor = true;
        lciPackageSize.Control = nPackageSize;
        lciPackageSize.Location = new Point(316, 0);
        lciPackageSize.MaxSize = new Size(66, 44);
        lciPackageSize.MinSize = new Size(66, 44);
        lciPackageSize.Name = "lciPackageSize";
        lciPackageSize.Size = new Size(66, 44);
        lciPackageSize.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        lciPackageSize.Text = "Package Size";
        lciPackageSize.TextLocation = DevExpress.Utils.Locations.Top;
        lciPackageSize.TextSize = new Size(62, 13);
        // 
        // lciAssynchronousProcessing
        // 
        lciAssynchronousProcessing.Control = cAssynchronousProcessing;
        lciAssynchronousProcessing.Location = new Point(0, 44);
        lciAssynchronousProcessing.MaxSize = new Size(0, 24);
        lciAssynchronousProcessing.MinSize = new Size(149, 24);
        lciAssynchronousProcessing.Name = "lciAssynchronousProcessing";
        lciAssynchronousProcessing.Size = new Size(179, 24);
        lciAssynchronousProcessing.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        lciAssynchronousProcessing.TextSize = new Size(0, 0);
        lciAssynchronousProcessing.TextVisible = false;
        // 
        // emptySpaceItem1
        // 
        emptySpaceItem1.AllowHotTrack = false;
        emptySpaceItem1.Location = new Point(0, 68);
        emptySpaceItem1.MinSize = new Size(1, 1);
        emptySpaceItem1.Name = "emptySpaceItem1";
        emptySpaceItem1.Size = new Size(382, 1);
        emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        emptySpaceItem1.TextSize = new Size(0, 0);
        // 
        // lciTrustedConnection
        // 
        lciTrustedConnection.Control = cTrustedConnection;
        lciTrustedConnection.Location = new Point(179, 44);
        lciTrustedConnection.Name = "lciTrustedConnection";
        lciTrustedConnection.Size = new Size(203, 24);
        lciTrustedConnection.TextSize = new Size(0, 0);
        lciTrustedConnection.TextVisible = false;
        // 
        // bw_RefreshDBList
        // 
        bw_RefreshDBList.DoWork += bw_RefreshDBList_DoWork;
        bw_RefreshDBList.RunWorkerCompleted += bw_RefreshDBList_RunWorkerCompleted;
        // 
        // dxErrorProvider1
        // 
        dxErrorProvider1.ContainerControl = this;
        // 
        // cEncrypt
        // 
        cEncrypt.Location = new Point(2, 71);
        cEncrypt.Name = "cEncrypt";
        cEncrypt.Properties.Caption = "Encrypt";
        cEncrypt.Size = new Size(378, 20);
        cEncrypt.StyleController = layoutControl1;
        cEncrypt.TabIndex = 6;
        cEncrypt.EditValueChanged += Ctrl_EditValueChanged;
        // 
        // lciEncrypt
        // 
        lciEncrypt.Control = cEncrypt;
        lciEncrypt.Location = new Point(0, 69);
        lciEncrypt.Name = "lciEncrypt";
        lciEncrypt.Size = new Size(382, 24);
        lciEncrypt.TextSize = new Size(0, 0);
        lciEncrypt.TextVisible = false;
        // 
        // ucDatabaseSpecification
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(layoutControl1);
        Name = "ucDatabaseSpecification";
        Size = new Size(382, 93);
        Load += ucDatabaseSpecification_Load;
        ((System.ComponentModel.ISupportInitialize)nPackageSize.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)cAssynchronousProcessing.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)cTrustedConnection.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)ddDatabase.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)Root).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)lciPackageSize).EndInit();
        ((System.ComponentModel.ISupportInitialize)lciAssynchronousProcessing).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)lciTrustedConnection).EndInit();
        ((System.ComponentModel.ISupportInitialize)dxErrorProvider1).EndInit();
        ((System.ComponentModel.ISupportInitialize)cEncrypt.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)lciEncrypt).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// Designer-created controls. The two button fields above are looked up from ddDatabase's
    /// button list at Load.
    /// </summary>
    private LookUpEdit ddDatabase;
    private CheckEdit cEncrypt;
    private CheckEdit cAssynchronousProcessing;
    private TextEdit nPackageSize;
    private CheckEdit cTrustedConnection;
    private LayoutControl layoutControl1;
    private LayoutControlGroup Root;
    private LayoutControlItem lciPackageSize;
    private LayoutControlItem lciAssynchronousProcessing;
    private EmptySpaceItem emptySpaceItem1;
    private LayoutControlItem lciTrustedConnection;
    private LayoutControlItem layoutControlItem1;
    private LayoutControlItem lciEncrypt;
    private DXErrorProvider dxErrorProvider1;
}
