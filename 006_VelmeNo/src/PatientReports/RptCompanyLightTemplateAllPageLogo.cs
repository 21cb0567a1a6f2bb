/*
 * A DevExpress report layout for any row type puts the clinic name, logo, report title and date in
 * the page header and places email, phone and address lines with icons in the bottom margin. The
 * constructor builds the bands and then loads the icons. SetDataSource binds the rows, and
 * assigning _ReportTemplateData fills the clinic details into the header and footer controls.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Drawing;
using System.Runtime.CompilerServices;

namespace VelmeNo.PatientReports
{
	/// <summary>
	/// T is the row type of the sequence passed to SetDataSource.
	/// </summary>
	public class RptCompanyLightTemplateAllPageLogo<T> : XtraReport , IStreamReport<T>
	{
		/// <summary>
		/// Backing field that the _ReportTemplateData getter returns as last assigned.
		/// </summary>
		ReportTemplateData _reportData;
		protected DevExpress.XtraReports.UI.DetailBand Detail_template;
		protected DevExpress.XtraReports.UI.BottomMarginBand BottomMargin_template;
		protected DevExpress.XtraReports.UI.TopMarginBand topMarginBand1_template;
		protected System.ComponentModel.IContainer components_template;
		protected DevExpress.XtraReports.UI.CalculatedField FirstLetter_template;
		protected DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1_template;
		protected XRTable table4_template;
		protected XRTableRow xrTableRow1_template;
		protected XRTableCell xrTableCell2_template;
		protected XRTableCell xrTableCell3_template;
		protected DevExpress.XtraReports.UI.PageHeaderBand PageHeader_template;
		protected DevExpress.XtraReports.UI.XRTable xrTable1_template;
		protected DevExpress.XtraReports.UI.XRTableRow xrTableRow4_template;
		protected DevExpress.XtraReports.UI.XRTableCell xrTableCell16_template;
		protected DevExpress.XtraReports.UI.XRTableCell xrEmail_template;
		protected DevExpress.XtraReports.UI.XRTableCell xrTableCell13_template;
		protected DevExpress.XtraReports.UI.XRTableCell xrPhone_template;
		protected DevExpress.XtraReports.UI.XRTableCell xrTableCell18_template;
		protected DevExpress.XtraReports.UI.XRTableCell xrAddress_template;
		protected XRPictureBox xrPictureBox3_template;
		protected XRPictureBox xrPictureBox2_template;
		protected XRPictureBox xrPictureBox1_template;
		protected XRLine xrLine2_template;
		protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1_template;
		protected DevExpress.XtraReports.UI.XRLabel xrReportName_template;
		protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2_template;
		protected DevExpress.XtraReports.UI.XRPictureBox picClinicLogo_template;
		protected DevExpress.XtraReports.UI.XRLabel xrClinicName_template;
		private DevExpress.XtraReports.UI.XRControlStyle General_template;
		private DevExpress.XtraReports.UI.XRControlStyle TableHeaderStyle_template;
		private DevExpress.XtraReports.UI.XRControlStyle TableStyle_template;

		public RptCompanyLightTemplateAllPageLogo()
		{
			InitializeComponent();
			// The icon images are set after InitializeComponent because the picture boxes are
			// created there and are null before it runs.
			this.xrPictureBox1_template.ImageSource = new ImageSource("svg", VelmeNo.Properties.Resources.address_template_ImageSource);
			this.xrPictureBox2_template.ImageSource = new ImageSource("svg", VelmeNo.Properties.Resources.phone_template_ImageSource);
			this.xrPictureBox3_template.ImageSource = new ImageSource("svg", VelmeNo.Properties.Resources.mail_template_ImageSource);
		}

		public void SetDataSource(IEnumerable<T> dt)
		{
				// The sequence is only stored as DataSource, so it is not enumerated until the
				// report is built.
				DataSource = dt; 
			
		}

		public ReportTemplateData _ReportTemplateData
		{
			get { return _reportData; }
			// A null value sets the name, address, email and phone text to null, replacing the
			// designer placeholders, and hides the logo because the byte check fails.
			set
			{
				_reportData = value;
				xrClinicName_template.Text= value?.ClinicName;
				// Without logo bytes the picture box is hidden rather than printed empty at the
				// top right of the header.
				if (value?.ClinicLogoBytes != null)
					picClinicLogo_template.ImageSource = new ImageSource(value?.ClinicLogoBytes);
				else
					picClinicLogo_template.Visible = false;
				xrAddress_template.Text = value?.Address;
				xrEmail_template.Text = value?.Email;
				xrPhone_template.Text = value?.Phone;
			}
		}

		/// <summary>
		/// The designer container is disposed only on the disposing path; base.Dispose always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components_template != null)
				{
					components_template.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary>
		/// The report margins of 58.95832 and 93.76665 equal the top and bottom margin band
		/// heights. In the footer rule, the cell weights 0.6 and 6.4 split the width of 700 into
		/// about 60 and 640.
		/// </summary>
		private void InitializeComponent()
		{
			this.Detail_template = new DevExpress.XtraReports.UI.DetailBand();
			this.BottomMargin_template = new DevExpress.XtraReports.UI.BottomMarginBand();
			this.xrLine2_template = new DevExpress.XtraReports.UI.XRLine();
			this.xrTable1_template = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow4_template = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrTableCell16_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrPictureBox3_template = new DevExpress.XtraReports.UI.XRPictureBox();
			this.xrEmail_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell13_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrPictureBox2_template = new DevExpress.XtraReports.UI.XRPictureBox();
			this.xrPhone_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell18_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrPictureBox1_template = new DevExpress.XtraReports.UI.XRPictureBox();
			this.xrAddress_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.topMarginBand1_template = new DevExpress.XtraReports.UI.TopMarginBand();
			this.xrPageInfo1_template = new DevExpress.XtraReports.UI.XRPageInfo();
			this.General_template = new DevExpress.XtraReports.UI.XRControlStyle();
			this.TableHeaderStyle_template = new DevExpress.XtraReports.UI.XRControlStyle();
			this.TableStyle_template = new DevExpress.XtraReports.UI.XRControlStyle();
			this.FirstLetter_template = new DevExpress.XtraReports.UI.CalculatedField();
			this.ReportFooter1_template = new DevExpress.XtraReports.UI.ReportFooterBand();
			this.table4_template = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow1_template = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrTableCell2_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell3_template = new DevExpress.XtraReports.UI.XRTableCell();
			this.PageHeader_template = new DevExpress.XtraReports.UI.PageHeaderBand();
			this.xrReportName_template = new DevExpress.XtraReports.UI.XRLabel();
			this.xrPageInfo2_template = new DevExpress.XtraReports.UI.XRPageInfo();
			this.picClinicLogo_template = new DevExpress.XtraReports.UI.XRPictureBox();
			this.xrClinicName_template = new DevExpress.XtraReports.UI.XRLabel();
			((System.ComponentModel.ISupportInitialize)(this.xrTable1_template)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.table4_template)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// Detail_template
			// 
			this.Detail_template.BorderColor = System.Drawing.Color.White;
			this.Detail_template.Borders = DevExpress.XtraPrinting.BorderSide.Right;
			this.Detail_template.Font = new DevExpress.Drawing.DXFont("Tahoma", 8.25F);
			this.Detail_template.HeightF = 0F;
			this.Detail_template.Name = "Detail_template";
			this.Detail_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			this.Detail_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// BottomMargin_template
			// 
			this.BottomMargin_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine2_template,
            this.xrTable1_template});
			this.BottomMargin_template.HeightF = 93.76665F;
			this.BottomMargin_template.Name = "BottomMargin_template";
			this.BottomMargin_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			this.BottomMargin_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLine2_template
			// 
			this.xrLine2_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLine2_template.Name = "xrLine2_template";
			this.xrLine2_template.SizeF = new System.Drawing.SizeF(700F, 7.291667F);
			// 
			// xrTable1_template
			// 
			this.xrTable1_template.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
			this.xrTable1_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 7.291667F);
			this.xrTable1_template.Name = "xrTable1_template";
			this.xrTable1_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
			this.xrTable1_template.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4_template});
			this.xrTable1_template.SizeF = new System.Drawing.SizeF(700F, 21.875F);
			this.xrTable1_template.StylePriority.UseFont = false;
			this.xrTable1_template.StylePriority.UseTextAlignment = false;
			this.xrTable1_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableRow4_template
			// 
			this.xrTableRow4_template.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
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
			this.xrTableCell16_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPictureBox3_template});
			this.xrTableCell16_template.Multiline = true;
			this.xrTableCell16_template.Name = "xrTableCell16_template";
			this.xrTableCell16_template.Weight = 0.17857147216796876D;
			// 
			// xrPictureBox3_template
			// 
			this.xrPictureBox3_template.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleRight;
			this.xrPictureBox3_template.LocationFloat = new DevExpress.Utils.PointFloat(0.8333206F, 0F);
			this.xrPictureBox3_template.Name = "xrPictureBox3_template";
			this.xrPictureBox3_template.SizeF = new System.Drawing.SizeF(20F, 20F);
			this.xrPictureBox3_template.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
			// 
			// xrEmail_template
			// 
			this.xrEmail_template.Multiline = true;
			this.xrEmail_template.Name = "xrEmail_template";
			this.xrEmail_template.StylePriority.UseTextAlignment = false;
			this.xrEmail_template.Text = "contact@clinic.example";
			this.xrEmail_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrEmail_template.Weight = 1.8214285278320312D;
			// 
			// xrTableCell13_template
			// 
			this.xrTableCell13_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPictureBox2_template});
			this.xrTableCell13_template.Multiline = true;
			this.xrTableCell13_template.Name = "xrTableCell13_template";
			this.xrTableCell13_template.Weight = 0.17854286193847663D;
			// 
			// xrPictureBox2_template
			// 
			this.xrPictureBox2_template.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleRight;
			this.xrPictureBox2_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.874987F);
			this.xrPictureBox2_template.Name = "xrPictureBox2_template";
			this.xrPictureBox2_template.SizeF = new System.Drawing.SizeF(20F, 20F);
			this.xrPictureBox2_template.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
			// 
			// xrPhone_template
			// 
			this.xrPhone_template.Multiline = true;
			this.xrPhone_template.Name = "xrPhone_template";
			this.xrPhone_template.StylePriority.UseTextAlignment = false;
			this.xrPhone_template.Text = "000 000 000 0";
			this.xrPhone_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrPhone_template.Weight = 1.2003861454554965D;
			// 
			// xrTableCell18_template
			// 
			this.xrTableCell18_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPictureBox1_template});
			this.xrTableCell18_template.Multiline = true;
			this.xrTableCell18_template.Name = "xrTableCell18_template";
			this.xrTableCell18_template.Weight = 0.1785428537641253D;
			// 
			// xrPictureBox1_template
			// 
			this.xrPictureBox1_template.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleRight;
			this.xrPictureBox1_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.874987F);
			this.xrPictureBox1_template.Name = "xrPictureBox1_template";
			this.xrPictureBox1_template.SizeF = new System.Drawing.SizeF(20F, 20F);
			this.xrPictureBox1_template.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
			// 
			// xrAddress_template
			// 
			this.xrAddress_template.Multiline = true;
			this.xrAddress_template.Name = "xrAddress_template";
			this.xrAddress_template.StylePriority.UseTextAlignment = false;
			this.xrAddress_template.Text = "1 Sample Street, 0000 Sampletown";
			this.xrAddress_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrAddress_template.Weight = 2.442528138841902D;
			// 
			// topMarginBand1_template
			// 
			this.topMarginBand1_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo1_template});
			this.topMarginBand1_template.HeightF = 58.95832F;
			this.topMarginBand1_template.Name = "topMarginBand1_template";
			// 
			// xrPageInfo1_template
			// 
			this.xrPageInfo1_template.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
			this.xrPageInfo1_template.LocationFloat = new DevExpress.Utils.PointFloat(0.8333206F, 35.95832F);
			this.xrPageInfo1_template.Name = "xrPageInfo1_template";
			this.xrPageInfo1_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrPageInfo1_template.SizeF = new System.Drawing.SizeF(150F, 23F);
			this.xrPageInfo1_template.StylePriority.UseFont = false;
			this.xrPageInfo1_template.StylePriority.UseTextAlignment = false;
			this.xrPageInfo1_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrPageInfo1_template.TextFormatString = "Page {0} of {1}";
			// 
			// General_template
			// 
			this.General_template.Font = new DevExpress.Drawing.DXFont("Arial", 10F);
			this.General_template.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(66)))), ((int)(((byte)(82)))));
			this.General_template.Name = "General_template";
			// 
			// TableHeaderStyle_template
			// 
			this.TableHeaderStyle_template.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(237))))); this.TableHeaderStyle_template.Font = new DevExpress.Drawing.DXFont("Arial", 9.0F, DevExpress.Drawing.DXFontStyle.Bold);
			this.TableHeaderStyle_template.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(66)))), ((int)(((byte)(82)))));
			this.TableHeaderStyle_template.Name = "TableHeaderStyle_template";
			this.TableHeaderStyle_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
			// 
			// TableStyle_template
			// 
			this.TableStyle_template.BackColor = System.Drawing.Color.Transparent;
			this.TableStyle_template.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(237))))); this.TableStyle_template.Borders = DevExpress.XtraPrinting.BorderSide.Top; this.TableStyle_template.BorderWidth = 1F;
			this.TableStyle_template.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
			this.TableStyle_template.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(66)))), ((int)(((byte)(82)))));
			this.TableStyle_template.Name = "TableStyle_template";
			this.TableStyle_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
			// 
			// FirstLetter_template
			// 
			this.FirstLetter_template.Expression = "Substring([Name], 0, 1)";
			this.FirstLetter_template.Name = "FirstLetter_template";
			// 
			// ReportFooter1_template
			// 
			this.ReportFooter1_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.table4_template});
			this.ReportFooter1_template.HeightF = 2F;
			this.ReportFooter1_template.Name = "ReportFooter1_template";
			// 
			// table4_template
			// 
			this.table4_template.Borders = DevExpress.XtraPrinting.BorderSide.Top;
			this.table4_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.table4_template.Name = "table4_template";
			this.table4_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
			this.table4_template.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1_template});
			this.table4_template.SizeF = new System.Drawing.SizeF(700.0001F, 2F);
			this.table4_template.StylePriority.UseBorders = false;
			// 
			// xrTableRow1_template
			// 
			this.xrTableRow1_template.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell2_template,
            this.xrTableCell3_template});
			this.xrTableRow1_template.Name = "xrTableRow1_template";
			this.xrTableRow1_template.Weight = 1D;
			// 
			// xrTableCell2_template
			// 
			this.xrTableCell2_template.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(227)))), ((int)(((byte)(128)))));
			this.xrTableCell2_template.Multiline = true;
			this.xrTableCell2_template.Name = "xrTableCell2_template";
			this.xrTableCell2_template.StylePriority.UseBorderColor = false;
			this.xrTableCell2_template.Weight = 0.5999999618530274D;
			// 
			// xrTableCell3_template
			// 
			this.xrTableCell3_template.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(237))))); this.xrTableCell3_template.Multiline = true;
			this.xrTableCell3_template.Name = "xrTableCell3_template";
			this.xrTableCell3_template.StylePriority.UseBorderColor = false;
			this.xrTableCell3_template.Weight = 6.400000648498535D;
			// 
			// PageHeader_template
			// 
			this.PageHeader_template.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrReportName_template,
            this.xrPageInfo2_template,
            this.picClinicLogo_template,
            this.xrClinicName_template});
			this.PageHeader_template.HeightF = 120.6667F;
			this.PageHeader_template.Name = "PageHeader_template";
			// 
			// xrReportName_template
			// 
			this.xrReportName_template.BorderColor = System.Drawing.Color.Transparent;
			this.xrReportName_template.Font = new DevExpress.Drawing.DXFont("Arial", 16F, DevExpress.Drawing.DXFontStyle.Bold);
			this.xrReportName_template.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(66)))), ((int)(((byte)(82)))));
			this.xrReportName_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 51.52559F);
			this.xrReportName_template.Name = "xrReportName_template";
			this.xrReportName_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrReportName_template.SizeF = new System.Drawing.SizeF(414.625F, 33.41667F);
			this.xrReportName_template.StylePriority.UseBorderColor = false;
			this.xrReportName_template.StylePriority.UseFont = false;
			this.xrReportName_template.StylePriority.UseForeColor = false;
			this.xrReportName_template.StylePriority.UsePadding = false;
			this.xrReportName_template.Text = "Patient List";
			this.xrReportName_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrPageInfo2_template
			// 
			this.xrPageInfo2_template.Font = new DevExpress.Drawing.DXFont("Tahoma", 8.25F);
			this.xrPageInfo2_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 93.62279F);
			this.xrPageInfo2_template.Name = "xrPageInfo2_template";
			this.xrPageInfo2_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrPageInfo2_template.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
			this.xrPageInfo2_template.SizeF = new System.Drawing.SizeF(96F, 16F);
			this.xrPageInfo2_template.StylePriority.UsePadding = false;
			this.xrPageInfo2_template.StylePriority.UseTextAlignment = false;
			this.xrPageInfo2_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrPageInfo2_template.TextFormatString = "{0:d}";
			// 
			// picClinicLogo_template
			// 
			this.picClinicLogo_template.LocationFloat = new DevExpress.Utils.PointFloat(531.6504F, 10.00001F);
			this.picClinicLogo_template.Name = "picClinicLogo_template";
			this.picClinicLogo_template.SizeF = new System.Drawing.SizeF(158.3496F, 84.94225F);
			this.picClinicLogo_template.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
			this.picClinicLogo_template.StylePriority.UsePadding = false;
			// 
			// xrClinicName_template
			// 
			this.xrClinicName_template.BorderColor = System.Drawing.Color.Transparent;
			this.xrClinicName_template.Font = new DevExpress.Drawing.DXFont("Arial", 21F, DevExpress.Drawing.DXFontStyle.Bold);
			this.xrClinicName_template.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(66)))), ((int)(((byte)(82)))));
			this.xrClinicName_template.LocationFloat = new DevExpress.Utils.PointFloat(0F, 18.10892F);
			this.xrClinicName_template.Name = "xrClinicName_template";
			this.xrClinicName_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrClinicName_template.SizeF = new System.Drawing.SizeF(414.625F, 33.41667F);
			this.xrClinicName_template.StylePriority.UseBorderColor = false;
			this.xrClinicName_template.StylePriority.UseFont = false;
			this.xrClinicName_template.StylePriority.UseForeColor = false;
			this.xrClinicName_template.StylePriority.UsePadding = false;
			this.xrClinicName_template.Text = "Clinic name";
			this.xrClinicName_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// Product
			// 
			this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail_template,
            this.BottomMargin_template,
            this.topMarginBand1_template,
            this.ReportFooter1_template,
            this.PageHeader_template});
			this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.FirstLetter_template});
			this.DisplayName = "Product List";
			this.Margins = new DevExpress.Drawing.DXMargins(75F, 75F, 58.95832F, 93.76665F);
			this.ShowPreviewMarginLines = false; this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.General_template,
            this.TableHeaderStyle_template,
            this.TableStyle_template});
			this.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.Version = "22.2";
			((System.ComponentModel.ISupportInitialize)(this.xrTable1_template)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.table4_template)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}



		#endregion
	}
}
