// Stand-in for DevExpress WinForms 22.2 (the XtraReports document builder and print preview): lays the
// bands' text out on pages and shows them in a plain window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

// The tests read the laid-out pages as text.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Reports.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WinGUI.Tests")]

namespace DevExpress.XtraReports.UI
{
    internal class ReportDrawItem
    {
        public RectangleF Bounds;
        public string Text;
        public DevExpress.Drawing.DXFont Font;
        public Color ForeColor;
        public Color BackColor;
        public TextAlignment Alignment;
        public Image Image;
        public bool IsLine;
        public XRPageInfo PageInfo;
    }

    internal class ReportPage
    {
        public List<ReportDrawItem> Items = new List<ReportDrawItem>();
    }

    /// <summary>
    /// Prints the margin bands and the page header and footer on every page, the report header and
    /// footer once, and the detail band once per data row, moving to a new page when the next band
    /// does not fit.
    /// </summary>
    internal class ReportLayout
    {
        readonly XtraReport report;
        readonly List<ReportPage> pages = new List<ReportPage>();
        ReportPage page;
        float y;

        public ReportLayout(XtraReport report)
        {
            this.report = report;
        }

        public float PageWidth => report.Landscape ? Math.Max(report.PageWidth, report.PageHeight) : report.PageWidth;
        public float PageHeight => report.Landscape ? Math.Min(report.PageWidth, report.PageHeight) : report.PageHeight;
        float BodyBottom => PageHeight - report.Margins.Bottom - Bands<PageFooterBand>().Sum(b => b.HeightF);

        IEnumerable<T> Bands<T>() where T : Band => report.Bands.OfType<T>();

        public List<ReportPage> Build()
        {
            var rows = report.GetRows();
            object firstRow = rows.FirstOrDefault();
            StartPage(firstRow);
            foreach (var band in Bands<ReportHeaderBand>())
                EmitFlowBand(band, firstRow);
            foreach (var row in rows)
                foreach (var band in Bands<DetailBand>())
                    EmitFlowBand(band, row);
            foreach (var band in Bands<ReportFooterBand>())
                EmitFlowBand(band, rows.LastOrDefault());
            EndPage(rows.LastOrDefault());
            report.SetCurrentRow(null);
            return pages;
        }

        void StartPage(object row)
        {
            page = new ReportPage();
            pages.Add(page);
            foreach (var band in Bands<TopMarginBand>())
                EmitBand(band, row, 0);
            y = report.Margins.Top;
            foreach (var band in Bands<PageHeaderBand>())
            {
                EmitBand(band, row, y);
                y += band.HeightF;
            }
        }

        void EndPage(object row)
        {
            float footerY = BodyBottom;
            foreach (var band in Bands<PageFooterBand>())
            {
                EmitBand(band, row, footerY);
                footerY += band.HeightF;
            }
            foreach (var band in Bands<BottomMarginBand>())
                EmitBand(band, row, PageHeight - report.Margins.Bottom);
        }

        void EmitFlowBand(Band band, object row)
        {
            if (y + band.HeightF > BodyBottom && y > report.Margins.Top)
            {
                EndPage(row);
                StartPage(row);
            }
            if (EmitBand(band, row, y))
                y += band.HeightF;
        }

        bool EmitBand(Band band, object row, float top)
        {
            report.SetCurrentRow(row);
            if (!band.RaiseBeforePrint(report) || !band.Visible)
                return false;
            foreach (var control in band.Controls)
                EmitControl(report, control, report.Margins.Left + control.LocationFloat.X, top + control.LocationFloat.Y, control.SizeF);
            return true;
        }

        void EmitControl(XtraReport owner, XRControl control, float x, float top, SizeF size)
        {
            if (!control.RaiseBeforePrint(owner) || !control.Visible)
                return;
            var bounds = new RectangleF(x, top, size.Width, size.Height);
            var item = new ReportDrawItem
            {
                Bounds = bounds,
                Font = control.GetEffectiveFont(owner),
                ForeColor = control.GetEffectiveForeColor(owner),
                BackColor = control.BackColor,
                Alignment = control.GetEffectiveTextAlignment(owner)
            };
            switch (control)
            {
                case XRTable table:
                    EmitTable(owner, table, bounds);
                    return;
                case XRSubreport subreport:
                    EmitSubreport(subreport.ReportSource, bounds);
                    return;
                case XRPageInfo pageInfo:
                    item.PageInfo = pageInfo;
                    break;
                case XRLabel label:
                    item.Text = owner.EvaluateText(label.Text, label.TextFormatString);
                    break;
                case XRRichText richText:
                    item.Text = RtfToPlainText(richText.Rtf);
                    break;
                case XRPictureBox pictureBox:
                    item.Image = pictureBox.ImageSource?.GetImage();
                    break;
                case XRLine _:
                    item.IsLine = true;
                    break;
            }
            page.Items.Add(item);
            foreach (var child in control.Controls)
                EmitControl(owner, child, x + child.LocationFloat.X, top + child.LocationFloat.Y, child.SizeF);
        }

        void EmitTable(XtraReport owner, XRTable table, RectangleF bounds)
        {
            double totalWeight = table.Rows.Sum(r => r.Weight);
            float rowTop = bounds.Top;
            foreach (var row in table.Rows)
            {
                float rowHeight = totalWeight > 0 ? (float)(bounds.Height * row.Weight / totalWeight) : 0;
                if (!row.RaiseBeforePrint(owner) || !row.Visible)
                    continue;
                double cellWeight = row.Cells.Sum(c => c.Weight);
                float cellLeft = bounds.Left;
                foreach (var cell in row.Cells)
                {
                    float cellWidth = cellWeight > 0 ? (float)(bounds.Width * cell.Weight / cellWeight) : 0;
                    EmitControl(owner, cell, cellLeft, rowTop, new SizeF(cellWidth, rowHeight));
                    cellLeft += cellWidth;
                }
                rowTop += rowHeight;
            }
        }

        void EmitSubreport(XtraReport subreport, RectangleF bounds)
        {
            if (subreport == null)
                return;
            float top = bounds.Top;
            foreach (var row in subreport.GetRows())
            {
                foreach (var band in subreport.Bands.OfType<DetailBand>())
                {
                    subreport.SetCurrentRow(row);
                    if (!band.RaiseBeforePrint(subreport) || !band.Visible)
                        continue;
                    foreach (var control in band.Controls)
                        EmitControl(subreport, control, bounds.Left + control.LocationFloat.X, top + control.LocationFloat.Y, control.SizeF);
                    top += band.HeightF;
                }
            }
            subreport.SetCurrentRow(null);
        }

        /// <summary>The text of an RTF document, one line per paragraph.</summary>
        internal static string RtfToPlainText(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
                return "";
            var html = RtfPipe.Rtf.ToHtml(rtf);
            html = Regex.Replace(html, @"</p>|<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", "")).TrimEnd('\n');
        }

        /// <summary>Draws one page at one pixel per report unit.</summary>
        internal static Bitmap Render(XtraReport report, ReportLayout layout, List<ReportPage> pages, int index)
        {
            var bitmap = new Bitmap((int)layout.PageWidth, (int)layout.PageHeight);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                foreach (var item in pages[index].Items)
                    Draw(g, item, index, pages.Count);
                if (!string.IsNullOrEmpty(report.Watermark.Text))
                {
                    int alpha = 255 - Math.Min(255, Math.Max(0, report.Watermark.TextTransparency));
                    using (var font = new Font(FontFamily.GenericSansSerif, 48F))
                    using (var brush = new SolidBrush(Color.FromArgb(alpha, report.Watermark.ForeColor)))
                    using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        g.DrawString(report.Watermark.Text, font, brush, new RectangleF(0, 0, bitmap.Width, bitmap.Height), format);
                }
            }
            return bitmap;
        }

        static void Draw(Graphics g, ReportDrawItem item, int pageIndex, int pageCount)
        {
            if (!item.BackColor.IsEmpty && item.BackColor.A > 0)
                using (var brush = new SolidBrush(item.BackColor))
                    g.FillRectangle(brush, item.Bounds);
            if (item.IsLine)
            {
                using (var pen = new Pen(item.ForeColor))
                {
                    float middle = item.Bounds.Top + item.Bounds.Height / 2;
                    g.DrawLine(pen, item.Bounds.Left, middle, item.Bounds.Right, middle);
                }
                return;
            }
            if (item.Image != null)
            {
                g.DrawImage(item.Image, FitImage(item.Image.Size, item.Bounds));
                return;
            }
            string text = item.Text;
            if (item.PageInfo != null)
            {
                var format = string.IsNullOrEmpty(item.PageInfo.TextFormatString) ? "{0}" : item.PageInfo.TextFormatString;
                text = item.PageInfo.PageInfo == XtraPrinting.PageInfo.DateTime
                    ? string.Format(format, DateTime.Now)
                    : string.Format(format, pageIndex + 1, pageCount);
            }
            if (string.IsNullOrEmpty(text))
                return;
            using (var font = item.Font?.ToFont() ?? new Font(FontFamily.GenericSansSerif, 9.75F))
            using (var brush = new SolidBrush(item.ForeColor))
            using (var format = new StringFormat())
            {
                string name = item.Alignment.ToString();
                format.Alignment = name.EndsWith("Left") ? StringAlignment.Near : name.EndsWith("Right") ? StringAlignment.Far : StringAlignment.Center;
                format.LineAlignment = name.StartsWith("Top") ? StringAlignment.Near : name.StartsWith("Bottom") ? StringAlignment.Far : StringAlignment.Center;
                var bounds = item.Bounds;
                if (text.Contains("\n"))
                    bounds.Height = Math.Max(bounds.Height, g.MeasureString(text, font, (int)Math.Max(1, bounds.Width)).Height);
                g.DrawString(text, font, brush, bounds, format);
            }
        }

        static RectangleF FitImage(Size image, RectangleF box)
        {
            float scale = Math.Min(box.Width / Math.Max(1, image.Width), box.Height / Math.Max(1, image.Height));
            float w = image.Width * scale, h = image.Height * scale;
            return new RectangleF(box.Left + (box.Width - w) / 2, box.Top + (box.Height - h) / 2, w, h);
        }
    }

    /// <summary>A window showing the report's pages one under another.</summary>
    internal class ReportPreviewForm : Form
    {
        public ReportPreviewForm(XtraReport report, List<ReportPage> pages)
        {
            Text = string.IsNullOrEmpty(report.DisplayName) ? report.GetType().Name : report.DisplayName;
            Size = new Size(920, 800);
            var layout = new ReportLayout(report);
            var panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                BackColor = Color.Gray
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var image = ReportLayout.Render(report, layout, pages, i);
                panel.Controls.Add(new PictureBox { Image = image, Size = image.Size, Margin = new Padding(10) });
            }
            Controls.Add(panel);
        }
    }
}
