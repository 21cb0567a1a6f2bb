namespace VelmeNo.PatientReports
{
    using DevExpress.Drawing;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using System.Drawing;

    public partial class RptCompanyLightTemplateFirstPageLogo<T>
    {
        protected System.ComponentModel.IContainer components_template;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components_template != null))
            {
                components_template.Dispose();
            }
            base.Dispose(disposing);
        }

        protected void InitializeComponent()
        {
            this.ReportHeader_template = new ReportHeaderBand();
            this.xrClinicName_template = new XRLabel();
            this.picClinicLogo_template = new XRPictureBox();
            this.xrPageInfo2_template = new XRPageInfo();
            this.xrReportName_template = new XRLabel();
            this.Detail_template = new DetailBand();
            this.BottomMargin_template = new BottomMarginBand();
            this.xrLine2_template = new XRLine();
            this.xrTable1_template = new XRTable();
            this.xrTableRow4_template = new XRTableRow();
            this.xrTableCell16_template = new XRTableCell();
            this.xrPictureBox3_template = new XRPictureBox();
            this.xrEmail_template = new XRTableCell();
            this.xrTableCell13_template = new XRTableCell();
            this.xrPictureBox2_template = new XRPictureBox();
            this.xrPhone_template = new XRTableCell();
            this.xrTableCell18_template = new XRTableCell();
            this.xrPictureBox1_template = new XRPictureBox();
            this.xrAddress_template = new XRTableCell();
            this.topMarginBand1_template = new TopMarginBand();
            this.xrPageInfo1_template = new XRPageInfo();
            this.General_template = new XRControlStyle();
            this.TableHeaderStyle_template = new XRControlStyle();
            this.TableStyle_template = new XRControlStyle();
            this.FirstLetter_template = new CalculatedField();
            this.ReportFooter1_template = new ReportFooterBand();
            this.table4_template = new XRTable();
            this.xrTableRow1_template = new XRTableRow();
            this.xrTableCell2_template = new XRTableCell();
            this.xrTableCell3_template = new XRTableCell();
            this.xrPageInfo1 = new XRPageInfo();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1_template)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.table4_template)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // ReportHeader_template
            // 
            this.ReportHeader_template.Controls.AddRange(new XRControl[] {
                this.xrClinicName_template,
                this.picClinicLogo_template,
                this.xrPageInfo2_template,
                this.xrReportName_template});
            this.ReportHeader_template.HeightF = 115.6917F;
            this.ReportHeader_template.Name = "ReportHeader_template";
            this.ReportHeader_template.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.ReportHeader_template.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrClinicName_template
            // 
            this.xrClinicName_template.BorderColor = Color.Transparent;
            this.xrClinicName_template.Font = new DXFont("Arial", 21F, DXFontStyle.Bold);
            this.xrClinicName_template.ForeColor = Color.FromArgb(60, 66, 82);
            this.xrClinicName_template.LocationFloat = new PointFloat(0F, 18.10892F);
            this.xrClinicName_template.Name = "xrClinicName_template";
            this.xrClinicName_template.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrClinicName_template.SizeF = new SizeF(414.625F, 33.41667F);
            this.xrClinicName_template.StylePriority.UseBorderColor = false;
            this.xrClinicName_template.StylePriority.UseFont = false;
            this.xrClinicName_template.StylePriority.UseForeColor = false;
            this.xrClinicName_template.StylePriority.UsePadding = false;
            this.xrClinicName_template.Text = "Clinic name";
            this.xrClinicName_template.TextAlignment = TextAlignment.TopLeft;
            // 
            // picClinicLogo_template
            // 
            this.picClinicLogo_template.LocationFloat = new PointFloat(531.6504F, 10.00001F);
            this.picClinicLogo_template.Name = "picClinicLogo_template";
            this.picClinicLogo_template.SizeF = new SizeF(158.3496F, 84.94225F);
            this.picClinicLogo_template.Sizing = ImageSizeMode.ZoomImage;
            this.picClinicLogo_template.StylePriority.UsePadding = false;
            // 
            // xrPageInfo2_template
            // 
            this.xrPageInfo2_template.Font = new DXFont("Tahoma", 8.25F);
            this.xrPageInfo2_template.LocationFloat = new PointFloat(0F, 93.62279F);
            this.xrPageInfo2_template.Name = "xrPageInfo2_template";
            this.xrPageInfo2_template.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2_template.PageInfo = PageInfo.DateTime;
            this.xrPageInfo2_template.SizeF = new SizeF(96F, 16F);
            this.xrPageInfo2_template.StylePriority.UsePadding = false;
            this.xrPageInfo2_template.StylePriority.UseTextAlignment = false;
            this.xrPageInfo2_template.TextAlignment = TextAlignment.MiddleLeft;
            this.xrPageInfo2_template.TextFormatString = "{0:d}";
            // 
            // xrReportName_template
            // 
            this.xrReportName_template.BorderColor = Color.Transparent;
            this.xrReportName_template.Font = new DXFont("Arial", 16F, DXFontStyle.Bold);
            this.xrReportName_template.ForeColor = Color.FromArgb(60, 66, 82);
            this.xrReportName_template.LocationFloat = new PointFloat(0F, 51.52559F);
            this.xrReportName_template.Name = "xrReportName_template";
            this.xrReportName_template.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportName_template.SizeF = new SizeF(414.625F, 33.41667F);
            this.xrReportName_template.StylePriority.UseBorderColor = false;
            this.xrReportName_template.StylePriority.UseFont = false;
            this.xrReportName_template.StylePriority.UseForeColor = false;
            this.xrReportName_template.StylePriority.UsePadding = false;
            this.xrReportName_template.Text = "Patient List";
            this.xrReportName_template.TextAlignment = TextAlignment.TopLeft;
            // 
            // Detail_template
            // 
            this.Detail_template.BorderColor = Color.White;
            this.Detail_template.Borders = BorderSide.Right;
            this.Detail_template.Font = new DXFont("Tahoma", 8.25F);
            this.Detail_template.HeightF = 0F;
            this.Detail_template.Name = "Detail_template";
            this.Detail_template.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail_template.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin_template
            // 
            this.BottomMargin_template.Controls.AddRange(new XRControl[] {
                this.xrLine2_template,
                this.xrTable1_template});
            this.BottomMargin_template.HeightF = 93.76665F;
            this.BottomMargin_template.Name = "BottomMargin_template";
            this.BottomMargin_template.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin_template.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLine2_template
            // 
            this.xrLine2_template.LocationFloat = new PointFloat(0F, 0F);
            this.xrLine2_template.Name = "xrLine2_template";
            this.xrLine2_template.SizeF = new SizeF(700F, 7.291667F);
            // 
            // xrTable1_template
            // 
            this.xrTable1_template.Font = new DXFont("Arial", 8F);
            this.xrTable1_template.LocationFloat = new PointFloat(0F, 7.291667F);
            this.xrTable1_template.Name = "xrTable1_template";
            this.xrTable1_template.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable1_template.Rows.AddRange(new XRTableRow[] {
                this.xrTableRow4_template});
            this.xrTable1_template.SizeF = new SizeF(700F, 21.875F);
            this.xrTable1_template.StylePriority.UseFont = false;
            this.xrTable1_template.StylePriority.UseTextAlignment = false;
            this.xrTable1_template.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTableRow4_template
            // 
            this.xrTableRow4_template.Cells.AddRange(new XRTableCell[] {
                this.xrTableCell16_template,
                this.xrEmail_template,
                this.xrTableCell13_template,
                this.xrPhone_template,
                this.xrTableCell18_template,
                this.xrAddress_template});
            this.xrTableRow4_template.Name = "xrTableRow4_template";
            this.xrTableRow4_template.Weight = 1D;
            // 
            // xrTableCell16_template
            // 
            this.xrTableCell16_template.Controls.AddRange(new XRControl[] {
                this.xrPictureBox3_template});
            this.xrTableCell16_template.Multiline = true;
            this.xrTableCell16_template.Name = "xrTableCell16_template";
            this.xrTableCell16_template.Weight = 0.17857147216796876D;
            // 
            // xrPictureBox3_template
            // 
            this.xrPictureBox3_template.ImageAlignment = ImageAlignment.MiddleRight;
            this.xrPictureBox3_template.LocationFloat = new PointFloat(0.8333206F, 0F);
            this.xrPictureBox3_template.Name = "xrPictureBox3_template";
            this.xrPictureBox3_template.SizeF = new SizeF(20F, 20F);
            this.xrPictureBox3_template.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrEmail_template
            // 
            this.xrEmail_template.Multiline = true;
            this.xrEmail_template.Name = "xrEmail_template";
            this.xrEmail_template.StylePriority.UseTextAlignment = false;
            this.xrEmail_template.Text = "info@clinic.example";
            this.xrEmail_template.TextAlignment = TextAlignment.MiddleLeft;
            this.xrEmail_template.Weight = 1.8214285278320312D;
            // 
            // xrTableCell13_template
            // 
            this.xrTableCell13_template.Controls.AddRange(new XRControl[] {
                this.xrPictureBox2_template});
            this.xrTableCell13_template.Multiline = true;
            this.xrTableCell13_template.Name = "xrTableCell13_template";
            this.xrTableCell13_template.Weight = 0.17854286193847663D;
            // 
            // xrPictureBox2_template
            // 
            this.xrPictureBox2_template.ImageAlignment = ImageAlignment.MiddleRight;
            this.xrPictureBox2_template.LocationFloat = new PointFloat(0F, 1.874987F);
            this.xrPictureBox2_template.Name = "xrPictureBox2_template";
            this.xrPictureBox2_template.SizeF = new SizeF(20F, 20F);
            this.xrPictureBox2_template.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrPhone_template
            // 
            this.xrPhone_template.Multiline = true;
            this.xrPhone_template.Name = "xrPhone_template";
            this.xrPhone_template.StylePriority.UseTextAlignment = false;
            this.xrPhone_template.Text = "000 000 000 0";
            this.xrPhone_template.TextAlignment = TextAlignment.MiddleLeft;
            this.xrPhone_template.Weight = 1.2003861454554965D;
            // 
            // xrTableCell18_template
            // 
            this.xrTableCell18_template.Controls.AddRange(new XRControl[] {
                this.xrPictureBox1_template});
            this.xrTableCell18_template.Multiline = true;
            this.xrTableCell18_template.Name = "xrTableCell18_template";
            this.xrTableCell18_template.Weight = 0.1785428537641253D;
            // 
            // xrPictureBox1_template
            // 
            this.xrPictureBox1_template.ImageAlignment = ImageAlignment.MiddleRight;
            this.xrPictureBox1_template.LocationFloat = new PointFloat(0F, 1.874987F);
            this.xrPictureBox1_template.Name = "xrPictureBox1_template";
            this.xrPictureBox1_template.SizeF = new SizeF(20F, 20F);
            this.xrPictureBox1_template.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrAddress_template
            // 
            this.xrAddress_template.Multiline = true;
            this.xrAddress_template.Name = "xrAddress_template";
            this.xrAddress_template.StylePriority.UseTextAlignment = false;
            this.xrAddress_template.Text = "1 Sample Street, 0000 Sampletown";
            this.xrAddress_template.TextAlignment = TextAlignment.MiddleLeft;
            this.xrAddress_template.Weight = 2.442528138841902D;
            // 
            // topMarginBand1_template
            // 
            this.topMarginBand1_template.Controls.AddRange(new XRControl[] {
                this.xrPageInfo1,
                this.xrPageInfo1_template});
            this.topMarginBand1_template.HeightF = 85F;
            this.topMarginBand1_template.Name = "topMarginBand1_template";
            // 
            // xrPageInfo1_template
            // 
            this.xrPageInfo1_template.Font = new DXFont("Arial", 8F);
            this.xrPageInfo1_template.LocationFloat = new PointFloat(550F, 62F);
            this.xrPageInfo1_template.Name = "xrPageInfo1_template";
            this.xrPageInfo1_template.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1_template.SizeF = new SizeF(150F, 23F);
            this.xrPageInfo1_template.StylePriority.UseFont = false;
            this.xrPageInfo1_template.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1_template.TextAlignment = TextAlignment.MiddleRight;
            this.xrPageInfo1_template.TextFormatString = "{0}/{1}";
            // 
            // General_template
            // 
            this.General_template.Font = new DXFont("Arial", 10F);
            this.General_template.ForeColor = Color.FromArgb(60, 66, 82);
            this.General_template.Name = "General_template";
            // 
            // TableHeaderStyle_template
            // 
            this.TableHeaderStyle_template.BorderColor = Color.FromArgb(235, 236, 237);
            this.TableHeaderStyle_template.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.TableHeaderStyle_template.ForeColor = Color.FromArgb(60, 66, 82);
            this.TableHeaderStyle_template.Name = "TableHeaderStyle_template";
            this.TableHeaderStyle_template.Padding = new PaddingInfo(10, 0, 0, 0, 100F);
            // 
            // TableStyle_template
            // 
            this.TableStyle_template.BackColor = Color.Transparent;
            this.TableStyle_template.BorderColor = Color.FromArgb(235, 236, 237);
            this.TableStyle_template.Borders = BorderSide.Top;
            this.TableStyle_template.BorderWidth = 1F;
            this.TableStyle_template.Font = new DXFont("Arial", 9F);
            this.TableStyle_template.ForeColor = Color.FromArgb(60, 66, 82);
            this.TableStyle_template.Name = "TableStyle_template";
            this.TableStyle_template.Padding = new PaddingInfo(10, 0, 0, 0, 100F);
            // 
            // FirstLetter_template
            // 
            this.FirstLetter_template.Expression = "Substring([Name], 0, 1)";
            this.FirstLetter_template.Name = "FirstLetter_template";
            // 
            // ReportFooter1_template
            // 
            this.ReportFooter1_template.Controls.AddRange(new XRControl[] {
                this.table4_template});
            this.ReportFooter1_template.HeightF = 2F;
            this.ReportFooter1_template.Name = "ReportFooter1_template";
            // 
            // table4_template
            // 
            this.table4_template.Borders = BorderSide.Top;
            this.table4_template.LocationFloat = new PointFloat(0F, 0F);
            this.table4_template.Name = "table4_template";
            this.table4_template.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.table4_template.Rows.AddRange(new XRTableRow[] {
                this.xrTableRow1_template});
            this.table4_template.SizeF = new SizeF(700.0001F, 2F);
            this.table4_template.StylePriority.UseBorders = false;
            // 
            // xrTableRow1_template
            // 
            this.xrTableRow1_template.Cells.AddRange(new XRTableCell[] {
                this.xrTableCell2_template,
                this.xrTableCell3_template});
            this.xrTableRow1_template.Name = "xrTableRow1_template";
            this.xrTableRow1_template.Weight = 1D;
            // 
            // xrTableCell2_template
            // 
            this.xrTableCell2_template.BorderColor = Color.FromArgb(255, 227, 128);
            this.xrTableCell2_template.Multiline = true;
            this.xrTableCell2_template.Name = "xrTableCell2_template";
            this.xrTableCell2_template.StylePriority.UseBorderColor = false;
            this.xrTableCell2_template.Weight = 0.5999999618530274D;
            // 
            // xrTableCell3_template
            // 
            this.xrTableCell3_template.BorderColor = Color.FromArgb(235, 236, 237);
            this.xrTableCell3_template.Multiline = true;
            this.xrTableCell3_template.Name = "xrTableCell3_template";
            this.xrTableCell3_template.StylePriority.UseBorderColor = false;
            this.xrTableCell3_template.Weight = 6.400000648498535D;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DXFont("Tahoma", 8.25F);
            this.xrPageInfo1.LocationFloat = new PointFloat(0F, 69F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new SizeF(96F, 16F);
            this.xrPageInfo1.StylePriority.UsePadding = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = TextAlignment.MiddleLeft;
            this.xrPageInfo1.TextFormatString = "{0:d}";
            // 
            // RptCompanyLightTemplateFirstPageLogo
            // 
            this.Bands.AddRange(new Band[] {
                this.ReportHeader_template,
                this.Detail_template,
                this.BottomMargin_template,
                this.topMarginBand1_template,
                this.ReportFooter1_template});
            this.CalculatedFields.AddRange(new CalculatedField[] {
                this.FirstLetter_template});
            this.DisplayName = "Product List";
            this.Margins = new DXMargins(75F, 75F, 85F, 93.76665F);
            this.ShowPreviewMarginLines = false;
            this.StyleSheet.AddRange(new XRControlStyle[] {
                this.General_template,
                this.TableHeaderStyle_template,
                this.TableStyle_template});
            this.TextAlignment = TextAlignment.TopRight;
            this.Version = "22.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1_template)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.table4_template)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        protected ReportHeaderBand ReportHeader_template;
        protected XRPictureBox picClinicLogo_template;
        protected XRPageInfo xrPageInfo2_template;
        protected XRLabel xrReportName_template;
        protected DetailBand Detail_template;
        protected BottomMarginBand BottomMargin_template;
        protected TopMarginBand topMarginBand1_template;
        protected CalculatedField FirstLetter_template;
        protected ReportFooterBand ReportFooter1_template;
        protected XRTable table4_template;
        protected XRTableRow xrTableRow1_template;
        protected XRTableCell xrTableCell2_template;
        protected XRTableCell xrTableCell3_template;
        protected XRLabel xrClinicName_template;
        protected XRTable xrTable1_template;
        protected XRTableRow xrTableRow4_template;
        protected XRTableCell xrTableCell16_template;
        protected XRTableCell xrEmail_template;
        protected XRTableCell xrTableCell13_template;
        protected XRTableCell xrPhone_template;
        protected XRTableCell xrTableCell18_template;
        protected XRTableCell xrAddress_template;
        protected XRPictureBox xrPictureBox3_template;
        protected XRPictureBox xrPictureBox2_template;
        protected XRPictureBox xrPictureBox1_template;
        protected XRLine xrLine2_template;
        protected XRPageInfo xrPageInfo1_template;
        protected XRPageInfo xrPageInfo1;
        private XRControlStyle General_template;
        private XRControlStyle TableHeaderStyle_template;
        private XRControlStyle TableStyle_template;
    }
}
