/*
 * Runs the licensing screens end to end against a local licensing API process. A shared fixture
 * picks a free loopback port, launches the API from a DLL whose path comes from assembly metadata,
 * writes the licensing settings file to point at that port, and waits until the port accepts
 * connections. Each test starts by deleting the local licence file. It then drives FrmLicenseInfo
 * and its user controls through the Ui helper and checks the messages collected in Ui.Messages.
 * Validation errors are read through private DevExpress fields by reflection. Dispose kills the
 * process and deletes the licence and ProgramData config files.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using LicenseCheckHelper;
using Licensing_Helper;
using PeldeRex.UserControls;
using StandardLicense;

namespace LicenseCheck.Tests;

/// <summary>
/// Starts the licensing API stand-in on a free loopback port and points the licensing settings
/// file beside the tests at it; removes the local licence state the screens wrote.
/// </summary>
public sealed class StandInFixture : IDisposable
{
    /// <summary>
    /// Kept so Dispose can kill the API process when the collection finishes.
    /// </summary>
    private readonly Process standIn;

    public StandInFixture()
    {
        // Port 0 lets the OS choose a free port. The listener is stopped again so the API process
        // can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Single throws if the test assembly has no "LicensingApiStandIn" metadata entry, or more
        // than one.
        string dll = typeof(StandInFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "LicensingApiStandIn").Value!;
        standIn = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --Port={port}") { UseShellExecute = false, RedirectStandardOutput = true })!;
        // Written before any test runs, so the program reads a BaseUrl that targets the chosen
        // port.
        File.WriteAllText(Program.GetLicensingSettingsPath(),
            "{ \"LicensingApi\": { \"BaseUrl\": \"http://127.0.0.1:" + port + "/\", \"ApiKey\": \"test-key\" } }");
        // Polls every 200 ms until the API accepts a TCP connection. The filter lets the
        // SocketException escape once 30 seconds have passed, so start-up fails instead of
        // hanging.
        var deadline = DateTime.Now.AddSeconds(30);
        while (true)
        {
            try { using (new TcpClient("127.0.0.1", port)) break; }
            catch (SocketException) when (DateTime.Now < deadline) { System.Threading.Thread.Sleep(200); }
        }
    }

    public void Dispose()
    {
        standIn.Kill();
        File.Delete(Program.GetLicenseFilePath());
        File.Delete(ConfigKeys.GetConfigPath_ProgramData());
    }
}

/// <summary>
/// Every test class in this collection shares one fixture instance, so the API process starts once
/// for all of them.
/// </summary>
[CollectionDefinition("licensing")]
public class LicensingCollection : ICollectionFixture<StandInFixture> { }

[Collection("licensing")]
public class LicenseCheckTests
{
    /// <summary>
    /// Used both to generate the expected device UID and as the application name the info screen
    /// should show.
    /// </summary>
    private static readonly string AppName = new DeveloperAppsLicense().AppName1;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts with no saved licence.
    /// </summary>
    public LicenseCheckTests() => File.Delete(Program.GetLicenseFilePath());

    private static FrmLicenseInfo NewLicenseForm()
    {
        var token = new DeveloperAppsLicense().GetVerifierToken();
        return new FrmLicenseInfo(token.StaticVariables.APPLICATION_ID, token, AppName, false);
    }

    private static string ErrorOf(Control screen, Control c)
    {
        // The field names must match the private members of the screen and the DevExpress types. A
        // renamed field makes the null-forgiving GetField result throw.
        var validator = (ValidatorComponent)screen.GetType().GetField("validatorComponent1", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(screen);
        var provider = (DXErrorProvider)typeof(ValidatorComponent).GetField("_dxe", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(validator);
        // The text of the error icon inside the editor, beside its inner control (the tooltip the user sees).
        var icons = (System.Collections.IDictionary)typeof(DXErrorProvider).GetField("providers", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(provider);
        // Returns the first non-empty error text, or "" when no provider has an error for that
        // control.
        return icons.Values.Cast<ErrorProvider>().Select(p => p.GetError(c.Controls[0])).FirstOrDefault(t => t != "") ?? "";
    }

    /// <summary>A licence string in the right form whose signature was not made with the product's key.</summary>
    private static string MadeUpLicenseString()
    {
        var xml = new MemoryStream();
        // The UID is generated for this device, so only the signature should fail the check.
        new XmlSerializer(typeof(DeveloperAppsLicense)).Serialize(xml, new DeveloperAppsLicense { Type = LicenseTypes.Perpetual, UID = LicenseHandler.GenerateUID(AppName) });
        // The Data and Signature parts are each Base64, and the whole XML envelope is
        // Base64-encoded once more.
        string envelope = "<License><Data>" + Convert.ToBase64String(xml.ToArray()) + "</Data><Signature>" + Convert.ToBase64String(new byte[512]) + "</Signature></License>";
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(envelope));
    }

    [Fact]
    public void without_a_licence_file_the_no_licence_screen_opens_and_copies_the_device_uid()
    {
        Ui.Run(async () =>
        {
            string copied = null, shown = null;
            Ui.WhenShown<FrmLicenseInfo>(form =>
            {
                var screen = Ui.Find<ucNoLicense>(form, "ucNoLicense1");
                // Stays null if the no-licence screen is hidden, so the assertion fails on the
                // state rather than on the label text.
                shown = screen.Visible ? Ui.Find<LabelControl>(screen, "lLicenseState").Text : null;
                Ui.Click(Ui.Find<SimpleButton>(screen, "comCopyUID"));
                copied = Clipboard.GetText();
                Ui.Click(Ui.Find<SimpleButton>(screen, "comCancel"));
            });

            // The Cancel click inside the shown handler is what lets this call return.
            var result = await CommonMethods.CheckLicense<DeveloperAppsLicense>(false, true);

            Assert.Equal("License not found", shown);
            Assert.Equal(LicenseHandler.GenerateUID(AppName), copied);
            Assert.Equal(LicenseStatus.LicenseNotValid, result.Status);
        });
    }

    [Fact]
    public void online_string_and_file_activation_show_the_refusal_and_save_nothing()
    {
        Ui.Run(async () =>
        {
            using var form = NewLicenseForm();
            // Loaded before Show. The licence file was removed by the constructor, so the
            // no-licence screen is the one in use.
            await form.SetLicense<DeveloperAppsLicense>(false);
            form.Show();
            var screen = Ui.Find<ucNoLicense>(form, "ucNoLicense1");

            // online: the stand-in refuses the request with 401
            Ui.Find<TextEdit>(screen, "tUsername").Text = "user";
            Ui.Find<TextEdit>(screen, "tPassword").Text = "password";
            Ui.Click(Ui.Find<SimpleButton>(screen, "comGo_Online"));
            // Ui.Messages keeps every message shown during the test, so the awaited counts are
            // running totals: 2 after the online try, 3 after the string, 4 after the file.
            await Ui.Until(() => Ui.Messages.Count == 2);
            Assert.Equal("The licensing server rejected the configured application key. Please contact ObriBex support.", Ui.Messages[0]);
            Assert.Contains("401", Ui.Messages[1]);

            // by licence string, then by file: a made-up string fails its signature check
            string madeUp = MadeUpLicenseString();
            Ui.Find<RadioButton>(screen, "rdLicenseString").Checked = true;
            Ui.Find<MemoEdit>(screen, "tLicenseString").Text = madeUp;
            Ui.Click(Ui.Find<SimpleButton>(screen, "comGo_LicenseString"));
            await Ui.Until(() => Ui.Messages.Count == 3);

            string file = Path.GetTempFileName();
            File.WriteAllText(file, madeUp);
            Ui.Find<RadioButton>(screen, "rdLicenseFile").Checked = true;
            Ui.Find<ucBrowse>(screen, "tFilePath").Text = file;
            Ui.Click(Ui.Find<SimpleButton>(screen, "comGo_LicenseFile"));
            await Ui.Until(() => Ui.Messages.Count == 4);
            File.Delete(file);

            // Messages 2 and 3 come from the string and file attempts, in that order.
            Assert.Equal(LicenseHandler.NotSignedLicenseMessage, Ui.Messages[2]);
            Assert.Equal(LicenseHandler.NotSignedLicenseMessage, Ui.Messages[3]);
            Assert.False(File.Exists(Program.GetLicenseFilePath()));
        });
    }

    [Fact]
    public void an_empty_user_name_or_licence_string_gets_the_screens_required_message()
    {
        Ui.Run(async () =>
        {
            using var form = NewLicenseForm();
            await form.SetLicense<DeveloperAppsLicense>(false);
            form.Show();
            var screen = Ui.Find<ucNoLicense>(form, "ucNoLicense1");

            Ui.Find<TextEdit>(screen, "tPassword").Text = "password";
            Ui.Click(Ui.Find<SimpleButton>(screen, "comGo_Online"));
            // A missing user name shows as an error icon on the editor, not as a message box.
            Assert.Equal("Required", ErrorOf(screen, Ui.Find<TextEdit>(screen, "tUsername")));

            Ui.Find<RadioButton>(screen, "rdLicenseString").Checked = true;
            Ui.Click(Ui.Find<SimpleButton>(screen, "comGo_LicenseString"));
            Assert.Equal("Required", ErrorOf(screen, Ui.Find<MemoEdit>(screen, "tLicenseString")));

            // Gives any message box time to appear before checking that validation alone produced
            // none.
            await Task.Delay(300);
            Assert.Empty(Ui.Messages);
        });
    }

    [Fact]
    public void licence_information_shows_the_licence_and_removing_it_deletes_the_licence_file()
    {
        Ui.Run(async () =>
        {
            var form = NewLicenseForm();
            var info = Ui.Find<ucLicenseInfo>(form, "ucLicenseInfo1");
            // DateTime.MaxValue as the expiry is what the screen shows as "Never expire".
            var license = new DeveloperAppsLicense { UID = "AB12-CD34", Type = LicenseTypes.Perpetual, ExpirationDate = DateTime.MaxValue, CreateDateTime = new DateTime(2026, 1, 2) };
            info._SetLicense(license);
            info.Visible = true;
            form.Show();
            var shown = Ui.Find<DevExpress.Utils.Layout.TablePanel>(info, "tablePanel1").Controls.Cast<Control>().Select(c => c.Text).ToList();
            // The first eight table cells alternate caption and value for four rows.
            Assert.Equal(new[] { "Application", AppName, "Device UID", "AB12-CD34", "License Type", "Perpetual", "Expiration Date", "Never expire" }, shown.Take(8));

            // The ProgramData folder exists once the program has saved something there; this test may run first.
            Directory.CreateDirectory(Path.GetDirectoryName(Program.GetLicenseFilePath()));
            File.WriteAllText(Program.GetLicenseFilePath(), "local licence");
            Ui.Click(Ui.Find<SimpleButton>(info, "comRemoveLocalLicense"));
            // Waits for the form's flag instead of the file, because removal happens only after
            // the confirmation message.
            await Ui.Until(() => form.LocalLicenseRemoved);

            Assert.Equal("Are you sure to remove all the local license infomation ?", Ui.Messages.Single());
            Assert.False(File.Exists(Program.GetLicenseFilePath()));
        });
    }
}
