/*
 * Runs the library's FrmManager form against two backends and checks which requests it sends and
 * what it shows. LicensingApiStandIn builds the API project if needed and starts it as a separate
 * HTTP process on a free loopback port, and the licensing web client talks to it.
 * RecordingMediator wraps the real mediator so that each untyped Send is logged by request type
 * name, together with any exception it threw. The first test expects the licensing calls to be
 * refused; the other two drive the example fruit manager, reading and restoring its shared
 * Fruit.Store. Modal dialogs are answered by a UI timer that Answer sets up before the click that
 * opens them.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LicensingAPI_Logic;
using LicensingAPI_WebClient;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using PeldeRex.Frames;
using PeldeRex.UserControls;
using WinGUIExample.Logic.Entities;
using Application = LicensingAPI_Logic.Entities.Application;

namespace WinGUI.Tests;

/// <summary>
/// The licensing API stand-in (stubs/LicensingApi, a .NET 10 program) on a free loopback port.
/// </summary>
sealed class LicensingApiStandIn : IDisposable
{
    /// <summary>
    /// The API process, which Dispose kills if it has not exited.
    /// </summary>
    readonly Process process;
    public string Url { get; }

    public LicensingApiStandIn()
    {
        // Walks up from the test binaries to the folder that holds BackEnd.sln; at the drive root
        // GetDirectoryName returns null, and Path.Combine then throws instead of looping for ever.
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "BackEnd.sln"))) root = Path.GetDirectoryName(root)!;
        var project = Path.Combine(root, "stubs", "LicensingApi");
        // The build runs only when the Debug output is missing, so later runs reuse the dll that
        // is already there.
        var dll = Path.Combine(project, "bin", "Debug", "net10.0", "LicensingApi.dll");
        if (!File.Exists(dll))
            Process.Start(new ProcessStartInfo("dotnet", $"build \"{project}\"") { UseShellExecute = false })!.WaitForExit();
        // As in SmtpSink, port 0 picks a free port, which is released before the process binds it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = $"http://127.0.0.1:{port}";
        process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --Port {port}") { UseShellExecute = false, RedirectStandardOutput = true })!;
        // Up to 150 tries at 100 ms, about fifteen seconds, to leave time for the process to
        // start.
        for (int i = 0; i < 150; i++)
        {
            try { using var probe = new TcpClient("127.0.0.1", port); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException("the licensing API stand-in did not start");
    }

    public void Dispose()
    {
        if (!process.HasExited) process.Kill();
    }
}

/// <summary>Passes every request on to the real mediator and keeps its name and how it ended.</summary>
sealed class RecordingMediator(IMediator inner) : IMediator
{
    /// <summary>
    /// One entry for each object-typed Send, in the order they end; the typed Send overloads,
    /// CreateStream and Publish pass straight through and are not recorded.
    /// </summary>
    public readonly List<(string Request, Exception? Error)> Sent = new();

    public async Task<object?> Send(object request, CancellationToken cancellationToken = default)
    {
        try
        {
            // The entry is added only after the await, whether it succeeds or throws, so a request
            // is listed only once it has ended; rethrowing leaves the caller's error handling as
            // it would be without the wrapper.
            var result = await inner.Send(request, cancellationToken);
            Sent.Add((request.GetType().Name, null));
            return result;
        }
        catch (Exception e)
        {
            Sent.Add((request.GetType().Name, e));
            throw;
        }
    }

    public Task<TResponse> Send<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken = default) => inner.Send(request, cancellationToken);
    public Task Send<TRequest>(TRequest request, CancellationToken cancellationToken = default) where TRequest : IRequest => inner.Send(request, cancellationToken);
    public IAsyncEnumerable<TResponse> CreateStream<TResponse>(IStreamRequest<TResponse> request, CancellationToken cancellationToken = default) => inner.CreateStream(request, cancellationToken);
    public IAsyncEnumerable<object?> CreateStream(object request, CancellationToken cancellationToken = default) => inner.CreateStream(request, cancellationToken);
    public Task Publish(object notification, CancellationToken cancellationToken = default) => inner.Publish(notification, cancellationToken);
    public Task Publish<TNotification>(TNotification notification, CancellationToken cancellationToken = default) where TNotification : INotification => inner.Publish(notification, cancellationToken);
}

public class ManagerTests
{
    /// <summary>
    /// Editor panel for the licensing Application entity; its Name becomes the manager's caption,
    /// as the first test checks.
    /// </summary>
    class ApplicationInf : ucGeneralInf
    {
        readonly TextEdit tName = new() { Name = "tName" };
        public ApplicationInf(bool isNew) : base(isNew) { Name = "ApplicationInf"; Controls.Add(tName); }
        public override Task SetDefaultValues() { selectedObj = new Application(); return Task.CompletedTask; }
        public override void UpdateBaseClassWithNewValues() => ((Application)selectedObj).Name = tName.Text;
    }

    [Fact]
    public void manager_asks_the_mediator_for_its_requests_and_shows_the_refusal()
    {
        using var api = new LicensingApiStandIn();
        Ui.Run(async () =>
        {
            var services = new ServiceCollection();
            services.AddLogging();
            // Points the web client at the API process with a fixed key; the API's refusals reach
            // the mediator as HttpRequestException.
            services.Add_LicensingAPI_WebClient_AdminRepositoryImplementation(api.Url, "desk-key");
            services.Add_Licensing_Logic();
            var mediator = new RecordingMediator(services.BuildServiceProvider().GetRequiredService<IMediator>());

            // The factory returns an ApplicationInf for every open, whether the entity is new or
            // not.
            var manager = new FrmManager(mediator, "Application", typeof(Application).Assembly, "LicensingAPI_Logic",
                typeof(Application).Assembly, "LicensingAPI_Logic", null,
                (m, entity, isNew) => Task.FromResult<ucGeneralInf>(new ApplicationInf(isNew)),
                new System.Resources.ResourceManager("PeldeRex.Properties.Resources", typeof(FrmManager).Assembly),
                m => Task.FromResult(new List<object>()));
            manager.Show();
            // The wait ends once the list query has been recorded and at least four requests have
            // ended.
            await Ui.Until(() => mediator.Sent.Any(s => s.Request == "GetAllQuery") && mediator.Sent.Count >= 4);

            // the list is asked for and refused by the licensing API: the manager shows no rows
            var refused = mediator.Sent.Single(s => s.Request == "GetAllQuery").Error;
            Assert.IsType<HttpRequestException>(refused);
            // Only the list query fails: every empty-entity query must have ended without an
            // error.
            Assert.All(mediator.Sent.Where(s => s.Request == "GetEmptyEntityQuery"), s => Assert.Null(s.Error));
            var grid = (GridView)Ui.Find<GridControl>(manager, "ddEntity").MainView;
            Assert.Equal(0, grid.RowCount);
            Assert.Equal("ApplicationInf", manager.Text);

            // a new application: the editor opens, the save is sent and refused, the list stays empty
            Answer(f => f is FrmNewObj, dialog =>
            {
                Ui.Find<TextEdit>(dialog, "tName").Text = "Harbour PMS";
                Ui.Find<SimpleButton>(dialog, "comOk").PerformClick();
            });
            // Clicking New opens the modal editor that the Answer timer fills; after the refused
            // save the manager asks for the list again, so a second GetAllQuery marks the end of
            // this step.
            Ui.Find<SimpleButton>(manager, "comNew").PerformClick();
            await Ui.Until(() => mediator.Sent.Count(s => s.Request == "GetAllQuery") == 2);

            // Single also proves that the save was sent exactly once.
            Assert.NotNull(mediator.Sent.Single(s => s.Request == "SaveCommand").Error);
            Assert.Equal(0, grid.RowCount);
        });
    }

    [Fact]
    public void fruit_manager_lists_adds_renames_and_deletes_fruits()
    {
        Ui.Run(async () =>
        {
            // OpenFruits builds the example's manager over Fruit.Store, which the wait below
            // expects to hold three fruits.
            var manager = WinGUIExample.Manager.OpenFruits();
            manager.Show();
            var grid = (GridView)Ui.Find<GridControl>(manager, "ddEntity").MainView;
            var name = Ui.Find<TextEdit>(manager, "tName");
            // Reads the names in grid row order, so the checks below see the grid's sorting:
            // Cherry lands between Apple and Pear, and Quince lands last.
            Func<IEnumerable<string>> listed = () => Enumerable.Range(0, grid.RowCount).Select(i => ((Fruit)grid.GetRow(i)).Name).ToList();
            // Finds a toolbar button by its text across every ToolStrip in the form; Single fails
            // if that text is missing or appears twice.
            Action<string> click = text => All(manager).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == text).PerformClick();
            await Ui.Until(() => grid.RowCount == 3);
            Assert.Equal(new[] { "Apple", "Pear", "Plum" }, listed());

            // a new fruit: typed in the editor dialog, saved, listed and focused
            Answer(f => f is FrmNewObj, dialog =>
            {
                Ui.Find<TextEdit>(dialog, "tName").Text = "Cherry";
                Ui.Find<SimpleButton>(dialog, "comOk").PerformClick();
            });
            Ui.Find<SimpleButton>(manager, "comNew").PerformClick();
            // The side panel's name box shows Cherry once the new row is saved and focused.
            await Ui.Until(() => name.Text == "Cherry");
            Assert.Equal(new[] { "Apple", "Cherry", "Pear", "Plum" }, listed());

            // renamed in the side panel and saved
            name.Text = "Quince";
            click("Save");
            await Ui.Until(() => listed().Last() == "Quince");
            Assert.Equal(new[] { "Apple", "Pear", "Plum", "Quince" }, listed());

            // deleted once the question is answered Yes
            Answer(f => f.GetType().Name == "MessageBoxForm" && f.Visible, box => box.DialogResult = DialogResult.Yes);
            // The question box is matched by type name and visibility; setting its DialogResult
            // closes the modal form as if Yes were pressed.
            click("Delete");
            await Ui.Until(() => grid.RowCount == 3);
            Assert.Equal(new[] { "Apple", "Pear", "Plum" }, listed());
            // Deleting also removes the fruit from the example's shared store, not only from the
            // grid.
            Assert.Equal(new[] { "Apple", "Pear", "Plum" }, Fruit.Store.Select(f => f.Name));
        });
    }

    [Fact]
    public void fruit_manager_saves_the_related_entities_of_the_first_fruit_and_only_edits_by_shortcut()
    {
        // Fruit.Store is shared by every test in the process, so its contents are copied here and
        // restored in finally, even when an assertion fails.
        var kept = Fruit.Store.Select(f => (f.FruitId, f.Name)).ToList();
        try
        {
            Ui.Run(async () =>
            {
                // the first fruit, made in a manager opened on an empty list
                Fruit.Store.Clear();
                var mediator = FruitMediator();
                var related = new List<int>();
                // RelatedFruitInf records each id that related entities are saved for.
                var manager = new FruitManager(mediator, isNew => new RelatedFruitInf(isNew, related));
                manager.Show();
                var grid = (GridView)Ui.Find<GridControl>(manager, "ddEntity").MainView;
                await Ui.Until(() => mediator.Sent.Any(s => s.Request == "GetAllQuery"));
                Assert.Equal(0, grid.RowCount);
                // the example's store numbers a new fruit after its highest one, so it keeps one
                Fruit.Store.Add(new Fruit { FruitId = 1, Name = "Apple" });
                Answer(f => f is FrmNewObj, dialog =>
                {
                    Ui.Find<TextEdit>(dialog, "tName").Text = "Cherry";
                    Ui.Find<SimpleButton>(dialog, "comOk").PerformClick();
                });
                Ui.Find<SimpleButton>(manager, "comNew").PerformClick();
                await Ui.Until(() => related.Count > 0, 5);
                // The new fruit gets id 2, one past Apple's 1, and the related save runs exactly
                // once, for that id.
                Assert.Equal(new[] { 2 }, related);
                manager.Close();

                // nothing edited: F8 and Ctrl+S send no save; once the name is edited, Ctrl+S saves it
                mediator = FruitMediator();
                manager = new FruitManager(mediator, isNew => new WinGUIExample.FruitInf(isNew));
                manager.Show();
                var name = Ui.Find<TextEdit>(manager, "tName");
                // The first fruit appears in the side panel once the list has loaded.
                await Ui.Until(() => name.Text == "Apple");
                // F8 and Ctrl+S arrive while nothing has changed; only the Ctrl+S after the edit
                // may send a save, which the Single check proves.
                manager.Press(Keys.F8);
                manager.Press(Keys.Control | Keys.S);
                name.Text = "Apricot";
                manager.Press(Keys.Control | Keys.S);
                await Ui.Until(() => Fruit.Store[0].Name == "Apricot");
                Assert.Single(mediator.Sent, s => s.Request == "SaveCommand");
            });
        }
        finally
        {
            // Refills the store with new Fruit objects built from the saved id and name pairs.
            Fruit.Store.Clear();
            Fruit.Store.AddRange(kept.Select(f => new Fruit { FruitId = f.FruitId, Name = f.Name }));
        }
    }

    /// <summary>
    /// Registers the fruit handlers from the example's assembly.
    /// </summary>
    static RecordingMediator FruitMediator() => new(new ServiceCollection()
        .AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(Fruit).Assembly))
        .BuildServiceProvider().GetRequiredService<IMediator>());

    /// <summary>The example's fruit manager, its keys pressed as the form previews them.</summary>
    class FruitManager(IMediator mediator, Func<bool, ucGeneralInf> inf) : FrmManager(mediator, "Fruit",
        typeof(Fruit).Assembly, "WinGUIExample.Logic", typeof(Fruit).Assembly, "WinGUIExample.Logic", null,
        (m, entity, isNew) => Task.FromResult(inf(isNew)),
        new System.Resources.ResourceManager("WinGUIExample.Resources", typeof(WinGUIExample.Manager).Assembly),
        m => Task.FromResult(new List<object>()))
    {
        /// <summary>
        /// OnKeyDown is protected, so this subclass exposes it, and keys go through the form's own
        /// key handling without a real keyboard.
        /// </summary>
        public void Press(Keys keys) => OnKeyDown(new KeyEventArgs(keys));
    }

    /// <summary>The fruit's panel, keeping the ids its related entities are saved for.</summary>
    class RelatedFruitInf(bool isNew, List<int> related) : WinGUIExample.FruitInf(isNew)
    {
        /// <summary>
        /// Records the id and saves nothing.
        /// </summary>
        public override Task SaveRelationalEntitiesAfterMainSave(int savedId, IEnumerable<object>? source = null)
        {
            related.Add(savedId);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Every control under root, depth first, with each parent before its children; root itself is
    /// not included.
    /// </summary>
    static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));

    /// <summary>Acts on the first open form that matches, once it opens (a modal dialog blocks the test).</summary>
    static void Answer(Func<Form, bool> match, Action<Form> act)
    {
        // A WinForms timer ticks on the UI thread, so it keeps running while the modal dialog
        // pumps messages; it polls every 100 ms until a form matches and stops before acting, so
        // act runs only once.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(match);
            if (form == null) return;
            timer.Stop();
            act(form);
        };
        timer.Start();
    }
}
