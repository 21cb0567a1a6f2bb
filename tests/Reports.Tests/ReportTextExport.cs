// Test helper for the XtraReports stand-in (linked into Reports.Tests and WinGUI.Tests): writes the
// text of every printed control, page after page, one line each, as the preview lays them out.
using System;
using System.IO;
using System.Text;

namespace DevExpress.XtraReports.UI
{
    static class ReportTextExport
    {
        public static void ExportToText(this XtraReport report, Stream stream)
        {
            var pages = new ReportLayout(report).Build();
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            {
                for (int i = 0; i < pages.Count; i++)
                {
                    foreach (var item in pages[i].Items)
                    {
                        string text = item.Text;
                        if (item.PageInfo != null)
                        {
                            var format = string.IsNullOrEmpty(item.PageInfo.TextFormatString) ? "{0}" : item.PageInfo.TextFormatString;
                            text = item.PageInfo.PageInfo == XtraPrinting.PageInfo.DateTime
                                ? string.Format(format, DateTime.Now)
                                : string.Format(format, i + 1, pages.Count);
                        }
                        if (!string.IsNullOrEmpty(text))
                            writer.Write(text + "\n");
                    }
                }
            }
        }
    }
}
