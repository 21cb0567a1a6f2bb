/*
 * Sends three reports through ActionProgress into a progress log control, then checks the grid
 * rows and the layout that result. DirectProgress calls the log's _AddNewLog synchronously,
 * whereas Progress<T> posts to the captured context, so each report is already in the grid before
 * the next line runs.
 */
using CaldeNor;
using DevExpress.XtraGrid.Views.Grid;
using PeldeRex.UserControls;

namespace WinGUI.Tests;

public class ProgressLogTests
{
    sealed class DirectProgress(Action<ProgressReportData> report) : IProgress<ProgressReportData>
    {
        public void Report(ProgressReportData value) => report(value);
    }

    [Fact]
    public void progress_log_shows_the_reported_lines()
    {
        Ui.Run(() =>
        {
            var log = new ucProgressLog { _Title = "Import" };
            using var form = Ui.Host(log);
            var reporter = new ActionProgress(new DirectProgress(log._AddNewLog));

            reporter.ReportProgress(10, 1, "Reading file");
            reporter.ReportProgress(60, 1, "Half done", LineState.Warning);
            reporter.ReportError(100, 1, new InvalidOperationException("Row 7 is broken"), "Import failed");
            // DoEvents lets pending UI messages run before the grid is read.
            Application.DoEvents();

            var view = (GridView)Ui.Find<DevExpress.XtraGrid.GridControl>(log, "gridControl1").MainView;
            var rows = Enumerable.Range(0, view.RowCount).Select(r => (ucProgressLog.ProgressReportDataEx)view.GetRow(r)).ToList();
            var lines = rows.Select(r => r.LogTxt).ToList();
            Assert.Equal(3, lines.Count);
            Assert.Equal("Reading file", lines[0]);
            Assert.Equal("Half done", lines[1]);
            Assert.Equal("Import failed", lines[2]);
            // The exception's message goes to the row's additional text, and StartsWith allows
            // more text after it.
            Assert.StartsWith("Row 7 is broken", rows[2].AdditionalTxt);
            // ReportError marks its row with the Error state.
            Assert.Equal((int)LineState.Error, rows[2].StateInt);

            // the layout fits the title, the bars and Stop into the control
            var layout = Ui.Find<Control>(log, "layoutControl1");
            // Each named control's bounds must lie inside the layout's client area, and the
            // control's name becomes the failure message.
            foreach (var name in new[] { "lTitle", "progressBarControl3", "comStop" })
                Assert.True(layout.ClientRectangle.Contains(Ui.Find<Control>(log, name).Bounds), name);
        });
    }
}
