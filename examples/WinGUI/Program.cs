/*
 * Launcher for windows that show the PeldeRex controls. The first argument picks a form, and a
 * guard on the argument count picks the variant; anything else prints usage and returns 2.
 * ExampleMediator registers this assembly's handlers, the fruit requests, for ControlsForm and the
 * fruit manager. FollowUpForm merges a recipient into an e-mail's subject and body and sends it
 * over SMTP with the merge fields.
 */
using System.ComponentModel;
using System.Net.Mail;
using System.Resources;
using CaldeNor;
using DevExpress.XtraEditors;
using EltaVik;
using EltaVik.Tokens;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using PeldeRex;
using PeldeRex.Frames;
using PeldeRex.Helpers;
using PeldeRex.UserControls;
using PeldeRex.UserControls.General;
using WinGUIExample.Logic.Entities;

namespace WinGUIExample;

/// <summary>
/// Opens the screens of the PeldeRex library as a program built on it would:
///   controls                         lookups, validator, progress log, touch controls
///   followup HOST PORT FROM TO       a follow-up e-mail in ucFollowUpPresenter; Send mails it through HOST:PORT
///   manager  [LICENSING-API-URL KEY] the entity manager for the fruits, or for the licensing applications (014/010)
/// </summary>
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        // Must run before the first form is created for the visual styles to apply.
        Application.EnableVisualStyles();
        switch (args.FirstOrDefault())
        {
            case "controls":
                Application.Run(new ControlsForm());
                return 0;
            case "followup" when args.Length == 5:
                // A non-numeric port makes int.Parse throw before any window opens.
                Application.Run(new FollowUpForm(args[1], int.Parse(args[2]), args[3], args[4]));
                return 0;
            // "manager" alone opens the fruits, "manager" with two more arguments opens the
            // licensing applications, and any other count falls to the usage text.
            case "manager" when args.Length == 1:
                Application.Run(Manager.OpenFruits());
                return 0;
            case "manager" when args.Length == 3:
                Application.Run(Manager.Open(Manager.LicensingMediator(args[1], args[2])));
                return 0;
            default:
                Console.Error.WriteLine("usage: WinGUI.exe controls | followup <smtp host> <smtp port> <from address> <to address> | manager [<licensing api url> <admin api key>]");
                return 2;
        }
    }

    /// <summary>
    /// Each call scans this assembly for handlers and builds its own provider. All of them still
    /// share the static Fruit.Store.
    /// </summary>
    internal static IMediator ExampleMediator() => new ServiceCollection()
        .AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(Program).Assembly))
        .BuildServiceProvider().GetRequiredService<IMediator>();

    /// <summary>
    /// A fixed-size group box with 6 pixels of padding on every side.
    /// </summary>
    internal static GroupBox Group(string caption, int width, int height)
        => new() { Text = caption, Width = width, Height = height, Padding = new Padding(6, 6, 6, 6) };
}

/// <summary>Lookups, the validator, the progress log and the touch controls on one form.</summary>
class ControlsForm : XtraForm
{
    /// <summary>
    /// Each ControlsForm gets its own mediator over the in-memory fruit handlers.
    /// </summary>
    readonly IMediator mediator = Program.ExampleMediator();

    public ControlsForm()
    {
        Text = "PeldeRex controls";
        Size = new Size(1100, 900);
        var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        Controls.Add(flow);
        flow.Controls.AddRange(new Control[] { Lookups(), Validator(), ProgressLog(), Touch() });
    }

    /// <summary>
    /// Builds the lookups group. One handler on all three editors rebuilds the "Chosen" line from
    /// their current values. The fruit lookup is filled only once the form loads.
    /// </summary>
    Control Lookups()
    {
        var box = Program.Group("Lookups", 340, 230);
        var chosen = new LabelControl { Dock = DockStyle.Bottom, Text = "Chosen: -" };
        // Uses the same assembly and "WinGUIExample.Logic" pair as the fruit manager, and makes a
        // FruitInf when the lookup asks for an editor.
        var fruit = new ucLookup(typeof(Program).Assembly, "WinGUIExample.Logic", typeof(Fruit).Assembly, "WinGUIExample.Logic",
            (m, entity, isNew) => Task.FromResult<ucGeneralInf>(new FruitInf(isNew)), null, null) { Dock = DockStyle.Top };
        var carrier = new ucEnumLookup { Dock = DockStyle.Top };
        var carrierImage = new ucEnumImageLookup { Dock = DockStyle.Top };
        carrier._Populate(typeof(FollowUpCarrierMode));
        // Same enum as the plain lookup, with images taken from the example's resources.
        carrierImage._Populate(typeof(FollowUpCarrierMode), imageResources: new ResourceManager("WinGUIExample.Resources", typeof(Program).Assembly));
        EventHandler show = (s, e) => chosen.Text = $"Chosen: fruit {fruit._SelectedId} ({fruit.Text}), carrier {carrier.Text}, with image {carrierImage.Text}";
        fruit.EditValueChanged += show;
        carrier.EditValueChanged += show;
        carrierImage.EditValueChanged += show;
        // With top docking the last-added control sits highest, so the array is in reverse screen
        // order: "Fruit" caption, fruit, "Carrier" caption, and so on down to chosen at the
        // bottom.
        box.Controls.AddRange(new Control[] { chosen, carrierImage, Caption("Carrier (with image)"), carrier, Caption("Carrier"), fruit, Caption("Fruit (\"New\" adds one)") });
        // The mediator is set before populating. _DataSource is a new list of Store's fruits, so
        // the list itself does not follow later changes to Store. withNull and withInsert ask for
        // the empty row and the "New" row.
        Load += async (s, e) =>
        {
            await fruit.SetMediator(mediator);
            fruit._DataSource = Fruit.Store.Cast<object>().ToList();
            await fruit._Populate("Fruit", fruit._DataSource, typeof(Fruit), withNull: true, withInsert: true);
        };
        return box;
    }

    Control Validator()
    {
        var box = Program.Group("Validator", 340, 330);
        var validator = new ValidatorComponent();
        var name = new TextEdit(); var age = new TextEdit(); var quantity = new TextEdit(); var mail = new TextEdit();
        var card = new TextEdit(); var cvv = new TextEdit(); var expiry = new TextEdit();
        var result = new LabelControl { Dock = DockStyle.Bottom };
        var check = new SimpleButton { Text = "Check", Dock = DockStyle.Bottom };
        // Errors are cleared first on each click, then every check runs. The card check gets the
        // CVV and expiry as text, not as edits. _IsValid gives the label's answer.
        check.Click += (s, e) =>
        {
            validator._ClearErrors();
            validator._Required(name);
            validator._IsBetween(age, 0, 120);
            validator._IsInteger(quantity);
            validator._IsEmailAddress(mail);
            validator._IsCreditCard(card, cvv.Text, expiry.Text);
            result.Text = validator._IsValid() ? "The form is valid." : "Some fields are wrong (see their error icons).";
        };
        box.Controls.Add(result);
        box.Controls.Add(check);
        // Pairs are in reverse screen order, and each caption is added after its edit, so it
        // appears above it. "Name (required)" comes last and ends up at the top.
        foreach (var (caption, edit) in new[] { ("Expiry (MM/YY)", expiry), ("CVV", cvv), ("Card number", card), ("E-mail", mail), ("Quantity", quantity), ("Age (0-120)", age), ("Name (required)", name) })
        {
            edit.Dock = DockStyle.Top;
            box.Controls.Add(edit);
            box.Controls.Add(Caption(caption));
        }
        return box;
    }

    Control ProgressLog()
    {
        var box = Program.Group("Progress log", 360, 330);
        var log = new ucProgressLog { Dock = DockStyle.Fill, _Title = "Import of 5 files", _ShowProgress = true, _ShowCloseBtn = false };
        var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        // The reporter wraps the worker; its CancelPending is tested before each file.
        var reporter = new BackgroundWorkerProgressReporter(worker);
        worker.DoWork += (s, e) =>
        {
            // Five steps of 400 ms report 20, 40, 60, 80 and 100 percent. Step 4 is logged as a
            // warning, the others as successes.
            for (int i = 1; i <= 5 && !reporter.CancelPending; i++)
            {
                Thread.Sleep(400);
                if (i == 4) reporter.ReportProgress(i * 20, 1, $"file{i}.csv has 2 empty rows", LineState.Warning);
                else reporter.ReportProgress(i * 20, 1, $"file{i}.csv imported", LineState.Succeed);
            }
        };
        // The worker is created on the UI thread, so ProgressChanged runs there and may touch the
        // log. A line is added only when the report's user state is a ProgressReportData.
        worker.ProgressChanged += (s, e) =>
        {
            log._UpdateProgressBar(1, e.ProgressPercentage);
            if (e.UserState is ProgressReportData line) log._AddNewLog(line);
        };
        // Cancelling is seen only at the next loop test, so the step already sleeping finishes
        // first.
        log._StopClicked += (s, e) => worker.CancelAsync();
        var run = new SimpleButton { Text = "Run import", Dock = DockStyle.Bottom };
        // IsBusy stops a second run from starting while one is active, and every run starts from a
        // reset log.
        run.Click += (s, e) => { if (!worker.IsBusy) { log._Reset(); worker.RunWorkerAsync(); } };
        box.Controls.Add(log);
        box.Controls.Add(run);
        return box;
    }

    Control Touch()
    {
        var box = Program.Group("Touch controls", 340, 560);
        var number = new ucSearchNumber2 { Dock = DockStyle.Top, Height = 330 };
        var accepted = new LabelControl { Dock = DockStyle.Top, Text = "Number: -" };
        number._NumberAccepted += (s, e) => accepted.Text = "Number: " + e.NumberStr;
        // Qualified because PeldeRex.UserControls and PeldeRex.UserControls.General, both
        // imported, each have a ucCustomButton.
        var note = new PeldeRex.UserControls.General.ucCustomButton { _Text = "Add a note…", Dock = DockStyle.Top, Height = 40 };
        // The note dialog is modal, owned by this form and disposed after closing. Its text is
        // shown only when it closes with OK.
        note._Clicked += (s, e) =>
        {
            using var frm = new XtraForm { Text = "Note", Size = new Size(640, 520), StartPosition = FormStartPosition.CenterParent };
            var add = new ucAddNote { Dock = DockStyle.Fill };
            frm.Controls.Add(add);
            if (frm.ShowDialog(this) == DialogResult.OK) accepted.Text = "Note: " + add._NoteText;
        };
        var ask = new PeldeRex.UserControls.ucCustomButton { _ArticleTxt = "Touch message box…", Dock = DockStyle.Top, Height = 40 };
        ask._Clicked += (s, e) =>
        {
            using var frm = new FrmTouchMessageBox("Question", "Print the receipt?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Shows the DialogResult's name, for example "Answer: Yes".
            accepted.Text = "Answer: " + frm.ShowDialog(this);
        };
        // In reverse screen order again: number ends up on top, then accepted, note and ask.
        box.Controls.AddRange(new Control[] { ask, note, accepted, number });
        return box;
    }

    static LabelControl Caption(string text) => new() { Text = text, Dock = DockStyle.Top };
}

/// <summary>A follow-up e-mail in ucFollowUpPresenter; Print previews its print copy, Send mails it.</summary>
class FollowUpForm : XtraForm
{
    /// <summary>
    /// Supplies the &lt;&lt;Recipient_Name&gt;&gt; value for the subject and body.
    /// </summary>
    public class Recipient
    {
        [MergeField("Name", "Recipient")]
        public string Name { get; set; } = "";
    }

    public FollowUpForm(string smtpHost, int smtpPort, string from, string to)
    {
        Text = "Follow-up";
        Size = new Size(1150, 700);
        // Overwrites the same temp file each time the form is built, so the attachment always
        // exists when Send runs.
        string attachment = Path.Combine(Path.GetTempPath(), "price-list.txt");
        File.WriteAllText(attachment, "apples 3\npears 4\nplums 5\n");
        const string subject = "Offer for <<Recipient_Name>>";
        const string body = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 Dear <<Recipient_Name>>,\par our new prices are attached.\par Kind regards,\par the shop\par}";
        // One Recipient is the only merge source; the resource manager comes from the assembly
        // that defines MergeFieldAttribute.
        var fields = new MergeFieldTokenCollection(new List<object?> { new Recipient { Name = "Anna Berg" } },
            new ResourceManager("EltaVik.Properties.Resources", typeof(MergeFieldAttribute).Assembly), false);

        var reports = new ucReportListPresenter { Dock = DockStyle.Right, Width = 200 };
        var presenter = new ucFollowUpPresenter { Dock = DockStyle.Fill, _CompanyName = "The Shop", _ReportPresenter = reports };
        // Supplies both the send date and its formatted string, so the presenter shows one
        // consistent time.
        var header = new EmailHeaderStruct { SendDate = DateTime.Now };
        presenter._CarrierMode = FollowUpCarrierMode.Email;
        // Merging here only affects what the presenter shows. Send passes the unmerged subject and
        // body together with fields.
        presenter._Subject = RichEditCommands.ApplyMergeFieldsIntoPlaneText(subject, fields);
        presenter._SendDate = header.SendDate;
        presenter._SendDateStr = header.SendDateStr;
        presenter._From = new List<FollowUpRecipientForGui> { new() { Name = "The Shop", Address = from } };
        presenter._To = new List<FollowUpRecipientForGui> { new() { Name = "Anna Berg", Address = to } };
        presenter._Attachments = new List<AttachmentFileToken> { new() { FileFullPath = attachment } };
        presenter._RichTextEmailMessage = RichEditCommands.ApplyMergeFieldsIntoRichTextStr(body, fields);

        var status = new LabelControl { Dock = DockStyle.Bottom, Text = $"Send goes to {to} through {smtpHost}:{smtpPort}." };
        var send = new SimpleButton { Text = "Send", Dock = DockStyle.Bottom };
        // Each click makes a new SmtpClient for the given host and port and sends the attachments
        // the presenter currently lists. The result or the error message goes to the status line.
        send.Click += (s, e) =>
        {
            bool sent = EmailHelper.SendMailAddress(new SmtpClient(smtpHost, smtpPort), new MailAddress(from), new List<MailAddress> { new(to) },
                subject, body, out Exception? error, fields, attachments: presenter._Attachments);
            status.Text = sent ? $"Sent to {to}." : "Not sent: " + error?.Message;
        };
        // presenter is added first, so it is docked last and fills the space that the right-docked
        // reports and the bottom-docked button and status leave.
        Controls.Add(presenter);
        Controls.Add(reports);
        Controls.Add(send);
        Controls.Add(status);
        // SetSize runs when the form is first shown and again on every resize.
        Shown += (s, e) => presenter.SetSize();
        Resize += (s, e) => presenter.SetSize();
    }
}
