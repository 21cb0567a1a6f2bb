/*
 * Edits the credentials for a chosen data provider and keeps an ICredentialToken of the matching
 * kind in step with the text boxes. _SetProvider stores the configuration, provider and prefix,
 * enables the control, shows only the rows that provider uses, resizes the control and raises
 * _HeightChanged, then replaces the token with a new one built from the current field values.
 * _SetByToken works the other way: it copies an existing token's values into the fields with the
 * loading flag set, then calls _SetProvider so that the token and the layout match. Reading
 * _CredentialToken first writes the fields back into the token. Changing the auth mode or the
 * integrated-security box re-runs _SetProvider with the stored values.
 */
#pragma warning disable 108

using Common_DbSpecificationAppLayer = GarmeVo;
using static GarmeVo.CredentialToken;
using ZalraVia.Conversions;
using ZalraVia.EnumAndResourceHelper;
using DevExpress.XtraEditors;
using Microsoft.Extensions.Configuration;
using System;
using System.Windows.Forms;

namespace JallaRel.UserControls
{
    public class ucAuthentication : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Height in pixels of one visible row; the control's height is this times the row count
        /// chosen per provider. It is static, so changing it affects every instance the next time
        /// its layout is recomputed.
        /// </summary>
        public static int ElementHeight { get; set; } = 50;
        /// <summary>
        /// Raised after SetControlsVisiblityByProvider resizes the control, carrying the same pixel
        /// height that was just assigned to Height.
        /// </summary>
        public event EventHandlers.HeightChangedHandler _HeightChanged;

        /// <summary>
        /// Raised when the stored token is replaced by one of a different concrete type, so
        /// listeners can react to a new kind of credential rather than a value edit.
        /// </summary>
        public event EventHandler _TokenTypeChanged;

        /// <summary>
        /// Raised for edits to the wired editors and the integrated-security box, but only while
        /// loading is false, so values pushed in by code do not count as user changes.
        /// </summary>
        public event EventHandler _Changed;

        /// <summary>
        /// Raised on every password edit, before the loading check, so it also fires while
        /// _SetByToken fills the password box.
        /// </summary>
        public event EventHandler _PasswordChanged;

        private Common_DbSpecificationAppLayer.DataProviderEnum provider;
        private Microsoft.Extensions.Configuration.IConfiguration configuration;
        /// <summary>
        /// Current token; it is replaced by a new instance each time _SetProvider runs with a
        /// provider other than None, and it is null until then.
        /// </summary>
        private Common_DbSpecificationAppLayer.ICredentialToken _credentialToken = null;
        /// <summary>
        /// Stored with configuration and provider so that the event handlers can call _SetProvider
        /// again without the caller supplying them.
        /// </summary>
        private string prefix = "";

        /// <summary>
        /// Set while code, rather than the user, changes editor values; Ctrls_EditValueChanged
        /// checks it to skip rebuilding the token and raising _Changed.
        /// </summary>
        private bool loading = false;

        public string _Password
        {
            get
            {
                // Raw text of the password box, read directly without going through any token.
                return tPassword.Text;
            }
        }

        public Common_DbSpecificationAppLayer.ICredentialToken _CredentialToken
        {
            get
            {
                // Copies the current field values into the existing token object before handing it
                // out, so every read mutates that token; if no token exists yet the copy does
                // nothing and null is returned.
                _SetTokenByValues();
                return this._credentialToken;
            }
            // Private so outside code can only supply a token through _SetByToken, which also
            // fills the fields and rebuilds the layout.
            private set
            {
                this._credentialToken = value;
            }
        }

        public Common_DbSpecificationAppLayer.SQLAuthModeEnum _AuthMode
        {
            get
            {
                // The lookup stores the enum's integer Id as its value (see ValueMember in the
                // Load handler), so the value is converted to int and then cast to the enum.
                return (Common_DbSpecificationAppLayer.SQLAuthModeEnum)ddAuthMode.EditValue.ToInt();
            }
            set
            {
                ddAuthMode.EditValue = (int)value;
            }
        }

        #region Constructor

        public ucAuthentication()
        {
            this.InitializeComponent();
            // The control stays disabled until _SetProvider receives a provider other than None.
            base.Enabled = false;
        }

        #endregion Constructor

        #region Events

        private void ucSqlModeAuthSpecification_Load(object sender, EventArgs e)
        {
            // Assigning EditValue below raises EditValueChanged; the flag keeps that handler from
            // rebuilding the token or raising _Changed during setup.
            loading = true;
            // The lookup is bound to a list built from the enum with display names taken from the
            // resource manager; Id and Name below must match that list's member names.
            ddAuthMode.Properties.DataSource = typeof(Common_DbSpecificationAppLayer.SQLAuthModeEnum).ToEnumListStruct(Common_DbSpecificationAppLayer.Properties.Resources.ResourceManager, null);
            ddAuthMode.Properties.ValueMember = "Id";
            ddAuthMode.Properties.DisplayMember = "Name";
            // Defaults to the enum value 0 only when no value was set earlier, so a value already
            // set by _SetByToken before Load is kept.
            if (ddAuthMode.EditValue == null)
                ddAuthMode.EditValue = 0;
            loading = false;
        }

        #endregion Events

        #region Public Methods

        /// <summary>
        /// The values are stored before the None check, so later handler calls reuse them even when
        /// nothing else happens. Visibility is set before the token is built, and both steps read
        /// the current auth mode and field values.
        /// </summary>
        public void _SetProvider(Microsoft.Extensions.Configuration.IConfiguration _configuration, Common_DbSpecificationAppLayer.DataProviderEnum _provider, string _prefix)
        {
            prefix = _prefix;
            provider = _provider;
            configuration = _configuration;
            if (_provider == Common_DbSpecificationAppLayer.DataProviderEnum.None)
                return;
            base.Enabled = true;
            SetControlsVisiblityByProvider(_provider);
            SetInitialCredentialTokenByProvider(_configuration, _provider, _prefix);
        }

        /// <summary>
        /// The prefix is stored even when the token is null, but the provider is not. The fields
        /// are filled while loading is true, then _SetProvider runs with the stored configuration,
        /// which replaces the token just assigned with a new one of the provider's type built from
        /// the filled-in fields.
        /// </summary>
        public void _SetByToken(Common_DbSpecificationAppLayer.ICredentialToken _token, Common_DbSpecificationAppLayer.DataProviderEnum _provider, string _prefix)
        {
            prefix = _prefix;
            if (_token == null)
                return;
            loading = true;
            this._CredentialToken = _token;
            provider = _provider;
            // Each branch copies only the fields that token type has; text boxes that a branch
            // does not set keep their previous contents.
            if (_token is Common_DbSpecificationAppLayer.CredentialToken.WebAPI)
            {
                Common_DbSpecificationAppLayer.CredentialToken.WebAPI w = (Common_DbSpecificationAppLayer.CredentialToken.WebAPI)_token;
                tGUID.Text = w.ApiGUID;
                tPassword.Text = w.ApiPelrezaPassword;
                tUsername.Text = w.ApiPelrezaUsername;
                tVersion.Text = w.ApiVersion;
            }
            else if (_token is Common_DbSpecificationAppLayer.CredentialToken.Sqlite)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Sqlite s = (Common_DbSpecificationAppLayer.CredentialToken.Sqlite)_token;
                tPassword.Text = s.Password;
            }
            else if (_token is Common_DbSpecificationAppLayer.CredentialToken.MySql)
            {
                Common_DbSpecificationAppLayer.CredentialToken.MySql m = (Common_DbSpecificationAppLayer.CredentialToken.MySql)_token;
                tPassword.Text = m.Password;
                tUsername.Text = m.UserId;
            }
            else if (_token is Common_DbSpecificationAppLayer.CredentialToken.Postgres)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Postgres p = (Common_DbSpecificationAppLayer.CredentialToken.Postgres)_token;
                tPassword.Text = p.Password;
                tUsername.Text = p.UserId;
            }
            else if (_token is Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql s = (Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql)_token;
                // Auth mode value 0 pairs with Sql_UseSql here;
                // SetInitialCredentialTokenByProvider builds a Sql_UseWindows token only when the
                // value is 1, so these two numbers must stay in step.
                ddAuthMode.EditValue = 0;
                tPassword.Text = s.Password;
                tUsername.Text = s.UserId;
            }
            else if (_token is Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows s = (Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows)_token;
                ddAuthMode.EditValue = 1;
                tPassword.Text = s.Password;
                tUsername.Text = s.UserId;
                // The box is ticked when the token has no user id, for example an empty string
                // from a token saved while integrated security was on. Changing Checked raises
                // CheckedChanged, whose handler calls _SetProvider even while loading is true.
                cUseIntegratedSecurity.Checked = string.IsNullOrEmpty(s.UserId);
            }
            loading = false;
            // Restores the layout and rebuilds the token for the provider passed in; for
            // Sql_UseWindows the rebuilt token starts without user and password, which the
            // _CredentialToken getter later fills from the boxes.
            _SetProvider(configuration, provider, prefix);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Passes all controls data to the CredentialToken
        /// </summary>
        private void _SetTokenByValues()
        {
            // Nothing to update before a provider has been set or after the token was cleared.
            if (this._credentialToken == null)
                return;
            // Type tests pick which fields to copy; a token type not listed here is returned
            // unchanged.
            if (this._credentialToken is Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql cred = (Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql)this._credentialToken;
                cred.Password = tPassword.Text;
                cred.UserId = tUsername.Text;
            }
            else if (this._credentialToken is Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows cred = (Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows)this._credentialToken;
                // With integrated security ticked, both user and password are stored as empty
                // strings whatever the boxes contain, which is also what _SetByToken reads back to
                // tick the box again.
                cred.Password = cUseIntegratedSecurity.Checked ? "" : tPassword.Text;
                cred.UserId = cUseIntegratedSecurity.Checked ? "" : tUsername.Text;
            }
            else if (this._credentialToken is Common_DbSpecificationAppLayer.CredentialToken.MySql)
            {
                Common_DbSpecificationAppLayer.CredentialToken.MySql cred = (Common_DbSpecificationAppLayer.CredentialToken.MySql)this._credentialToken;
                cred.Password = tPassword.Text;
                cred.UserId = tUsername.Text;
            }
            else if (this._credentialToken is Common_DbSpecificationAppLayer.CredentialToken.Postgres)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Postgres cred = (Common_DbSpecificationAppLayer.CredentialToken.Postgres)this._credentialToken;
                cred.Password = tPassword.Text;
                cred.UserId = tUsername.Text;
            }
            else if (this._credentialToken is Common_DbSpecificationAppLayer.CredentialToken.Sqlite)
            {
                Common_DbSpecificationAppLayer.CredentialToken.Sqlite cred = (Common_DbSpecificationAppLayer.CredentialToken.Sqlite)this._credentialToken;
                cred.Password = tPassword.Text;
            }
            else if (this._credentialToken is Common_DbSpecificationAppLayer.CredentialToken.WebAPI)
            {
                Common_DbSpecificationAppLayer.CredentialToken.WebAPI cred = (Common_DbSpecificationAppLayer.CredentialToken.WebAPI)this._credentialToken;
                cred.ApiGUID = tGUID.Text;
                cred.ApiPelrezaPassword = tPassword.Text;
                cred.ApiPelrezaUsername = tUsername.Text;
                cred.ApiVersion = tVersion.Text;
            }
        }

        /// <summary>
        /// Each case notes whether the current token already has the target type, always builds a
        /// fresh token from the configuration, the prefix and the current field values, and raises
        /// _TokenTypeChanged only when the type differs. For example, switching from MySQL to
        /// Postgres raises it, while switching from SQLServer to SQLExpress with auth mode 0 builds
        /// a new Sql_UseSql without raising it. Since the object is always replaced, a reference
        /// taken earlier from _CredentialToken no longer follows the control.
        /// </summary>
        private void SetInitialCredentialTokenByProvider(Microsoft.Extensions.Configuration.IConfiguration _configuration, Common_DbSpecificationAppLayer.DataProviderEnum _provider, string _prefix)
        {
            switch (_provider)
            {
                case Common_DbSpecificationAppLayer.DataProviderEnum.None:
                    var _n = _credentialToken == null;
                    _credentialToken = null;
                    if (!_n) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    break;

                case Common_DbSpecificationAppLayer.DataProviderEnum.WebAPI:
                    var _c = _credentialToken != null && _credentialToken is WebAPI;
                    _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.WebAPI(_configuration, _prefix)
                    {
                        ApiGUID = this.tGUID.Text,
                        ApiPelrezaPassword = this.tPassword.Text,
                        ApiPelrezaUsername = this.tUsername.Text,
                        ApiVersion = this.tVersion.Text
                    };
                    if (!_c) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    break;

                case Common_DbSpecificationAppLayer.DataProviderEnum.SQLite:
                    var _s = _credentialToken != null && _credentialToken is Sqlite;
                    _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sqlite(_configuration, _prefix)
                    {
                        Password = this.tPassword.Text
                    };
                    if (!_s) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    break;

                case Common_DbSpecificationAppLayer.DataProviderEnum.MySQL:
                    var _m = _credentialToken != null && _credentialToken is Common_DbSpecificationAppLayer.CredentialToken.MySql;
                    _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.MySql(_configuration, _prefix)
                    {
                        Password = this.tPassword.Text,
                        UserId = this.tUsername.Text
                    };
                    if (!_m) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    break;

                case Common_DbSpecificationAppLayer.DataProviderEnum.Postgres:
                    var _p = _credentialToken != null && _credentialToken is Postgres;
                    _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Postgres(_configuration, _prefix)
                    {
                        Password = this.tPassword.Text,
                        UserId = this.tUsername.Text
                    };
                    if (!_p) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    break;

                case Common_DbSpecificationAppLayer.DataProviderEnum.SQLServer:
                    // Auth mode 1 selects Windows authentication; that token is created without
                    // user id or password, because _SetTokenByValues fills or blanks them from the
                    // checkbox when the token is read.
                    if (ddAuthMode.EditValue.ToInt() == 1)
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseWindows;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows(_configuration, _prefix);
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseSql;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql(_configuration, _prefix)
                        {
                            Password = this.tPassword.Text,
                            UserId = this.tUsername.Text
                        };
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    break;

                // Same choice between the two SQL token types as the SQLServer case, made from the
                // auth mode value.
                case Common_DbSpecificationAppLayer.DataProviderEnum.SQLExpress:
                    if (ddAuthMode.EditValue.ToInt() == 1)
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseWindows;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows(_configuration, _prefix);
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseSql;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql(_configuration, _prefix)
                        {
                            Password = this.tPassword.Text,
                            UserId = this.tUsername.Text
                        };
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    break;

                // Same choice between the two SQL token types as the SQLServer case, made from the
                // auth mode value.
                case Common_DbSpecificationAppLayer.DataProviderEnum.SQL_ByIPAddress:
                    if (ddAuthMode.EditValue.ToInt() == 1)
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseWindows;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows(_configuration, _prefix);
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseSql;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql(_configuration, _prefix)
                        {
                            Password = this.tPassword.Text,
                            UserId = this.tUsername.Text
                        };
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    break;

                // Same choice between the two SQL token types as the SQLServer case, made from the
                // auth mode value.
                case Common_DbSpecificationAppLayer.DataProviderEnum.SQLExpress_InDataDirectory:
                    if (ddAuthMode.EditValue.ToInt() == 1)
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseWindows;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseWindows(_configuration, _prefix);
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        var _cs = _credentialToken != null && _credentialToken is Sql_UseSql;
                        _credentialToken = new Common_DbSpecificationAppLayer.CredentialToken.Sql_UseSql(_configuration, _prefix)
                        {
                            Password = this.tPassword.Text,
                            UserId = this.tUsername.Text
                        };
                        if (!_cs) _TokenTypeChanged?.Invoke(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies specific visibility to the user control by choice of the enum provider.
        /// </summary>
        /// <param name="_provider">The DataProviderEnum that should be the controls base</param>
        private void SetControlsVisiblityByProvider(Common_DbSpecificationAppLayer.DataProviderEnum _provider)
        {
            // Number of rows counted for the height; a provider that matches none of the branches
            // leaves it at 0, so the control is resized to zero height.
            int _h = 0;
            // Hides auth mode, username, password and the GUID group; the integrated-security row
            // is not in that set, so each branch sets its visibility itself.
            ChangeVisibility(false);

            provider = _provider;

            if (provider == Common_DbSpecificationAppLayer.DataProviderEnum.SQLServer || provider == Common_DbSpecificationAppLayer.DataProviderEnum.SQLExpress
                || provider == Common_DbSpecificationAppLayer.DataProviderEnum.SQL_ByIPAddress
                || provider == Common_DbSpecificationAppLayer.DataProviderEnum.SQLExpress_InDataDirectory)
            {
                lciAuthMode.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // The integrated-security box is offered only in Sql auth mode; in the other mode
                // it is hidden and username and password are always shown.
                if (_AuthMode == Common_DbSpecificationAppLayer.SQLAuthModeEnum.Sql)
                    lciUseIntegratedSecurity.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                else
                    lciUseIntegratedSecurity.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                // Username and password are shown unless Sql mode is on with the box ticked. For
                // example, Sql mode with the box unticked gives 3 rows, 150 pixels at the default
                // ElementHeight of 50, while ticking it gives 1 row, 50 pixels.
                if (_AuthMode != Common_DbSpecificationAppLayer.SQLAuthModeEnum.Sql || (_AuthMode == Common_DbSpecificationAppLayer.SQLAuthModeEnum.Sql && !cUseIntegratedSecurity.Checked))
                {
                    lciUsername.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lciPassword.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    _h = 3;
                }
                else
                {
                    _h = 1;
                }
            }
            else if (provider == Common_DbSpecificationAppLayer.DataProviderEnum.MySQL || provider == Common_DbSpecificationAppLayer.DataProviderEnum.Postgres)
            {
                lciUseIntegratedSecurity.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciUsername.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                lciPassword.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // Two rows for username and password, 100 pixels at the default ElementHeight; the
                // auth mode row stays hidden.
                _h = 2;
            }
            else if (provider == Common_DbSpecificationAppLayer.DataProviderEnum.SQLite)
            {
                lciUseIntegratedSecurity.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciPassword.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                _h = 1;
            }
            else if (provider == Common_DbSpecificationAppLayer.DataProviderEnum.WebAPI)
            {
                lciUseIntegratedSecurity.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciUsername.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                lciPassword.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                lcgGUID.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // Username, password and the GUID and version group, counted as 3 rows.
                _h = 3;
            }

            // Height is assigned before the event is raised, so handlers see the control already
            // resized.
            this.Height = ElementHeight * _h;
            _HeightChanged?.Invoke(this, new EventHandlers.HeightChangedArgs(ElementHeight * _h));
        }

        /// <summary>
        /// Shows or hides the four main layout items together; lciVersion is not set here because
        /// it lies inside the lcgGUID group.
        /// </summary>
        private void ChangeVisibility(bool visible)
        {
            DevExpress.XtraLayout.Utils.LayoutVisibility _visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            lciAuthMode.Visibility = _visibility;
            lciUsername.Visibility = _visibility;
            lciPassword.Visibility = _visibility;
            lcgGUID.Visibility = _visibility;
        }

        #endregion Private Methods

        /// <summary>
        /// Allows only digit keys from the top row or the keypad plus editing and navigation keys;
        /// every other key press is suppressed, and this works alongside the numeric mask set on
        /// tVersion in InitializeComponent.
        /// </summary>
        private void tVersion_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.D1 && e.KeyCode != Keys.D2 && e.KeyCode != Keys.D3 && e.KeyCode != Keys.D4 && e.KeyCode != Keys.D5 && e.KeyCode != Keys.D6 && e.KeyCode != Keys.D7 && e.KeyCode != Keys.D8 && e.KeyCode != Keys.D9 && e.KeyCode != Keys.D0
                && e.KeyCode != Keys.NumPad0 && e.KeyCode != Keys.NumPad1 && e.KeyCode != Keys.NumPad2 && e.KeyCode != Keys.NumPad3 && e.KeyCode != Keys.NumPad4 && e.KeyCode != Keys.NumPad5 && e.KeyCode != Keys.NumPad6 && e.KeyCode != Keys.NumPad7 && e.KeyCode != Keys.NumPad8 && e.KeyCode != Keys.NumPad9
                && e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Insert)
                e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Shared by the version, password, username and auth-mode editors. A password edit always
        /// raises _PasswordChanged; an auth-mode edit rebuilds layout and token only outside
        /// loading, because the visible rows and the token type depend on the mode.
        /// </summary>
        private void Ctrls_EditValueChanged(object sender, EventArgs e)
        {
            if (sender == tPassword)
                _PasswordChanged?.Invoke(sender, e);
            else if (sender == ddAuthMode)
            {
                if (!loading)
                    _SetProvider(configuration, provider, prefix);
            }
            // Raised for any of the wired editors, but only when the change did not come from code
            // that set loading.
            if (!loading) _Changed?.Invoke(sender, e);
        }

        /// <summary>
        /// Ticking or unticking changes which rows are visible and what the Windows token stores,
        /// so the layout and token are rebuilt. Unlike the auth-mode path this runs even while
        /// loading, and only _Changed is held back then.
        /// </summary>
        private void cUseIntegratedSecurity_CheckedChanged(object sender, EventArgs e)
        {
            _SetProvider(configuration, provider, prefix);
            if (!loading) _Changed?.Invoke(sender, e);
        }

        #region Designer

        /// <summary>
        /// Container disposed with the control; InitializeComponent does not assign it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.TextEdit tPassword;
        private DevExpress.XtraEditors.TextEdit tUsername;
        private DevExpress.XtraEditors.LookUpEdit ddAuthMode;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem lciUsername;
        private DevExpress.XtraLayout.LayoutControlItem lciAuthMode;
        private DevExpress.XtraLayout.LayoutControlItem lciPassword;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.TextEdit tVersion;
        private DevExpress.XtraLayout.LayoutControlItem lciVersion;
        private DevExpress.XtraEditors.TextEdit tGUID;
        private DevExpress.XtraLayout.LayoutControlGroup lcgGUID;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.CheckEdit cUseIntegratedSecurity;
        private DevExpress.XtraLayout.LayoutControlItem lciUseIntegratedSecurity;

        /// <summary>
        /// Disposes the component container when disposing from code and it exists, then lets the
        /// base class release the child controls.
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
        /// Builds the layout with rows 48 pixels high, starts the GUID group hidden, and wires the
        /// handlers: EditValueChanged of version, password, username and auth mode to
        /// Ctrls_EditValueChanged, the checkbox to its CheckedChanged handler, KeyDown of the
        /// version box, and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.cUseIntegratedSecurity = new DevExpress.XtraEditors.CheckEdit();
            this.tGUID = new DevExpress.XtraEditors.TextEdit();
            this.tVersion = new DevExpress.XtraEditors.TextEdit();
            this.tPassword = new DevExpress.XtraEditors.TextEdit();
            this.tUsername = new DevExpress.XtraEditors.TextEdit();
            this.ddAuthMode = new DevExpress.XtraEditors.LookUpEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciAuthMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciPassword = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgGUID = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUseIntegratedSecurity = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUsername = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cUseIntegratedSecurity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGUID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddAuthMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuthMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGUID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseIntegratedSecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsername)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.cUseIntegratedSecurity);
            this.layoutControl1.Controls.Add(this.tGUID);
            this.layoutControl1.Controls.Add(this.tVersion);
            this.layoutControl1.Controls.Add(this.tPassword);
            this.layoutControl1.Controls.Add(this.tUsername);
            this.layoutControl1.Controls.Add(this.ddAuthMode);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(327, 217);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            this.layoutControl1.AllowCustomization = false;
            // 
            // cUseIntegratedSecurity
            // 
            this.cUseIntegratedSecurity.Location = new System.Drawing.Point(2, 98);
            this.cUseIntegratedSecurity.Name = "cUseIntegratedSecurity";
            this.cUseIntegratedSecurity.Properties.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.cUseIntegratedSecurity.Properties.Appearance.Options.UseForeColor = true;
            this.cUseIntegratedSecurity.Properties.Caption = "Use integrated security";
            this.cUseIntegratedSecurity.Size = new System.Drawing.Size(323, 20);
            this.cUseIntegratedSecurity.StyleController = this.layoutControl1;
            this.cUseIntegratedSecurity.TabIndex = 4;
            this.cUseIntegratedSecurity.CheckedChanged += new System.EventHandler(this.cUseIntegratedSecurity_CheckedChanged);
            // 
            // tGUID
            // 
            this.tGUID.EnterMoveNextControl = true;
            this.tGUID.Location = new System.Drawing.Point(2, 66);
            this.tGUID.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tGUID.Name = "tGUID";
            this.tGUID.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tGUID.Properties.Appearance.Options.UseFont = true;
            this.tGUID.Properties.AutoHeight = false;
            this.tGUID.Size = new System.Drawing.Size(264, 28);
            this.tGUID.StyleController = this.layoutControl1;
            this.tGUID.TabIndex = 2;
            // 
            // tVersion
            // 
            this.tVersion.EditValue = "";
            this.tVersion.Location = new System.Drawing.Point(270, 66);
            this.tVersion.Name = "tVersion";
            this.tVersion.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tVersion.Properties.Appearance.Options.UseFont = true;
            this.tVersion.Properties.AutoHeight = false;
            this.tVersion.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.tVersion.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            this.tVersion.Properties.MaskSettings.Set("mask", "n0");
            this.tVersion.Size = new System.Drawing.Size(55, 28);
            this.tVersion.StyleController = this.layoutControl1;
            this.tVersion.TabIndex = 3;
            this.tVersion.EditValueChanged += new System.EventHandler(this.Ctrls_EditValueChanged);
            this.tVersion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tVersion_KeyDown);
            // 
            // tPassword
            // 
            this.tPassword.Location = new System.Drawing.Point(2, 186);
            this.tPassword.Name = "tPassword";
            this.tPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tPassword.Properties.Appearance.Options.UseFont = true;
            this.tPassword.Properties.AutoHeight = false;
            this.tPassword.Properties.PasswordChar = '*';
            this.tPassword.Properties.UseSystemPasswordChar = true;
            this.tPassword.Size = new System.Drawing.Size(323, 28);
            this.tPassword.StyleController = this.layoutControl1;
            this.tPassword.TabIndex = 6;
            this.tPassword.EditValueChanged += new System.EventHandler(this.Ctrls_EditValueChanged);
            // 
            // tUsername
            // 
            this.tUsername.EnterMoveNextControl = true;
            this.tUsername.Location = new System.Drawing.Point(2, 138);
            this.tUsername.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tUsername.Name = "tUsername";
            this.tUsername.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tUsername.Properties.Appearance.Options.UseFont = true;
            this.tUsername.Properties.AutoHeight = false;
            this.tUsername.Size = new System.Drawing.Size(323, 28);
            this.tUsername.StyleController = this.layoutControl1;
            this.tUsername.TabIndex = 5;
            this.tUsername.EditValueChanged += new System.EventHandler(this.Ctrls_EditValueChanged);
            // 
            // ddAuthMode
            // 
            this.ddAuthMode.EnterMoveNextControl = true;
            this.ddAuthMode.Location = new System.Drawing.Point(2, 18);
            this.ddAuthMode.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddAuthMode.Name = "ddAuthMode";
            this.ddAuthMode.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ddAuthMode.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.ddAuthMode.Properties.Appearance.Options.UseBackColor = true;
            this.ddAuthMode.Properties.Appearance.Options.UseFont = true;
            this.ddAuthMode.Properties.AutoHeight = false;
            this.ddAuthMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddAuthMode.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 23, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.ddAuthMode.Properties.NullText = "";
            this.ddAuthMode.Size = new System.Drawing.Size(323, 28);
            this.ddAuthMode.StyleController = this.layoutControl1;
            this.ddAuthMode.TabIndex = 0;
            this.ddAuthMode.EditValueChanged += new System.EventHandler(this.Ctrls_EditValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAuthMode,
            this.emptySpaceItem1,
            this.lciPassword,
            this.lcgGUID,
            this.lciUseIntegratedSecurity,
            this.lciUsername});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(327, 217);
            this.Root.TextVisible = false;
            // 
            // lciAuthMode
            // 
            this.lciAuthMode.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciAuthMode.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciAuthMode.Control = this.ddAuthMode;
            this.lciAuthMode.Location = new System.Drawing.Point(0, 0);
            this.lciAuthMode.MaxSize = new System.Drawing.Size(0, 48);
            this.lciAuthMode.MinSize = new System.Drawing.Size(1, 48);
            this.lciAuthMode.Name = "lciAuthMode";
            this.lciAuthMode.Size = new System.Drawing.Size(327, 48);
            this.lciAuthMode.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAuthMode.Text = "Auth Mode ";
            this.lciAuthMode.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciAuthMode.TextSize = new System.Drawing.Size(55, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 216);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(327, 1);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciPassword
            // 
            this.lciPassword.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciPassword.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciPassword.Control = this.tPassword;
            this.lciPassword.Location = new System.Drawing.Point(0, 168);
            this.lciPassword.MaxSize = new System.Drawing.Size(0, 48);
            this.lciPassword.MinSize = new System.Drawing.Size(1, 48);
            this.lciPassword.Name = "lciPassword";
            this.lciPassword.Size = new System.Drawing.Size(327, 48);
            this.lciPassword.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPassword.Text = "Password";
            this.lciPassword.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciPassword.TextSize = new System.Drawing.Size(55, 13);
            // 
            // lcgGUID
            // 
            this.lcgGUID.GroupBordersVisible = false;
            this.lcgGUID.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.lciVersion});
            this.lcgGUID.Location = new System.Drawing.Point(0, 48);
            this.lcgGUID.Name = "lcgGUID";
            this.lcgGUID.Size = new System.Drawing.Size(327, 48);
            this.lcgGUID.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.layoutControlItem1.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutControlItem1.Control = this.tGUID;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 48);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(59, 48);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(268, 48);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "GUID";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(55, 13);
            // 
            // lciVersion
            // 
            this.lciVersion.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciVersion.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciVersion.Control = this.tVersion;
            this.lciVersion.Location = new System.Drawing.Point(268, 0);
            this.lciVersion.MaxSize = new System.Drawing.Size(59, 48);
            this.lciVersion.MinSize = new System.Drawing.Size(59, 48);
            this.lciVersion.Name = "lciVersion";
            this.lciVersion.Size = new System.Drawing.Size(59, 48);
            this.lciVersion.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciVersion.Text = "Version";
            this.lciVersion.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciVersion.TextSize = new System.Drawing.Size(55, 13);
            // 
            // lciUseIntegratedSecurity
            // 
            this.lciUseIntegratedSecurity.Control = this.cUseIntegratedSecurity;
            this.lciUseIntegratedSecurity.Location = new System.Drawing.Point(0, 96);
            this.lciUseIntegratedSecurity.Name = "lciUseIntegratedSecurity";
            this.lciUseIntegratedSecurity.Size = new System.Drawing.Size(327, 24);
            this.lciUseIntegratedSecurity.TextSize = new System.Drawing.Size(0, 0);
            this.lciUseIntegratedSecurity.TextVisible = false;
            // 
            // lciUsername
            // 
            this.lciUsername.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciUsername.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciUsername.Control = this.tUsername;
            this.lciUsername.Location = new System.Drawing.Point(0, 120);
            this.lciUsername.MaxSize = new System.Drawing.Size(0, 48);
            this.lciUsername.MinSize = new System.Drawing.Size(1, 48);
            this.lciUsername.Name = "lciUsername";
            this.lciUsername.Size = new System.Drawing.Size(327, 48);
            this.lciUsername.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUsername.Text = "Username";
            this.lciUsername.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciUsername.TextSize = new System.Drawing.Size(55, 13);
            // 
            // ucAuthentication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucAuthentication";
            this.Size = new System.Drawing.Size(327, 217);
            this.Load += new System.EventHandler(this.ucSqlModeAuthSpecification_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cUseIntegratedSecurity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGUID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddAuthMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuthMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGUID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseIntegratedSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsername)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
