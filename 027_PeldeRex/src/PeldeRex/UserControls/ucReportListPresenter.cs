using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// Keeps the reports a screen generated, listed by caption; each report is previewed when it
    /// arrives and again on a double click of its caption.
    /// </summary>
    public class ucReportListPresenter : XtraUserControl
    {
        private readonly ListBoxControl lstReports;
        private readonly List<(XtraReport Report, string Caption, ICommandHandler CommandHandler)> reports = new();

        public ucReportListPresenter()
        {
            lstReports = new ListBoxControl { Dock = DockStyle.Fill, Name = "lstReports" };
            lstReports.DoubleClick += (sender, e) =>
            {
                if (lstReports.SelectedIndex >= 0)
                    reports[lstReports.SelectedIndex].Report.ShowPreview();
            };
            Controls.Add(lstReports);
        }

        public void _ShowReport(XtraReport report, string caption, ICommandHandler commandHandler)
        {
            reports.Add((report, caption, commandHandler));
            lstReports.Items.Add(caption);
            lstReports.SelectedIndex = reports.Count - 1;
            report.ShowPreview();
        }
    }
}
