using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace VelmeNo.Templates
{
    /// <summary>
    /// T is the row type accepted by SetDataSource through IStreamReport&lt;T&gt;.
    /// </summary>
    public class RptCompanyTemplateAllPageLogo<T> : XtraReport, IStreamReport<T>
    {


        private ReportTemplateData _reportData;
        public ReportTemplateData _ReportTemplateData {
            get
            { return _reportData; }
            // Each value field goes into its control; a null value leaves every text null through
            // the ?. operators, replacing the designer placeholder texts.
            set {
                _reportData = value;
                xrAddress.Text = value?.Address;
                xrClinicName.Text = value?.ClinicName;
                xrEmail.Text = value?.Email;
                xrPhone.Text = value?.Phone;
                xrReceiver.Text = value?.Receiver;
                xrLabel3.Text = value?.ReportName;
                // The year is read when the property is set, not when the report is printed; the
                // empty format string yields the plain number.
                xrCopyright.Text = "Copyright © " + DateTime.Now.Year.ToString("");
                xrClinicLogo.ImageSource= new DevExpress.XtraPrinting.Drawing.ImageSource(value?.ClinicLogoBytes);
            }
        }
        public RptCompanyTemplateAllPageLogo(ReportTemplateData reportData)
        {


            InitializeComponent();
            // Must come after InitializeComponent, since before it the control fields are still
            // null and the setter would throw.
            _ReportTemplateData=reportData;
            // Replaces the icons InitializeComponent loaded by ResourceManager key with the typed
            // resource values, parsed as SVG.
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg",Properties.Resources.address_template_ImageSource);
            xrPictureBox2.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.mail_template_ImageSource);
            xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.phone_template_ImageSource);

        }
      
        /// <summary>
        /// Leaves _ReportTemplateData unset, so the header shows the designer texts until the
        /// property is assigned.
        /// </summary>
        public RptCompanyTemplateAllPageLogo()
        {
            
            InitializeComponent();
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.address_template_ImageSource);
            xrPictureBox2.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.mail_template_ImageSource);
            xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.phone_template_ImageSource);

        }

        public void SetDataSource(IEnumerable<T> dt)
        {
            // Replaces any earlier data source with the given sequence.
            DataSource = dt;
        }


        /// <summary>
        /// Protected so derived reports can reach them; each is null! until InitializeComponent
        /// assigns it.
        /// </summary>
        protected XRControlStyle xrBodyStyle = null!;
        protected XRControlStyle xrFooterStyle = null!;
        protected XRControlStyle xrTitleStyle = null!;
        protected BottomMarginBand BottomMargin = null!;
       

        protected DevExpress.XtraReports.UI.DetailBand Detail = null!;
      
        protected XRLabel xrCopyright = null!;
        protected XRLabel xrLabel3 = null!;
        
        protected XRLine xrLine1 = null!;
        protected XRLine xrLine2 = null!;
        protected PageFooterBand PageFooter = null!;
        
        protected XRPageInfo xrPageInfo2 = null!;
        protected XRPageInfo xrPageInfo1 = null!;
        protected XRPictureBox xrPictureBox3 = null!;
        protected XRPictureBox xrPictureBox2 = null!;
        protected XRPictureBox xrPictureBox1 = null!;
        /// <summary>
        /// Despite its name this is the page header band; the report title text is in xrLabel3.
        /// </summary>
        protected PageHeaderBand xrReportName = null!;
        protected TopMarginBand TopMargin = null!;

        protected XRLabel xrClinicName = null!;
        protected XRPictureBox xrClinicLogo = null!;
        protected XRTable xrTable1 = null!;
        protected XRTableRow xrPhoneRow = null!;
        protected XRTableCell xrPhone = null!;
        protected XRTableRow xrTableRow2 = null!;
        protected XRTableCell xrEmail = null!;
        protected XRTableRow xrTableRow3 = null!;
        protected XRTableCell xrAddress = null!;
        protected XRTable xrTable2 = null!;
        protected XRTableRow xrTableRow4 = null!;
        protected XRTableCell xrReceiver = null!;

        #region Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        protected IContainer components = null!;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only disposes components when something assigned it.
            if (disposing && components is not null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls between BeginInit and EndInit; the top and bottom Margins equal the
        /// margin band heights, 27.08333 and 29.99996.
        /// </summary>
        protected void InitializeComponent()
        {
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrReportName = new PageHeaderBand();
            xrTable2 = new XRTable();
            xrTableRow4 = new XRTableRow();
            xrReceiver = new XRTableCell();
            xrPictureBox3 = new XRPictureBox();
            xrPictureBox2 = new XRPictureBox();
            xrPictureBox1 = new XRPictureBox();
            xrLine2 = new XRLine();
            xrLabel3 = new XRLabel();
            xrClinicName = new XRLabel();
            xrTable1 = new XRTable();
            xrPhoneRow = new XRTableRow();
            xrPhone = new XRTableCell();
            xrTableRow2 = new XRTableRow();
            xrEmail = new XRTableCell();
            xrTableRow3 = new XRTableRow();
            xrAddress = new XRTableCell();
            xrClinicLogo = new XRPictureBox();
            PageFooter = new PageFooterBand();
            xrLine1 = new XRLine();
            xrCopyright = new XRLabel();
            xrPageInfo2 = new XRPageInfo();
            xrPageInfo1 = new XRPageInfo();
            xrFooterStyle = new XRControlStyle();
            xrTitleStyle = new XRControlStyle();
            xrBodyStyle = new XRControlStyle();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 27.08333F;
            TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 29.99996F;
            BottomMargin.Name = "BottomMargin";
            // 
            // xrReportName
            // 
            xrReportName.Controls.AddRange(new XRControl[] {xrTable2, xrPictureBox3, xrPictureBox2, xrPictureBox1, xrLine2, xrLabel3, xrClinicName, xrTable1, xrClinicLogo});
            xrReportName.HeightF = 175.4167F;
            xrReportName.Name = "xrReportName";
            // 
            // xrTable2
            // 
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(427.9168F, 149.375F);
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow4 });
            xrTable2.SizeF = new System.Drawing.SizeF(252.0833F, 23.95833F);
            xrTable2.StylePriority.UseTextAlignment = false;
            xrTable2.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new XRTableCell[] { xrReceiver });
            xrTableRow4.Name = "xrTableRow4";
            xrTableRow4.Weight = 1D;
            // 
            // xrReceiver
            // 
            xrReceiver.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Bold);
            xrReceiver.Multiline = true;
            xrReceiver.Name = "xrReceiver";
            xrReceiver.StyleName = "xrBodyStyle";
            xrReceiver.StylePriority.UseFont = false;
            xrReceiver.StylePriority.UseTextAlignment = false;
            xrReceiver.Text = "ReportReceiver";
            xrReceiver.TextAlignment = TextAlignment.MiddleRight;
            xrReceiver.Weight = 1.5372315049731764D;
            // 
            // xrPictureBox3
            // 
            xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.ResourceManager.GetString("xrPictureBox3.ImageSource"));
            xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(10.00004F, 82.90283F);
            xrPictureBox3.Name = "xrPictureBox3";
            xrPictureBox3.SizeF = new System.Drawing.SizeF(22F, 22F);
            xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrPictureBox2
            // 
            xrPictureBox2.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.ResourceManager.GetString("xrPictureBox2.ImageSource"));
            xrPictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(10.00004F, 110.125F);
            xrPictureBox2.Name = "xrPictureBox2";
            xrPictureBox2.SizeF = new System.Drawing.SizeF(22F, 22F);
            xrPictureBox2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrPictureBox1
            // 
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.ResourceManager.GetString("xrPictureBox1.ImageSource"));
            xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(10.00004F, 138F);
            xrPictureBox1.Name = "xrPictureBox1";
            xrPictureBox1.SizeF = new System.Drawing.SizeF(22F, 22F);
            xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrLine2
            // 
            xrLine2.BorderWidth = 1F;
            xrLine2.ForeColor = System.Drawing.Color.Gray;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 173.3333F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new System.Drawing.SizeF(689.9999F, 2.083333F);
            xrLine2.StylePriority.UseBorderWidth = false;
            xrLine2.StylePriority.UseForeColor = false;
            // 
            // xrLabel3
            // 
            xrLabel3.Font = new DevExpress.Drawing.DXFont("Segoe UI Variable Display", 11F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(10.00004F, 35.08334F);
            xrLabel3.Multiline = true;
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            xrLabel3.SizeF = new System.Drawing.SizeF(342.5833F, 47.81949F);
            xrLabel3.StyleName = "xrTitleStyle";
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.Text = "Report Name";
            // 
            // xrClinicName
            // 
            xrClinicName.Font = new DevExpress.Drawing.DXFont("Segoe UI Variable Display", 16F, DevExpress.Drawing.DXFontStyle.Bold);
            xrClinicName.LocationFloat = new DevExpress.Utils.PointFloat(9.999974F, 10.00001F);
            xrClinicName.Multiline = true;
            xrClinicName.Name = "xrClinicName";
            xrClinicName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrClinicName.SizeF = new System.Drawing.SizeF(342.5833F, 25.08334F);
            xrClinicName.StyleName = "xrTitleStyle";
            xrClinicName.StylePriority.UseFont = false;
            xrClinicName.StylePriority.UseTextAlignment = false;
            xrClinicName.Text = "MS Clinic";
            xrClinicName.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrTable1
            // 
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(35.00004F, 82.90283F);
            xrTable1.Name = "xrTable1";
            xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrTable1.Rows.AddRange(new XRTableRow[] {xrPhoneRow, xrTableRow2, xrTableRow3});
            xrTable1.SizeF = new System.Drawing.SizeF(317.5832F, 81.66663F);
            xrTable1.StylePriority.UseTextAlignment = false;
            xrTable1.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrPhoneRow
            // 
            xrPhoneRow.Cells.AddRange(new XRTableCell[] {xrPhone});
            xrPhoneRow.Name = "xrPhoneRow";
            xrPhoneRow.Weight = 1D;
            // 
            // xrPhone
            // 
            xrPhone.Font = new DevExpress.Drawing.DXFont("Arial", 9.5F);
            xrPhone.Multiline = true;
            xrPhone.Name = "xrPhone";
            xrPhone.StyleName = "xrBodyStyle";
            xrPhone.StylePriority.UseFont = false;
            xrPhone.StylePriority.UseTextAlignment = false;
            xrPhone.Text = "xrPhone";
            xrPhone.TextAlignment = TextAlignment.TopLeft;
            xrPhone.Weight = 2.4388055258339634D;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] {xrEmail});
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            // 
            // xrEmail
            // 
            xrEmail.Font = new DevExpress.Drawing.DXFont("Arial", 9.5F);
            xrEmail.Multiline = true;
            xrEmail.Name = "xrEmail";
            xrEmail.StyleName = "xrBodyStyle";
            xrEmail.StylePriority.UseFont = false;
            xrEmail.StylePriority.UseTextAlignment = false;
            xrEmail.Text = "xrEmail";
            xrEmail.TextAlignment = TextAlignment.TopLeft;
            xrEmail.Weight = 2.4388055258339634D;
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new XRTableCell[] {xrAddress});
            xrTableRow3.Name = "xrTableRow3";
            xrTableRow3.Weight = 1D;
            // 
            // xrAddress
            // 
            xrAddress.Font = new DevExpress.Drawing.DXFont("Arial", 9.5F);
            xrAddress.Multiline = true;
            xrAddress.Name = "xrAddress";
            xrAddress.StyleName = "xrBodyStyle";
            xrAddress.StylePriority.UseFont = false;
            xrAddress.StylePriority.UseTextAlignment = false;
            xrAddress.Text = "xrAddress";
            xrAddress.TextAlignment = TextAlignment.TopLeft;
            xrAddress.Weight = 2.4388055258339634D;
            // 
            // xrClinicLogo
            // 
            xrClinicLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            xrClinicLogo.LocationFloat = new DevExpress.Utils.PointFloat(427.9168F, 10.00001F);
            xrClinicLogo.Name = "xrClinicLogo";
            xrClinicLogo.SizeF = new System.Drawing.SizeF(252.0833F, 127.3473F);
            xrClinicLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] {xrLine1, xrCopyright, xrPageInfo2, xrPageInfo1});
            PageFooter.HeightF = 37.91667F;
            PageFooter.Name = "PageFooter";
            // 
            // xrLine1
            // 
            xrLine1.ForeColor = System.Drawing.Color.Gray;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new System.Drawing.SizeF(689.9999F, 4.166668F);
            xrLine1.StylePriority.UseForeColor = false;
            // 
            // xrCopyright
            // 
            xrCopyright.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            xrCopyright.LocationFloat = new DevExpress.Utils.PointFloat(157F, 14.91667F);
            xrCopyright.Multiline = true;
            xrCopyright.Name = "xrCopyright";
            xrCopyright.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrCopyright.SizeF = new System.Drawing.SizeF(372.5833F, 23F);
            xrCopyright.StyleName = "xrFooterStyle";
            xrCopyright.StylePriority.UseFont = false;
            xrCopyright.StylePriority.UseTextAlignment = false;
            xrCopyright.Text = "xrCopyright";
            xrCopyright.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrPageInfo2
            // 
            xrPageInfo2.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(6.999969F, 14.91667F);
            xrPageInfo2.Name = "xrPageInfo2";
            xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo2.PageInfo = PageInfo.DateTime;
            xrPageInfo2.SizeF = new System.Drawing.SizeF(150F, 23F);
            xrPageInfo2.StyleName = "xrFooterStyle";
            xrPageInfo2.StylePriority.UseFont = false;
            xrPageInfo2.TextFormatString = "{0:MMMM d, yyyy}";
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(530F, 14.91667F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.SizeF = new System.Drawing.SizeF(150F, 23F);
            xrPageInfo1.StyleName = "xrFooterStyle";
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = TextAlignment.MiddleRight;
            xrPageInfo1.TextFormatString = "Page {0} of {1}";
            // 
            // xrFooterStyle
            // 
            xrFooterStyle.Font = new DevExpress.Drawing.DXFont("Calibri", 9F);
            xrFooterStyle.Name = "xrFooterStyle";
            xrFooterStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrFooterStyle.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrTitleStyle
            // 
            xrTitleStyle.Font = new DevExpress.Drawing.DXFont("Segoe UI Variable Display", 14.5F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTitleStyle.Name = "xrTitleStyle";
            xrTitleStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrBodyStyle
            // 
            xrBodyStyle.Font = new DevExpress.Drawing.DXFont("Tahoma", 9.5F);
            xrBodyStyle.Name = "xrBodyStyle";
            xrBodyStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrBodyStyle.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // Detail
            // 
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            // 
            // RptCompanyTemplateAllPageLogo
            // 
            Bands.AddRange(new Band[] { TopMargin, BottomMargin, Detail, xrReportName, PageFooter });
            Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            Margins = new DevExpress.Drawing.DXMargins(80F, 80F, 27.08333F, 29.99996F);
            StyleSheet.AddRange(new XRControlStyle[] { xrFooterStyle, xrTitleStyle, xrBodyStyle });
            Version = "22.2";
            Watermark.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            Watermark.TextTransparency = 60;
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
        #endregion
    }
}
