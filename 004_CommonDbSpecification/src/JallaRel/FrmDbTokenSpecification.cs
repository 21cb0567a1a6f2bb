/*
 * Drives a connection dialog. Load fills the three controls from a saved token, and each change
 * event rebuilds _Token from the controls and hands it to ucDatabaseSpecification1. Test and OK
 * both go through TestToken, which rebuilds and validates the token and tests its connection. For
 * a SQL Server token whose server answers but whose database is missing, it offers to create the
 * database. OK closes with DialogResult.OK only after a successful test, and writes the token to
 * the configuration only when saveOnOk is set.
 */
using System.Windows.Forms;
using Microsoft.Extensions.Configuration;
using Microsoft.SqlServer.Management.Smo;
using GarmeVo;
using GarmeVo.DataProviderConnection;
using JallaRel.UserControls;

namespace JallaRel
{
    /// <summary>
    /// Lets the user set up a connection token: provider and server (ucProvider), credentials
    /// (ucAuthentication) and database (ucDatabaseSpecification). OK keeps the token in _Token,
    /// and saves it to the configuration under the prefix, only when its connection test succeeds.
    /// </summary>
    public class FrmDbTokenSpecification : Form
    {
        /// <summary>
        /// Rebuilt on load, on every control change and on every test; null when ucProvider1 gives
        /// no token. Only this form sets it.
        /// </summary>
        public IDataConnectionToken? _Token { get; private set; }

        private readonly IConfiguration configuration;
        private readonly string prefix;
        private readonly bool saveOnOk;
        /// <summary>
        /// Used only by UpgradeDatabase. The initial-data callback may be null, and then the lambda
        /// passed on yields null.
        /// </summary>
        private readonly Func<DataProviderEnum, string, Server, string> GetDbCreationScript;
        private readonly Func<DataProviderEnum, string, string?> GetDbStructureCreationScript;
        private readonly Func<DataProviderEnum, string, string?>? GetDbInitialDataScript;
        private readonly Func<IDataConnectionToken, string>? alternativeConnectionStringCreator;

        public FrmDbTokenSpecification(
            IConfiguration configuration,
            string prefix,
            bool showAuthentication,
            bool showDatabaseSpecification,
            Func<DataProviderEnum, string, Server, string> _GetDbCreationScript,
            Func<DataProviderEnum, string, string?> _GetDbStructureCreationScript,
            Func<DataProviderEnum, string, string?>? _GetDbInitialDataScript,
            List<DataProviderEnum>? excludedProviders = null,
            Func<IDataConnectionToken, string>? alternativeConnectionStringCreator = null,
            bool saveOnOk = true)
        {
            InitializeComponent();
            DialogResult = DialogResult.None;
            this.configuration = configuration;
            this.prefix = prefix;
            this.saveOnOk = saveOnOk;
            GetDbCreationScript = _GetDbCreationScript;
            GetDbStructureCreationScript = _GetDbStructureCreationScript;
            GetDbInitialDataScript = _GetDbInitialDataScript;
            this.alternativeConnectionStringCreator = alternativeConnectionStringCreator;
            ucAuthentication1.Visible = showAuthentication;
            ucDatabaseSpecification1.Visible = showDatabaseSpecification;
            // Only a non-null list replaces ucProvider1's excluded providers; null leaves the
            // control as it is.
            if (excludedProviders != null)
                ucProvider1._ExcludedProviders = excludedProviders;
        }

        private void FrmDbTokenSpecification_Load(object sender, EventArgs e)
        {
            // Runs before the user controls load, so a saved token's provider is in place before
            // ucProvider would pick its default.
            var saved = DataConnectionToken.GetTokenByConfigFile(configuration, prefix);
            // With no saved token under the prefix, the controls keep their own defaults and
            // _Token stays null.
            if (saved == null)
                return;
            ucProvider1._SetByToken(saved);
            // ucAuthentication1 is given the provider first and then the saved credentials.
            // BuildToken then reads all three controls back into a fresh token instead of keeping
            // the saved one.
            ucAuthentication1._SetProvider(configuration, saved.GetProvider(), prefix);
            ucAuthentication1._SetByToken(saved.CredentialToken, saved.GetProvider(), prefix);
            ucDatabaseSpecification1._SetByToken(saved, prefix);
            _Token = BuildToken();
        }

        /// <summary>
        /// A new token from what the three controls show now; null when no provider is chosen.
        /// </summary>
        private IDataConnectionToken? BuildToken()
        {
            // ucProvider1 creates the token. A null here means no provider is chosen, and the
            // other controls are not read.
            var token = ucProvider1._GetTokenByValues(configuration, prefix);
            if (token == null)
                return null;
            token.CredentialToken = ucAuthentication1._CredentialToken;
            ucDatabaseSpecification1._SetTokenByValues(token);
            return token;
        }

        private void ucProvider1__DataProviderChanged(object sender, EventArgs e)
        {
            // A provider change only resets the credential control. The token is rebuilt in
            // Controls_Changed, on the _Changed, _ServerChanged and _DatabaseCreated events wired
            // in InitializeComponent.
            ucAuthentication1._SetProvider(configuration, ucProvider1._ProviderEnum, prefix);
        }

        private void Controls_Changed(object sender, EventArgs e)
        {
            _Token = BuildToken();
            // The rebuilt token, which may be null, goes back to ucDatabaseSpecification1 so it
            // works with the current provider, server and credentials.
            ucDatabaseSpecification1._SetToken(_Token, prefix);
        }

        private void ucAuthentication1__PasswordChanged(object sender, EventArgs e)
        {
            // A new SQLite file made with ucProvider's "+" button takes this password.
            ucProvider1._Password = ucAuthentication1._Password;
        }

        /// <summary>
        /// Server reached but database missing, for the SQL Server tokens: the database is created
        /// with the caller's scripts, as FrmDatabaseSpecification does. (Other providers report a
        /// failed connection; ucDatabaseSpecification's create button makes their database.)
        /// </summary>
        private void UpgradeDatabase(IDataConnectionToken token)
        {
            // Any answer but Yes leaves the database missing.
            if (MessageBox.Show(Properties.Resources.DbNotExist, Application.CompanyName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            var provider = token.GetProvider();
            // Server, user, password and authentication type come from the decoded connection
            // string split on ';'. The database takes the token's DbName_Alias.
            var cns = new ConnectionStringElemetsStruct(token.GetConnectionString_ByVars_Decoded().Split(';'));
            var result = SqlDatabaseConnector.CreateDbRefreshSchema(
                (t, db, s) => GetDbCreationScript(provider, db, s),
                (t, db) => GetDbStructureCreationScript(provider, db),
                (t, db) => GetDbInitialDataScript?.Invoke(provider, db),
                null, cns.ServerNameOrFilePath, cns.Username, cns.Password, DataSourceType.SQLServer, cns.AuthType, token.DbName_Alias);
            MessageBox.Show(result.ErrorStr, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private ConnectionTestResultEnum TestToken()
        {
            _Token = BuildToken();
            // A missing token, or a control that fails validation, counts as
            // ServerConnectionFailed, and no connection is tried.
            if (_Token == null || !ucProvider1._IsValid() || !ucDatabaseSpecification1._Validate())
                return ConnectionTestResultEnum.ServerConnectionFailed;
            var result = _Token.TestConnection(alternativeConnectionStringCreator)._ResultEnum;
            // UpgradeDatabase runs inside the test, but the value returned is still
            // ServerOKDbFailed even if the user created the database, so OK passes only on a later
            // press.
            if (result == ConnectionTestResultEnum.ServerOKDbFailed && _Token is ISqlConnectionToken)
                UpgradeDatabase(_Token);
            return result;
        }

        private void comTest_Click(object sender, EventArgs e)
        {
            var result = TestToken();
            // A SQL Server token with a missing database shows no failure box, because
            // UpgradeDatabase has already asked the user; every other failure shows
            // ConnectionFail.
            if (result == ConnectionTestResultEnum.Success)
                MessageBox.Show(Properties.Resources.ConnectionOk, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (!(result == ConnectionTestResultEnum.ServerOKDbFailed && _Token is ISqlConnectionToken))
                MessageBox.Show(Properties.Resources.ConnectionFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        private void comOk_Click(object sender, EventArgs e)
        {
            var result = TestToken();
            if (result == ConnectionTestResultEnum.Success)
            {
                // With saveOnOk false, the tested token stays only in _Token.
                if (saveOnOk)
                    _Token!.UpdateConfig_ByVars();
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (!(result == ConnectionTestResultEnum.ServerOKDbFailed && _Token is ISqlConnectionToken))
            {
                MessageBox.Show(Properties.Resources.ConnectionFail, Application.CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Stacks the three controls and three buttons top-down in an auto-sizing panel on an
        /// auto-sizing fixed dialog, so a hidden control takes no room and the form shrinks to fit.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.ucProvider1 = new JallaRel.UserControls.ucProvider();
            this.ucAuthentication1 = new JallaRel.UserControls.ucAuthentication();
            this.ucDatabaseSpecification1 = new JallaRel.UserControls.ucDatabaseSpecification();
            this.comTest = new DevExpress.XtraEditors.SimpleButton();
            this.comOk = new DevExpress.XtraEditors.SimpleButton();
            this.comCancel = new DevExpress.XtraEditors.SimpleButton();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // flowLayoutPanel1: the controls stack from the top and the form follows their heights.
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.WrapContents = false;
            this.flowLayoutPanel1.Controls.Add(this.ucProvider1);
            this.flowLayoutPanel1.Controls.Add(this.ucAuthentication1);
            this.flowLayoutPanel1.Controls.Add(this.ucDatabaseSpecification1);
            this.flowLayoutPanel1.Controls.Add(this.comTest);
            this.flowLayoutPanel1.Controls.Add(this.comOk);
            this.flowLayoutPanel1.Controls.Add(this.comCancel);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // ucProvider1
            this.ucProvider1.Name = "ucProvider1";
            this.ucProvider1._DataProviderChanged += new System.EventHandler(this.ucProvider1__DataProviderChanged);
            this.ucProvider1._Changed += new System.EventHandler(this.Controls_Changed);
            this.ucProvider1._ServerChanged += new System.EventHandler(this.Controls_Changed);
            this.ucProvider1._DatabaseCreated += new System.EventHandler(this.Controls_Changed);
            // ucAuthentication1
            this.ucAuthentication1.Name = "ucAuthentication1";
            this.ucAuthentication1._Changed += new System.EventHandler(this.Controls_Changed);
            this.ucAuthentication1._TokenTypeChanged += new System.EventHandler(this.Controls_Changed);
            this.ucAuthentication1._PasswordChanged += new System.EventHandler(this.ucAuthentication1__PasswordChanged);
            // ucDatabaseSpecification1
            this.ucDatabaseSpecification1.Name = "ucDatabaseSpecification1";
            // comTest
            this.comTest.Name = "comTest";
            this.comTest.Size = new System.Drawing.Size(325, 26);
            this.comTest.Text = "&Test Connection";
            this.comTest.Click += new System.EventHandler(this.comTest_Click);
            // comOk
            this.comOk.Name = "comOk";
            this.comOk.Size = new System.Drawing.Size(325, 33);
            this.comOk.Text = "&OK";
            this.comOk.Click += new System.EventHandler(this.comOk_Click);
            // comCancel
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(325, 33);
            this.comCancel.Text = "&Cancel";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // FrmDbTokenSpecification
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDbTokenSpecification";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 12);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database connection";
            this.Load += new System.EventHandler(this.FrmDbTokenSpecification_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private JallaRel.UserControls.ucProvider ucProvider1;
        private JallaRel.UserControls.ucAuthentication ucAuthentication1;
        private JallaRel.UserControls.ucDatabaseSpecification ucDatabaseSpecification1;
        private DevExpress.XtraEditors.SimpleButton comTest;
        private DevExpress.XtraEditors.SimpleButton comOk;
        private DevExpress.XtraEditors.SimpleButton comCancel;
    }
}
