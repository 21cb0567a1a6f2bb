/*
 * Builds a one-band report in code: each row of the data source prints as a 16×16 picture beside a
 * description label, with no margins. SetDataSource binds the token sequence. Before each detail
 * row prints, the current RptToken's image is saved as PNG bytes and given to the picture box.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DevExpress.XtraReports.UI;

namespace VelmeNo
{
    /// <summary>
    /// Lists tokens, one line each with its picture and description; RptEmail prints the
    /// attachments of a follow-up with it as a subreport.
    /// </summary>
    public class RptTokenList : XtraReport, IStreamReport<RptTokenList.RptToken>
    {
        private DetailBand Detail;
        private XRPictureBox xrPic;
        private XRLabel xrDescription;

        public ReportTemplateData _ReportTemplateData { get; set; }

        public RptTokenList()
        {
            Detail = new DetailBand();
            xrPic = new XRPictureBox();
            xrDescription = new XRLabel();

            xrPic.Name = "xrPic";
            xrPic.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2F);
            xrPic.SizeF = new SizeF(16F, 16F);
            xrPic.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;

            xrDescription.Name = "xrDescription";
            xrDescription.LocationFloat = new DevExpress.Utils.PointFloat(20F, 0F);
            xrDescription.SizeF = new SizeF(570F, 20F);
            // The bracketed text binds the label to the Description property of the current row.
            xrDescription.Text = "[Description]";
            xrDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            Detail.Controls.AddRange(new XRControl[] { xrPic, xrDescription });
            Detail.HeightF = 20F;
            Detail.Name = "Detail";
            Detail.BeforePrint += Detail_BeforePrint;

            Bands.AddRange(new Band[] { Detail });
            // With zero margins the picture starts at the left edge; it is 16 wide and the label
            // starts at 20, which leaves a gap of 4 units.
            Margins = new DevExpress.Drawing.DXMargins(0F, 0F, 0F, 0F);
        }

        public void SetDataSource(IEnumerable<RptToken> dt)
        {
            DataSource = dt;
        }

        private void Detail_BeforePrint(object sender, CancelEventArgs e)
        {
            // The image source is replaced on every row, so one row's picture is not carried to
            // the next. bytes stays null when the row has no picture or is not an RptToken.
            byte[] bytes = null;
            if (GetCurrentRow() is RptToken token && token.Pic != null)
            {
                using (var ms = new MemoryStream())
                {
                    token.Pic.Save(ms, ImageFormat.Png);
                    bytes = ms.ToArray();
                }
            }
            xrPic.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(bytes);
        }

        public class RptToken
        {
            public string Description { get; set; } = "";
            public Image Pic { get; set; }
        }
    }
}
