using System.Diagnostics;
using System.Reflection;
using R_Func_Executer;

namespace RFuncExecuter.Tests;

/// <summary>
/// Drives Form1 as a user would: types the Rscript path, opens a tab, clicks a function, confirms
/// the input file dialog and reads the message the program shows.
/// </summary>
public class FunctionRunTests
{
    [Fact]
    public void clicked_function_runs_its_script_through_Rscript_and_the_path_is_kept()
    {
        // An Rscript front end that sources the script it is given and prints the names the
        // script defined, so what comes back shows that R ran the function's own script.
        string dir = Path.Combine(Path.GetTempPath(), "rfunc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string rscript = Path.Combine(dir, "Rscript");
        File.WriteAllText(rscript, "#!/bin/sh\nexec /usr/bin/Rscript -e 'source(commandArgs(TRUE)[1]); cat(ls(), sep=\"\\n\")' \"$@\"\n");
        Process.Start("chmod", "+x " + rscript).WaitForExit();
        string input = Path.Combine(dir, "input.csv");
        File.WriteAllText(input, "a,b\n1,2\n");

        var dialogs = new List<string>();
        using (var form = new Form1())
        {
            form.Show();
            Find<Control>(form, "tRScript").Text = rscript;

            var shown = ClickFunction(form, "mi_clus", input);
            Assert.Equal(new[] { "mi_clus: mi_clus\n" }, shown);
            Assert.Equal(new[] { "ceclus: ceclus\n" }, ClickFunction(form, "ceclus", input));
        }

        // The next start shows the path saved by the last one.
        using (var form = new Form1())
        {
            form.Show();
            Assert.Equal(rscript, Find<Control>(form, "tRScript").Text);
        }
        Directory.Delete(dir, true);
    }

    [Fact]
    public void A_missing_Rscript_path_gives_the_program_message_and_no_input_dialog()
    {
        using var form = new Form1();
        form.Show();
        foreach (var path in new[] { "", "/nonexistent/Rscript" })
        {
            Find<Control>(form, "tRScript").Text = path;
            var shown = ClickFunction(form, "bclus", null);
            Assert.Equal(new[] { ": R-Script file not exists. Choose the right file and try again" }, shown);
        }
    }

    [Fact]
    public void Clustering_keeps_two_groups_far_apart_in_separate_clusters()
    {
        // An Rscript front end that sources the function's script and then runs it on ten rows in
        // two groups far apart (rows 1-5 near 0, rows 6-10 near 100), printing what it gave back.
        string dir = Path.Combine(Path.GetTempPath(), "rfunc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string rscript = Path.Combine(dir, "Rscript");
        string run = Path.Combine(dir, "run.R");
        File.WriteAllText(run, "set.seed(1)\nd <- cbind(c(1:5, 101:105), c(2, 1, 4, 3, 5, 102, 101, 104, 103, 105))\n"
            + "if (exists('bclus')) { m <- bclus(d, 2); cat(max(m[1:5, 6:10]), m[1, 2] > 0) }\n"
            + "if (exists('fclus')) { r <- fclus(d, 2); a <- r$cluster_assignments; cat(all(a[1:5] == a[1]), all(a[6:10] != a[1]), r$belief_matrix[1, a[1]] > 0.9) }\n");
        File.WriteAllText(rscript, "#!/bin/sh\nexec /usr/bin/Rscript -e 'source(commandArgs(TRUE)[1]); source(\"" + run + "\")' \"$@\"\n");
        Process.Start("chmod", "+x " + rscript).WaitForExit();
        string input = Path.Combine(dir, "input.csv");
        File.WriteAllText(input, "a,b\n1,2\n");

        using (var form = new Form1())
        {
            form.Show();
            Find<Control>(form, "tRScript").Text = rscript;
            // No pair across the groups ever shares a cluster; rows 1 and 2 sometimes do.
            Assert.Equal(new[] { "bclus: 0 TRUE" }, ClickFunction(form, "bclus", input));
            // Each group is one cluster, and row 1 belongs to its own cluster almost wholly.
            Assert.Equal(new[] { "fclus: TRUE TRUE TRUE" }, ClickFunction(form, "fclus", input));
        }
        Directory.Delete(dir, true);
    }

    [Fact]
    public void A_run_that_fails_shows_the_cause()
    {
        // The script is written to a temporary file in the Streams folder of the settings folder;
        // here a file of that name stands in the way, so the folder cannot be made.
        string dir = Path.Combine(Path.GetTempPath(), "rfunc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Streams"), "");
        string input = Path.Combine(dir, "input.csv");
        File.WriteAllText(input, "a,b\n1,2\n");
        string cause = null;
        try { Directory.CreateDirectory(Path.Combine(dir, "Streams")); }
        catch (IOException ex) { cause = ex.Message; }
        Assert.NotNull(cause);

        string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        try
        {
            using var form = new Form1();
            form.Show();
            Find<Control>(form, "tRScript").Text = "/usr/bin/Rscript";
            foreach (var function in new[] { "fit_cvae", "bclus", "mi_clus" })
                Assert.Equal(new[] { ": " + cause }, ClickFunction(form, function, input));
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }
        Directory.Delete(dir, true);
    }

    static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

    /// <summary>
    /// Opens the tab holding the function's button and clicks it. While the program waits in a
    /// dialog, a timer confirms the input file (or, when input is null, notes and cancels the
    /// dialog) and closes each message box, keeping "caption: text".
    /// </summary>
    static List<string> ClickFunction(Form form, string function, string input)
    {
        var button = Find<Button>(form, function);
        var page = button.Parent;
        while (!(page is TabPage))
            page = page.Parent;
        ((TabControl)page.Parent).SelectedTab = (TabPage)page;

        var shown = new List<string>();
        using var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (open is FrmChooseInputFile chooser && input == null)
                {
                    shown.Add("input dialog");
                    chooser.Close();
                }
                else if (open is FrmChooseInputFile)
                {
                    Find<Control>(open, "tInputFile").Text = input;
                    Find<Button>(open, "bOK").PerformClick();
                }
                else if (open.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    var text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                    shown.Add(open.Text + ": " + text);
                    open.Close();
                }
            }
        };
        timer.Start();
        button.PerformClick();
        timer.Stop();
        return shown;
    }
}
