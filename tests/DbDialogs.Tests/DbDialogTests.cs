/*
 * UI tests for the database connection dialogs. Each test opens a dialog or form, finds its
 * controls by name, and types into and clicks them as a user would. It then checks the returned
 * token or connection string, the messages shown, and what was written to a fresh temporary JSON
 * settings file. A dialog that a call opens by itself is driven by a handler registered with
 * WhenOpen before that call. Expected message texts come from the dialog assembly's resources
 * through Text. The MySQL and Postgres cases need reachable servers, named by environment
 * variables.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;
using DevExpress.XtraEditors;
using GarmeVo;
using JallaRel;
using Microsoft.Extensions.Configuration;
using ZalraVia.EncryptionHelper;

namespace DbDialogs.Tests;

public class DbDialogTests
{
    /// <summary>
    /// Each server setting comes from its environment variable and falls back to a local default
    /// when the variable is unset.
    /// </summary>
    static readonly string MySqlHost = Environment.GetEnvironmentVariable("BACKEND_MYSQL_HOST") ?? "127.0.0.1";
    static readonly string MySqlUser = Environment.GetEnvironmentVariable("BACKEND_MYSQL_USER") ?? "backend";
    static readonly string MySqlPassword = Environment.GetEnvironmentVariable("BACKEND_MYSQL_PASSWORD") ?? "backend";
    static readonly string PgHost = Environment.GetEnvironmentVariable("BACKEND_PG_HOST") ?? "127.0.0.1";
    static readonly string PgUser = Environment.GetEnvironmentVariable("BACKEND_PG_USER") ?? "backend";
    static readonly string PgPassword = Environment.GetEnvironmentVariable("BACKEND_PG_PASSWORD") ?? "backend";

    /// <summary>
    /// A fresh GUID in "N" form (32 hex digits, no dashes) makes each path unique, so no two tests
    /// share a settings or database file.
    /// </summary>
    static string NewPath(string extension)
        => Path.Combine(Path.GetTempPath(), "dbdialogs-" + Guid.NewGuid().ToString("N") + extension);

    static string NewSettings()
    {
        var path = NewPath(".json");
        // The file must hold valid JSON because Config loads it as non-optional. The empty object
        // is also the baseline that the wrong-password test compares the file against.
        File.WriteAllText(path, "{}");
        return path;
    }

    /// <summary>
    /// Optional and reload-on-change are both false, so a missing file throws and the result is a
    /// snapshot. Tests therefore call Config again after a dialog has saved, to see the new values.
    /// </summary>
    static IConfiguration Config(string path) => new ConfigurationBuilder().AddJsonFile(path, false, false).Build();

    /// <summary>
    /// Reads the generated resource class's static non-public property by reflection. If the type
    /// or property name is wrong, the null-forgiving operators let the next call throw a
    /// NullReferenceException.
    /// </summary>
    static string Text(string resource) => (string)typeof(FrmDbTokenSpecification).Assembly.GetType("JallaRel.Properties.Resources")!
        .GetProperty(resource, BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null)!;

    /// <summary>The program's start-up call: the saved connection, else the dialog.</summary>
    static IDataConnectionToken? Start(string settings)
        => JallaRel.SqlDatabaseConnector.GetConnectionToken(Config(settings), "", (p, db, s) => null!, (p, db) => null, (p, db) => null);

    /// <summary>Does what the user does once the dialog of that type is on screen.</summary>
    static void WhenOpen<T>(Action<T> user) where T : Form
    {
        // A Windows Forms timer ticks through the UI thread's message loop, so it keeps polling
        // while the call that shows the dialog is still running that loop.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Only a visible form counts. A form that exists but is not yet shown is retried on
            // the next tick, 100 ms later.
            var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null) return;
            // The timer is stopped and disposed before the action runs, so the action runs at most
            // once even if it pumps messages while more ticks fall due.
            timer.Stop();
            timer.Dispose();
            user(form);
        };
        timer.Start();
    }

    /// <summary>Chooses the provider, then fills server, user, password and database as the user types them.</summary>
    static void FillToken(Form dialog, string provider, string server, string user, string password, string database)
    {
        // The provider and authentication fields sit inside user controls, so each one is looked
        // up by name inside its container rather than on the dialog.
        var ucProvider = Ui.Get<Control>(dialog, "ucProvider1");
        var ucAuthentication = Ui.Get<Control>(dialog, "ucAuthentication1");
        Ui.Pick(Ui.Get<Control>(ucProvider, "ddProvider"), provider);
        Ui.Type(Ui.Get<Control>(ucProvider, "tServer"), server);
        Ui.Type(Ui.Get<Control>(ucAuthentication, "tUsername"), user);
        Ui.Type(Ui.Get<Control>(ucAuthentication, "tPassword"), password);
        Ui.Type(Ui.Get<Control>(Ui.Get<Control>(dialog, "ucDatabaseSpecification1"), "ddDatabase"), database);
    }

    [Theory]
    [InlineData("MySQL", "4", "mysql")]
    [InlineData("Postgres", "8", "postgres")]
    public void first_start_opens_the_dialog_test_succeeds_ok_saves_and_the_next_start_goes_without_it(string provider, string providerId, string database)
    {
        // Both starts share one settings file: the first must fill it through the dialog, and the
        // second must read it back.
        var settings = NewSettings();
        var (host, user, password) = provider == "MySQL" ? (MySqlHost, MySqlUser, MySqlPassword) : (PgHost, PgUser, PgPassword);
        IDataConnectionToken? first = null, second = null;
        bool dialogAgain = false;
        Ui.Run(() =>
        {
            WhenOpen<FrmDbTokenSpecification>(dialog =>
            {
                FillToken(dialog, provider, host, user, password, database);
                Ui.Click(dialog, "comTest");
                Ui.Click(dialog, "comOk");
            });
            first = Start(settings);

            // Closing with OK keeps the second start from hanging if the dialog comes up again; in
            // that case the flag fails the test below.
            WhenOpen<FrmDbTokenSpecification>(dialog => { dialogAgain = true; dialog.DialogResult = DialogResult.OK; });
            second = Start(settings);
        });

        // Single also requires that exactly one message was shown across both starts.
        Assert.Equal(Text("ConnectionOk"), Ui.Messages.Single());
        Assert.Equal(provider, first!.GetProvider().ToString());
        var saved = Config(settings);
        Assert.Equal(providerId, saved["DataProvider"]);
        Assert.Equal(host, saved["Server"]);
        // The password must be stored only in its Encode form, and the raw value must not appear
        // as a quoted JSON string anywhere in the file.
        Assert.Equal(password.Encode(), saved["Password"]);
        Assert.DoesNotContain("\"" + password + "\"", File.ReadAllText(settings));
        Assert.False(dialogAgain);
        // Equal decoded connection strings show that the token rebuilt from the saved settings
        // matches the one the dialog produced.
        Assert.Equal(first.GetConnectionString_ByVars_Decoded(), second!.GetConnectionString_ByVars_Decoded());
    }

    [Fact]
    public void a_wrong_password_gives_the_failure_message_and_saves_nothing()
    {
        var settings = NewSettings();
        Ui.Run(() =>
        {
            // The dialog is built directly and shown modelessly, so the test keeps control and can
            // read DialogResult after the click.
            using var dialog = new FrmDbTokenSpecification(Config(settings), "", true, true, (p, db, s) => null!, (p, db) => null, (p, db) => null);
            dialog.Show();
            // DoEvents lets pending window messages from showing the form be handled before its
            // controls are filled.
            Application.DoEvents();
            FillToken(dialog, "MySQL", MySqlHost, MySqlUser, MySqlPassword + "-wrong", "mysql");
            Ui.Click(dialog, "comOk");
            // None after comOk means the dialog stayed open after the failed connection.
            Assert.Equal(DialogResult.None, dialog.DialogResult);
        });

        Assert.Equal(Text("ConnectionFail"), Ui.Messages.Single());
        // The file still holds exactly the "{}" written by NewSettings, so nothing was saved.
        Assert.Equal("{}", File.ReadAllText(settings));
    }

    [Fact]
    public void sqlite_file_is_created_with_the_plus_button_and_connects()
    {
        var settings = NewSettings();
        // Only the path is made here; the file does not exist until the dialog creates it.
        var file = NewPath(".db");
        Ui.Run(() =>
        {
            using var dialog = new FrmDbTokenSpecification(Config(settings), "", true, true, (p, db, s) => null!, (p, db) => null, (p, db) => null);
            dialog.Show();
            Application.DoEvents();
            var ucProvider = Ui.Get<Control>(dialog, "ucProvider1");
            Ui.Pick(Ui.Get<Control>(ucProvider, "ddProvider"), "SQLite");
            var filePath = Ui.Get<ButtonEdit>(ucProvider, "tFilePath");
            Ui.Type(filePath, file);
            // Index 1 is the second button of the file-path ButtonEdit, the one the test name
            // calls the plus button.
            Ui.ClickButton(filePath, 1);
            Ui.Click(dialog, "comOk");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        });

        Assert.True(File.Exists(file));
        // Comparing the whole list shows that the creation message was the only message shown,
        // including after OK.
        Assert.Equal(new[] { Text("ucDatabaseSpecification_DbCreatedSuccessfully") }, Ui.Messages);
        // For SQLite the saved key is AttachDBFilename, holding exactly the path that was typed.
        Assert.Equal(file, Config(settings)["AttachDBFilename"]);
    }

    [Fact]
    public void database_specification_form_saves_the_sqlite_connection_string_it_gives_back()
    {
        var settings = NewSettings();
        var file = NewPath(".db");
        // Opening a SqliteConnection on a missing file creates an empty database, so the form's
        // connection test finds a real file.
        using (var cn = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + file)) cn.Open();
        string? result = null;
        Ui.Run(() =>
        {
            WhenOpen<FrmDatabaseSpecification>(form =>
            {
                Ui.Pick(Ui.Get<Control>(form, "ddDataSource"), "SQLite");
                Ui.Type(Ui.Get<Control>(form, "tFileName"), file);
                Ui.Click(form, "comTest");
                Ui.Click(form, "comOk");
            });
            result = JallaRel.SqlDatabaseConnector.GetAndSetConnectionString(settings, "Main", (t, db, s) => null!, (t, db) => null, (t, db) => null);
        });

        Assert.Equal(Text("ConnectionOk"), Ui.Messages.Single());
        // The returned string ends with a semicolon, so the expected value is "Data Source=", then
        // the path, then ";".
        Assert.Equal("Data Source=" + file + ";", result);
        Assert.Equal(result, Config(settings)["ConnectionStrings:Main"]);
        // A companion key, the connection name plus _Provider, holds the provider id beside the
        // connection string.
        Assert.Equal("3", Config(settings)["ConnectionStrings:Main_Provider"]);
    }

    [Fact]
    public void sql_server_encrypt_is_loaded_from_the_saved_connection_and_follows_the_box()
    {
        // The settings file starts with a saved connection whose Encrypt is "1" and whose user and
        // password are stored through Encode, as the dialog saves them.
        var settings = NewPath(".json");
        File.WriteAllText(settings, "{ \"DataProvider\": \"6\", \"Server\": \"db.example\", \"Database\": \"Shop\", \"AuthenticationMode\": \"0\", \"Encrypt\": \"1\", "
            + "\"UserId\": \"" + "sa".Encode() + "\", \"Password\": \"" + "pw".Encode() + "\" }");
        string loaded = "", unticked = "", ticked = "";
        Ui.Run(() =>
        {
            using var dialog = new FrmDbTokenSpecification(Config(settings), "", true, true, (p, db, s) => null!, (p, db) => null, (p, db) => null);
            dialog.Show();
            Application.DoEvents();
            // _Token is read right after showing, before any edit, so loaded reflects only what
            // the dialog built from the file.
            loaded = dialog._Token!.GetConnectionString_ByVars_Decoded();
            // The user ticks or unticks Encrypt, then edits the user name, which builds the token anew.
            var encrypt = Ui.Get<CheckEdit>(Ui.Get<Control>(dialog, "ucDatabaseSpecification1"), "cEncrypt");
            var user = Ui.Get<Control>(Ui.Get<Control>(dialog, "ucAuthentication1"), "tUsername");
            encrypt.Checked = false;
            Ui.Type(user, "sa2");
            // Each capture follows a user-name edit. The distinct names sa2 and sa3 show which
            // rebuild each string came from.
            unticked = dialog._Token!.GetConnectionString_ByVars_Decoded();
            encrypt.Checked = true;
            Ui.Type(user, "sa3");
            ticked = dialog._Token!.GetConnectionString_ByVars_Decoded();
        });

        Assert.Contains("Encrypt=True;", loaded);
        Assert.Contains("User ID=sa2;", unticked);
        Assert.Contains("Encrypt=False;", unticked);
        Assert.Contains("User ID=sa3;", ticked);
        Assert.Contains("Encrypt=True;", ticked);
    }

    /// <summary>
    /// These subclasses expose the protected completion handler of the database-list worker. The
    /// test can then feed in a finished or failed list query without a server or a running worker.
    /// </summary>
    class OldDatabaseForm : FrmDatabaseSpecification_Old
    {
        public OldDatabaseForm() : base((t, db, s) => null!, (t, db) => null!, (t, db) => null!) { }
        public void ListDone(RunWorkerCompletedEventArgs e) => bw_RefreshDBList_RunWorkerCompleted(this, e);
    }

    class DatabaseForm : FrmDatabaseSpecification
    {
        public DatabaseForm() : base((t, db, s) => null!, (t, db) => null!, (t, db) => null!) { }
        public void ListDone(RunWorkerCompletedEventArgs e) => bw_RefreshDBList_RunWorkerCompleted(this, e);
    }

    [Fact]
    public void database_list_query_that_fails_after_connecting_gives_the_failure_message()
    {
        // The worker's query threw (e.g. no right to list the databases): the worker ends with that error.
        var failed = new RunWorkerCompletedEventArgs(null, new InvalidOperationException("EXECUTE permission denied on sp_databases"), false);
        Ui.Run(() =>
        {
            using var oldForm = new OldDatabaseForm();
            oldForm.ListDone(failed);
            using var form = new DatabaseForm();
            form.ListDone(failed);
        });

        // One message per form, old form first, each with the same connection-test failure text,
        // shows that both forms report a list-query error alike.
        Assert.Equal(new[] { Text("ConnectionTestFail"), Text("ConnectionTestFail") }, Ui.Messages);
    }

    [Fact]
    public void encoder_encodes_decodes_and_copies_the_password()
    {
        string encoded = "", decoded = "", copied = "";
        Ui.Run(async () =>
        {
            using var form = new FrmEncoder();
            form.Show();
            Application.DoEvents();
            Ui.Type(Ui.Get<Control>(form, "tPassword"), "s3cret");
            Ui.Click(form, "comEncode");
            encoded = Ui.Get<Control>(form, "tEncodedPassword").Text;
            // The plain field is cleared first, so any text found in it after comDecode can only
            // have come from decoding the encoded field.
            Ui.Type(Ui.Get<Control>(form, "tPassword"), "");
            Ui.Click(form, "comDecode");
            decoded = Ui.Get<Control>(form, "tPassword").Text;
            // Button 0 of the encoded field copies its text. The lambda passed to Ui.Until stores
            // each clipboard read in copied and turns true once the read is non-empty.
            Ui.ClickButton(Ui.Get<ButtonEdit>(form, "tEncodedPassword"), 0);
            await Ui.Until(() => (copied = Clipboard.GetText()) != "", 5);
        });

        // The form's output must match the Encode extension and differ from the input, decoding
        // must give the input back, and the copy must equal the encoded text.
        Assert.Equal("s3cret".Encode(), encoded);
        Assert.NotEqual("s3cret", encoded);
        Assert.Equal("s3cret", decoded);
        Assert.Equal(encoded, copied);
    }
}
