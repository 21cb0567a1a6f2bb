using System.ComponentModel;
using CaldeNor;

namespace Common.Tests;

public class ProgressReporterTests
{
    /// <summary>
    /// Report stores each value at once on the calling thread. Progress&lt;T&gt; would post through
    /// the synchronization context, so Items could still be empty when the asserts run.
    /// </summary>
    class ListProgress : IProgress<ProgressReportData>
    {
        public readonly List<ProgressReportData> Items = [];
        public void Report(ProgressReportData value) => Items.Add(value);
    }

    /// <summary>
    /// The same job for either reporter: lines, a percent-only step, a status line that keeps the
    /// percent, and an error past 100 percent.
    /// </summary>
    static void Job(IProgressReporter reporter)
    {
        reporter.ReportProgress(10, 1, "Reading file");
        // Percent only, with no text: it adds no line to ReportedList, so three lines come out of
        // four calls.
        reporter.ReportProgress(40, 2);
        // ignoreProgressChange keeps the percent at 40 though 90 is passed. Only the status line
        // is added.
        reporter.ReportProgress(90, 1, new ProgressReportData("waiting", "", LineState.Warning, ignoreProgressChange: true));
        // 150 is capped at 100, and the exception's text goes into the line's AdditionalTxt.
        reporter.ReportError(150, 1, new InvalidOperationException("broken row"), "Import failed");
    }

    [Fact]
    public void CaldeNor_reports_lines_and_percentages_to_a_worker_and_to_an_IProgress()
    {
        var worker = new BackgroundWorker { WorkerReportsProgress = true };
        var sent = new List<(int Percent, object? State)>();
        worker.ProgressChanged += (_, e) => sent.Add((e.ProgressPercentage, e.UserState));
        var workerReporter = new BackgroundWorkerProgressReporter(worker);
        Job(workerReporter);

        var progress = new ListProgress();
        var actionReporter = new ActionProgress(progress);
        Job(actionReporter);

        Assert.Equal([10, 40, 40, 100], sent.Select(s => s.Percent));
        // For the percent-only step, the worker's UserState carries the level, 2.
        Assert.Equal(2, sent[1].State);
        Assert.Equal([10, 40, 40, 100], progress.Items.Select(i => i.Percentage));
        Assert.Equal(ProgressState.JustPercentage, progress.Items[1].FurtherProgressState);

        foreach (var lines in new[] { workerReporter.ReportedList, actionReporter.ReportedList })
        {
            Assert.Equal(["Reading file", "waiting", "Import failed"], lines.Select(l => l.LogTxt));
            Assert.Equal([LineState.Info, LineState.Warning, LineState.Error], lines.Select(l => l.State));
            // Only the start is checked: the exception message followed by a newline.
            Assert.StartsWith("broken row" + Environment.NewLine, lines.Last().AdditionalTxt);
        }
    }

    [Fact]
    public void Percentages_scale_to_the_hundred_percent_value_and_deep_levels_are_dropped()
    {
        var worker = new BackgroundWorker { WorkerReportsProgress = true };
        var sent = new List<int>();
        worker.ProgressChanged += (_, e) => sent.Add(e.ProgressPercentage);
        var progress = new ListProgress();
        IProgressReporter[] reporters = [new BackgroundWorkerProgressReporter(worker, maxLevel: 1), new ActionProgress(progress, maxLevel: 1)];

        foreach (var reporter in reporters)
        {
            // Values scale by 200/100 and are kept within 0..200. So 30 gives 60, 150 gives 200
            // (300 capped), and -5 gives 0.
            reporter.HundredPercentProgressValue = 200;
            reporter.ReportProgress(30, 1, "line");
            reporter.ReportProgress(150, 1);
            reporter.ReportProgress(-5, 1, "line");
            // Level 2 is deeper than maxLevel 1. Neither a line nor a percent is sent, with or
            // without text.
            reporter.ReportProgress(50, 2, "too deep");
            reporter.ReportProgress(50, 2);
            Assert.Equal(2, reporter.ReportedList.Count());
        }

        Assert.Equal([60, 200, 0], sent);
        Assert.Equal([60, 200, 0], progress.Items.Select(i => i.Percentage));
    }

    [Fact]
    public void Cancelling_a_worker_reporter_cancels_the_worker()
    {
        // CancelAsync throws unless WorkerSupportsCancellation is set, so this flag is needed for
        // CancelPending to reach the worker.
        var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
        var finished = new ManualResetEventSlim();
        bool sawCancel = false;
        var reporter = new BackgroundWorkerProgressReporter(worker);
        worker.DoWork += (_, _) => { reporter.CancelPending = true; sawCancel = worker.CancellationPending; };
        worker.RunWorkerCompleted += (_, _) => finished.Set();
        worker.RunWorkerAsync();
        // The 5-second bound makes a stuck worker fail the test rather than hang it.
        Assert.True(finished.Wait(5000));
        Assert.True(sawCancel);
    }
}
