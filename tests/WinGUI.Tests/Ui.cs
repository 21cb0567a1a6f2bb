using System.Threading;

// WinForms under Mono: one UI test at a time (open forms are shared by all UI threads).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinGUI.Tests;

/// <summary>
/// Runs a test body on its own STA thread, the way a WinForms program runs its UI thread, and
/// pumps the message loop while the test waits for the controls' async work.
/// </summary>
static class Ui
{
    // One UI thread for the whole run, as a WinForms program has: Mono's
    // WindowsFormsSynchronizationContext posts to a control made on the first UI thread.
    static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new();

    static Ui()
    {
        var thread = new Thread(() => { foreach (var item in work.GetConsumingEnumerable()) item(); }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static void Run(Func<Task> body)
    {
        Exception? error = null;
        using var done = new ManualResetEventSlim();
        work.Add(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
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
            catch (Exception e) { error = e; }
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            done.Set();
        });
        done.Wait();
        if (error != null) throw new Exception(error.Message, error);
    }

    public static void Run(Action body) => Run(() => { body(); return Task.CompletedTask; });

    /// <summary>Pumps messages until the condition holds (or throws after the timeout).</summary>
    public static async Task Until(Func<bool> condition, int seconds = 20)
    {
        var deadline = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > deadline) throw new TimeoutException("condition not reached");
            await Task.Delay(10);
        }
    }

    /// <summary>The child control of that name, searched through the whole tree.</summary>
    public static T Find<T>(Control root, string name) where T : Control
        => (T)root.Controls.Find(name, true).Single();

    /// <summary>Shows the control on a form, as a program would host it.</summary>
    public static Form Host(Control control, int width = 800, int height = 600)
    {
        var form = new Form { Width = width, Height = height, StartPosition = FormStartPosition.Manual };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return form;
    }
}
