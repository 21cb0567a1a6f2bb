using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;

namespace LicenseCheck.Tests;

/// <summary>
/// Runs a test body on the STA thread, as a WinForms program runs its UI thread, and answers
/// the message boxes the screens open (Yes to a question, OK otherwise), keeping their texts.
/// </summary>
static class Ui
{
    public static readonly List<string> Messages = new List<string>();

    private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    private static readonly Thread thread;

    /// <summary>
    /// One UI thread for all tests: Mono's WindowsFormsSynchronizationContext posts to a control
    /// made on the first thread that used it, so awaits on any later thread would never resume.
    /// </summary>
    static Ui()
    {
        thread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            foreach (var action in work.GetConsumingEnumerable()) action();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static void Run(Func<Task> body)
    {
        Exception? error = null;
        using var done = new ManualResetEventSlim();
        work.Add(() =>
        {
            Messages.Clear();
            using var answerer = new System.Windows.Forms.Timer { Interval = 50 };
            answerer.Tick += (s, e) => AnswerMessageBoxes();
            answerer.Start();
            try
            {
                var task = body();
                var deadline = DateTime.Now.AddSeconds(60);
                while (!task.IsCompleted && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
                if (!task.IsCompleted) error = new TimeoutException("UI test did not finish");
                else if (task.IsFaulted) error = task.Exception!.GetBaseException();
            }
            catch (Exception ex)
            {
                error = ex;
            }
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            // takes up the quit message Application.Exit (called by the licence check) leaves
            for (int i = 0; i < 10; i++) Application.DoEvents();
            done.Set();
        });
        // the UI thread is gone if it could not start (no display): fail instead of waiting forever
        while (!done.Wait(100))
            if (!thread.IsAlive) throw new InvalidOperationException("the UI thread has ended (no display?)");
        if (error != null) throw new Exception(error.Message, error);
    }

    public static void Run(Action body) => Run(() => { body(); return Task.CompletedTask; });

    /// <summary>Mono's message box is a form holding its text in msgbox_text.</summary>
    static void AnswerMessageBoxes()
    {
        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
        {
            var type = box.GetType();
            Messages.Add((string)type.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(box));
            var buttons = (MessageBoxButtons)type.GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(box);
            box.DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
        }
    }

    public static async Task Until(Func<bool> condition, int seconds = 20)
    {
        var deadline = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > deadline) throw new TimeoutException("condition not reached");
            await Task.Delay(10);
        }
    }

    /// <summary>A mouse click on the control: its Click, also for buttons that take no focus (PerformClick skips those).</summary>
    public static void Click(Control c)
        => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(c, new object[] { EventArgs.Empty });

    public static T Find<T>(Control root, string name) where T : Control
        => (T)root.Controls.Find(name, true).Single();

    /// <summary>Runs <paramref name="action"/> once a form of type T is shown (from inside its modal loop).</summary>
    public static void WhenShown<T>(Action<T> action) where T : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null) return;
            timer.Dispose();
            action(form);
        };
        timer.Start();
    }
}
