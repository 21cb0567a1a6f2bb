/*
 * Builds a landscape page template for lists of records. It has a header with the clinic name,
 * report title, logo and print date, a page counter in the top margin, and a contact strip with
 * mail, phone and address icons in the bottom margin. The constructor lays out all bands and then
 * loads the three icons. Setting _ReportTemplateData copies clinic details into the header and
 * strip, and SetDataSource binds the record sequence. The detail band is empty with zero height,
 * so records show nothing unless controls are added to it.
 */
#pragma warning disable 67, 109

namespace VelmeNo.PatientReports
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using DevExpress.XtraReports.UI;

    public class RptCompanyLightTemplateAllPageLogo_Landscape<T> : DevExpress.XtraReports.UI.XtraReport, IStreamReport<T>
    {
        private ReportTemplateData _reportData;

        public RptCompanyLightTemplateAllPageLogo_Landscape()
        {
            // Must run first, because the picture boxes assigned below are created inside
            // InitializeComponent and would still be null before it.
            this.InitializeComponent();
            this.xrPictureBox1_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", VelmeNo.Properties.Resources.address_template_ImageSource);
            this.xrPictureBox2_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", VelmeNo.Properties.Resources.phone_template_ImageSource);
            this.xrPictureBox3_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", VelmeNo.Properties.Resources.mail_template_ImageSource);
        }
        public ReportTemplateData _ReportTemplateData
        {
            get
            {
                return this._reportData;
            }
            set
            {
                this._reportData = value;

                // Every assignment in this setter uses ?., so a null value replaces the designer
                // texts with null instead of throwing.
                this.xrClinicName_template.Text = value?.ClinicName;


                // Only non-null logo bytes produce an image; otherwise, including a null value,
                // the logo box is hidden.
                if (value?.ClinicLogoBytes != null)
                    picClinicLogo_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(value?.ClinicLogoBytes);
                else
                    picClinicLogo_template.Visible = false;
                
                this.xrAddress_template.Text = value?.Address;
                
                this.xrEmail_template.Text = value?.Email;
                
                this.xrPhone_template.Text = value?.Phone;

                this.xrReportName_template.Text = value?.ReportName;
            }
        }

        public void SetDataSource(System.Collections.Generic.IEnumerable<T> dt)
        {
            // FirstLetter_template reads a Name field from each bound item.
            this.DataSource = dt;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Designer generated code
        protected DevExpress.XtraReports.UI.DetailBand Detail_template;
        protected DevExpress.XtraReports.UI.BottomMarginBand BottomMargin_template;
        protected DevExpress.XtraReports.UI.TopMarginBand topMarginBand1_template;
        /// <summary>
        /// Takes the first character of the item's Name, so "Anna" gives "A".
        /// </summary>
        protected DevExpress.XtraReports.UI.CalculatedField FirstLetter_template;
        protected DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1_template;
        /// <summary>
        /// A footer rule split by weights 0.6 and 6.4 across 950 width, giving about 81 in the
        /// first colour and 869 in the second.
        /// </summary>
        protected DevExpress.XtraReports.UI.XRTable table4_template;
        protected DevExpress.XtraReports.UI.XRTableRow xrTableRow1_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrTableCell2_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrTableCell3_template;
        /// <summary>
        /// Six cells alternate icon and text: mail, email, phone icon, phone, address icon,
        /// address. The weights sum to about 6, so each icon cell is about 950 × 0.1786 / 6 ≈ 28
        /// wide for its 20 × 20 icon.
        /// </summary>
        protected DevExpress.XtraReports.UI.XRTable xrTable1_template;
        protected DevExpress.XtraReports.UI.XRTableRow xrTableRow4_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrTableCell16_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrEmail_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrTableCell13_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrPhone_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrTableCell18_template;
        protected DevExpress.XtraReports.UI.XRTableCell xrAddress_template;
        protected DevExpress.XtraReports.UI.XRLine xrLine2_template;
        /// <summary>
        /// Format "{0}/{1}" prints the current page over the total, such as "2/5".
        /// </summary>
        protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1_template;
        protected DevExpress.XtraReports.UI.PageHeaderBand PageHeader_template;
        protected DevExpress.XtraReports.UI.XRLabel xrReportName_template;
        /// <summary>
        /// Prints the current date with the short date format "{0:d}".
        /// </summary>
        protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2_template;
        /// <summary>
        /// Its right edge is 781.65 + 158.35 = 940, which is 10 short of the 950 content width.
        /// </summary>
        protected DevExpress.XtraReports.UI.XRPictureBox picClinicLogo_template;
        protected DevExpress.XtraReports.UI.XRLabel xrClinicName_template;
        protected DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1_template;
        protected DevExpress.XtraReports.UI.XRPictureBox xrPictureBox2_template;
        protected DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3_template;
        protected DevExpress.XtraReports.UI.XRControlStyle General_template;
        protected DevExpress.XtraReports.UI.XRControlStyle TableHeaderStyle_template;
        protected DevExpress.XtraReports.UI.XRControlStyle TableStyle_template;

        protected System.ComponentModel.IContainer? components;

        /// <summary>
        /// The page is 1100 × 850, landscape, with 75 left and right margins, leaving the 950 width
        /// the tables and line use. The margin band heights of 85 and 93.77 match the top and
        /// bottom margins. Both tables and the report end initialisation only after all rows, bands
        /// and styles are added.
        /// </summary>
        protected void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            Detail_template = new DevExpress.XtraReports.UI.DetailBand
            {
                BorderColor = System.Drawing.Color.White,
                Borders = DevExpress.XtraPrinting.BorderSide.Right,
                Font = new DevExpress.Drawing.DXFont("Tahoma", 8.25F),
                HeightF = 0F,
                Name = "Detail_template",
                Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
            };

            BottomMargin_template = new DevExpress.XtraReports.UI.BottomMarginBand() { HeightF = 93.76665F, Name = "BottomMargin_template", Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F), TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft };
            topMarginBand1_template = new DevExpress.XtraReports.UI.TopMarginBand() { HeightF = 85F, Name = "topMarginBand1_template" };
            FirstLetter_template = new DevExpress.XtraReports.UI.CalculatedField() { Expression = "Substring([Name], 0, 1)", Name = "FirstLetter_template" };
            ReportFooter1_template = new DevExpress.XtraReports.UI.ReportFooterBand() { HeightF = 2F, Name = "ReportFooter1_template" };
            table4_template = new DevExpress.XtraReports.UI.XRTable() { Borders = DevExpress.XtraPrinting.BorderSide.Top, LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F), Name = "table4_template", Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F), SizeF = new System.Drawing.SizeF(950F, 2F), StylePriority = { UseBorders = false } };
            this.table4_template.BeginInit();
            xrTableRow1_template = new DevExpress.XtraReports.UI.XRTableRow() { Name = "xrTableRow1_template", Weight = 1 };
            xrTableCell2_template = new DevExpress.XtraReports.UI.XRTableCell() { BorderColor = System.Drawing.Color.FromArgb(255, 227, 128), Multiline = true, Name = "xrTableCell2_template", StylePriority = { UseBorderColor = false }, Weight = 0.5999999618530274 };
            xrTableCell3_template = new DevExpress.XtraReports.UI.XRTableCell() { BorderColor = System.Drawing.Color.FromArgb(235, 236, 237), Multiline = true, Name = "xrTableCell3_template", StylePriority = { UseBorderColor = false }, Weight = 6.400000648498535 };
            xrTableRow1_template.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell2_template, xrTableCell3_template });
            table4_template.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1_template });
            ReportFooter1_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { table4_template });
            xrTable1_template = new DevExpress.XtraReports.UI.XRTable() { Font = new DevExpress.Drawing.DXFont("Arial", 8F), LocationFloat = new DevExpress.Utils.PointFloat(0F, 7.291667F), Name = "xrTable1_template", Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F), SizeF = new System.Drawing.SizeF(949.9999F, 21.875F), StylePriority = { UseFont = false, UseTextAlignment = false }, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft };
            this.xrTable1_template.BeginInit();
            xrTableRow4_template = new DevExpress.XtraReports.UI.XRTableRow() { Name = "xrTableRow4_template", Weight = 1 };
            xrTableCell16_template = new DevExpress.XtraReports.UI.XRTableCell() { Multiline = true, Name = "xrTableCell16_template", Weight = 0.17857147216796876 };
            xrPictureBox3_template = new DevExpress.XtraReports.UI.XRPictureBox() { ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleRight, LocationFloat = new DevExpress.Utils.PointFloat(0.8333206F, 0F), Name = "xrPictureBox3_template", SizeF = new System.Drawing.SizeF(20F, 20F), Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage };
            xrTableCell16_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPictureBox3_template });

            xrEmail_template = new DevExpress.XtraReports.UI.XRTableCell() { Multiline = true, Name = "xrEmail_template", StylePriority = { UseTextAlignment = false }, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Weight = 1.8214285278320312 };
            xrTableCell13_template = new DevExpress.XtraReports.UI.XRTableCell() { Multiline = true, Name = "xrTableCell13_template", Weight = 0.17854286193847663 };
            xrPictureBox2_template = new DevExpress.XtraReports.UI.XRPictureBox() { ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleRight, LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.874987F), Name = "xrPictureBox2_template", SizeF = new System.Drawing.SizeF(20F, 20F), Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage };
            xrTableCell13_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPictureBox2_template });
            xrPhone_template = new DevExpress.XtraReports.UI.XRTableCell() { Multiline = true, Name = "xrPhone_template", StylePriority = { UseTextAlignment = false }, Text = "555 010 010 0", TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Weight = 1.2003861454554965 };
            xrTableCell18_template = new DevExpress.XtraReports.UI.XRTableCell() { Multiline = true, Name = "xrTableCell18_template", Weight = 0.1785428537641253 };
            xrPictureBox1_template = new DevExpress.XtraReports.UI.XRPictureBox() { ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleRight, LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.874987F), Name = "xrPictureBox1_template", SizeF = new System.Drawing.SizeF(20F, 20F), Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage };
            xrTableCell18_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPictureBox1_template });
            xrAddress_template = new DevExpress.XtraReports.UI.XRTableCell() { Multiline = true, Name = "xrAddress_template", StylePriority = { UseTextAlignment = false }, Text = "1 Sample Street, 0000 Sampletown", TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Weight = 2.442528138841902 };
            xrTableRow4_template.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell16_template, xrEmail_template, xrTableCell13_template, xrPhone_template, xrTableCell18_template, xrAddress_template });
            xrTable1_template.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow4_template });
            xrLine2_template = new DevExpress.XtraReports.UI.XRLine() { LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F), Name = "xrLine2_template", SizeF = new System.Drawing.SizeF(949.9999F, 7.291667F) };
            BottomMargin_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLine2_template, xrTable1_template });
            xrPageInfo1_template = new DevExpress.XtraReports.UI.XRPageInfo() { Font = new DevExpress.Drawing.DXFont("Arial", 8F), LocationFloat = new DevExpress.Utils.PointFloat(0F, 62F), Name = "xrPageInfo1_template", Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F), SizeF = new System.Drawing.SizeF(150F, 23F), StylePriority = { UseFont = false, UseTextAlignment = false }, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft, TextFormatString = "{0}/{1}" };
            topMarginBand1_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPageInfo1_template });
            PageHeader_template = new DevExpress.XtraReports.UI.PageHeaderBand() { HeightF = 124.025F, Name = "PageHeader_template" };
            xrReportName_template = new DevExpress.XtraReports.UI.XRLabel() { BorderColor = System.Drawing.Color.Transparent, Font = new DevExpress.Drawing.DXFont("Arial", 16F, DevExpress.Drawing.DXFontStyle.Bold), ForeColor = System.Drawing.Color.FromArgb(60, 66, 82), LocationFloat = new DevExpress.Utils.PointFloat(0F, 51.52559F), Name = "xrReportName_template", Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F), SizeF = new System.Drawing.SizeF(414.625F, 33.41667F), StylePriority = { UseBorderColor = false, UseFont = false, UseForeColor = false, UsePadding = false }, Text = "Patient List", TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft };
            xrPageInfo2_template = new DevExpress.XtraReports.UI.XRPageInfo() { Font = new DevExpress.Drawing.DXFont("Tahoma", 8.25F), LocationFloat = new DevExpress.Utils.PointFloat(0F, 93.62279F), Name = "xrPageInfo2_template", Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F), PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime, SizeF = new System.Drawing.SizeF(96F, 16F), StylePriority = { UsePadding = false, UseTextAlignment = false }, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft, TextFormatString = "{0:d}" };
            picClinicLogo_template = new DevExpress.XtraReports.UI.XRPictureBox() { LocationFloat = new DevExpress.Utils.PointFloat(781.6503F, 10.00001F), Name = "picClinicLogo_template", SizeF = new System.Drawing.SizeF(158.3496F, 84.94225F), Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage, StylePriority = { UsePadding = false } };
            xrClinicName_template = new DevExpress.XtraReports.UI.XRLabel() { BorderColor = System.Drawing.Color.Transparent, Font = new DevExpress.Drawing.DXFont("Arial", 21F, DevExpress.Drawing.DXFontStyle.Bold), ForeColor = System.Drawing.Color.FromArgb(60, 66, 82), LocationFloat = new DevExpress.Utils.PointFloat(0F, 18.10892F), Name = "xrClinicName_template", Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F), SizeF = new System.Drawing.SizeF(414.625F, 33.41667F), StylePriority = { UseBorderColor = false, UseFont = false, UseForeColor = false, UsePadding = false }, Text = "Clinic name", TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft };
            PageHeader_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrReportName_template, xrPageInfo2_template, picClinicLogo_template, xrClinicName_template });
            // 
            // General_template
            // 
            General_template = new DevExpress.XtraReports.UI.XRControlStyle();
            General_template.Font = new DevExpress.Drawing.DXFont("Arial", 10F);
            General_template.ForeColor = System.Drawing.Color.FromArgb(60, 66, 82);
            General_template.Name = "General_template";
            // 
            // TableHeaderStyle_template
            // 
            TableHeaderStyle_template = new DevExpress.XtraReports.UI.XRControlStyle();
            TableHeaderStyle_template.BorderColor = System.Drawing.Color.FromArgb(235, 236, 237);
            TableHeaderStyle_template.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            TableHeaderStyle_template.ForeColor = System.Drawing.Color.FromArgb(60, 66, 82);
            TableHeaderStyle_template.Name = "TableHeaderStyle_template";
            TableHeaderStyle_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            // 
            // TableStyle_template
            // 
            TableStyle_template = new DevExpress.XtraReports.UI.XRControlStyle();
            TableStyle_template.BackColor = System.Drawing.Color.Transparent;
            TableStyle_template.BorderColor = System.Drawing.Color.FromArgb(235, 236, 237);
            TableStyle_template.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            TableStyle_template.BorderWidth = 1F;
            TableStyle_template.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            TableStyle_template.ForeColor = System.Drawing.Color.FromArgb(60, 66, 82);
            TableStyle_template.Name = "TableStyle_template";
            TableStyle_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            // 
            // RptCompanyLightTemplateAllPageLogo_Landscape
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail_template, BottomMargin_template, topMarginBand1_template, ReportFooter1_template, PageHeader_template });
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] { FirstLetter_template });
            DisplayName = "Product List";
            Landscape = true;
            Margins = new DevExpress.Drawing.DXMargins(75F, 75F, 85F, 93.76665F);
            PageHeight = 850;
            PageWidth = 1100;
            ShowPreviewMarginLines = false;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { General_template, TableHeaderStyle_template, TableStyle_template });
            TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            Version = "22.2";

            this.xrTable1_template.EndInit();
            this.table4_template.EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
        #endregion
    }
}
