using System.Reflection;
using System.Threading;
using DevExpress.XtraEditors;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DbDialogs.Tests;

/// <summary>
/// Runs a test on its own STA thread, as a WinForms program runs its UI thread, and acts on the
/// controls as a user does: picks from lists, types into boxes, clicks buttons, answers message boxes.
/// </summary>
static class Ui
{
    /// <summary>Texts of the message boxes shown so far; each is answered (Yes / OK) as it opens.</summary>
    public static readonly List<string> Messages = new List<string>();

    public static void Run(Func<Task> body)
    {
        Exception? error = null;
        var thread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Messages.Clear();
            using var answerer = new System.Windows.Forms.Timer { Interval = 50 };
            answerer.Tick += (s, e) => AnswerMessageBoxes();
            answerer.Start();
            Task task;
            try { task = body(); } catch (Exception ex) { task = Task.FromException(ex); }
            var deadline = DateTime.Now.AddSeconds(90);
            while (!task.IsCompleted && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            if (!task.IsCompleted) error = new TimeoutException("UI test did not finish");
            else if (task.IsFaulted) error = task.Exception!.GetBaseException();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        if (error != null) throw new Exception(error.Message, error);
    }

    public static void Run(Action body) => Run(() => { body(); return Task.CompletedTask; });

    static void AnswerMessageBoxes()
    {
        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox") && f.Visible).ToList())
        {
            var text = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)).FirstOrDefault(t => !string.IsNullOrEmpty(t) && t != box.Text);
            Messages.Add(text ?? box.Text);
            var buttons = box.Controls.OfType<Button>().ToList();
            var answer = buttons.FirstOrDefault(b => b.DialogResult == DialogResult.Yes) ?? buttons.FirstOrDefault(b => b.DialogResult == DialogResult.OK) ?? buttons.FirstOrDefault();
            if (answer != null) answer.PerformClick(); else box.Close();
        }
    }

    /// <summary>Pumps messages until the condition holds (or throws after the timeout).</summary>
    public static async Task Until(Func<bool> condition, int seconds = 30)
    {
        var deadline = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > deadline) throw new TimeoutException("condition not reached");
            await Task.Delay(10);
        }
    }

    /// <summary>The named control of a form or user control (its designer field).</summary>
    public static T Get<T>(object owner, string name)
        => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!.GetValue(owner);

    /// <summary>The box the user types into: the editor's inner text box or combo box.</summary>
    static Control Box(Control editor) => editor.Controls.Cast<Control>().First(c => c is TextBoxBase || c is ComboBox);

    public static void Type(Control editor, string text) => Box(editor).Text = text;

    /// <summary>Chooses the list entry that reads so.</summary>
    public static void Pick(Control lookUp, string entry)
    {
        var combo = (ComboBox)Box(lookUp);
        int index = combo.Items.IndexOf(entry);
        Assert.True(index >= 0, entry + " is not in the list");
        combo.SelectedIndex = index;
    }

    /// <summary>Clicks one of the buttons at the right of a button editor.</summary>
    public static void ClickButton(ButtonEdit edit, int index)
    {
        var wanted = edit.Properties.Buttons[index];
        var button = edit.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Single(b => b.Tag == wanted);
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(button, new object[] { EventArgs.Empty });
    }

    public static void Click(object owner, string button) => Get<Button>(owner, button).PerformClick();
}
