/*
 * Lays out each FollowUpRptStruct row as a printed email. Designer bindings fill in the subject,
 * recipients and body from the row's fields. Before each detail band prints, a handler shows only
 * the recipient rows and attachment section that have text, and passes the row's tokens to the
 * attachment subreport. SetDataSource replaces the designer's object data source with the caller's
 * rows.
 */
using melteNia.Core;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Web;
using String = System.String;

namespace VelmeNo
{
    public partial class RptEmail : DevExpress.XtraReports.UI.XtraReport, IStreamReport<RptEmail.FollowUpRptStruct>
    {
        public ReportTemplateData _ReportTemplateData { get; set; }
        public RptEmail()
        {
            InitializeComponent();
        }

        public void SetDataSource(IEnumerable<FollowUpRptStruct> dt)
        {
            DataSource = dt;
        }

        /// <summary>
        /// Runs once per row. Each row sets Visible explicitly to true or false, so a row hidden
        /// for one record is shown again for the next.
        /// </summary>
        private void Detail_template2_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            object currentRow = GetCurrentRow();
            if (currentRow != null)
                if (currentRow is FollowUpRptStruct)
                {
                    var followUp = currentRow as FollowUpRptStruct;
                    xrTableRowFrom.Visible = !String.IsNullOrEmpty(followUp.FromName);
                    xrTableRowTo.Visible = !String.IsNullOrEmpty(followUp.ToNameListStr);
                    xrTableRowCC.Visible = !String.IsNullOrEmpty(followUp.CCListStr);
                    xrTableRowBCC.Visible = !String.IsNullOrEmpty(followUp.BCCListStr);

                    xrAttachmentLable.Visible = !String.IsNullOrEmpty(followUp.AttachmentListStr);
                    // Visibility follows AttachmentListStr, not TokenList: with an empty
                    // AttachmentListStr the subreport stays hidden even when tokens exist.
                    xrSubreport1.Visible = xrAttachmentLable.Visible;
                    if (xrSubreport1.ReportSource is RptTokenList subReport)
                    {
                        // A null TokenList becomes an empty list.
                        subReport.SetDataSource(followUp.TokenList ?? new List<RptTokenList.RptToken>());
                    }
                }
        }


        /// <summary>
        /// String fields default to "", so a FromName left unset hides the From row.
        /// </summary>
        public class FollowUpRptStruct
        {
            public DateTime SendDate { get; set; }
            public string SendDateStr { get; set; } = "";
            public string CompanyName { get; set; } = "";
            public string Subject { get; set; } = "";
            public string FromName { get; set; } = "";
            public string ToNameListStr { get; set; } = "";
            public string AttachmentListStr { get; set; } = "";
            public string RichTextBody { get; set; } = "";
            public string CCListStr { get; set; } = "";
            public string BCCListStr { get; set; } = "";
            public List<RptTokenList.RptToken> TokenList { get; set; }

        }



    }
}
