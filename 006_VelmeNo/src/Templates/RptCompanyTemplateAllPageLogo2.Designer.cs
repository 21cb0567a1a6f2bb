#pragma warning disable CS0108
using DevExpress.XtraReports.UI;

namespace VelmeNo.Templates;

partial class RptCompanyTemplateAllPageLogo2<T>
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    protected System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    protected void InitializeComponent()
    {
        this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
        this.xrCopyright = new DevExpress.XtraReports.UI.XRLabel();
        this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
        this.xrReportName = new DevExpress.XtraReports.UI.PageHeaderBand();
        this.lReportName = new DevExpress.XtraReports.UI.XRLabel();
        this.lReceiver = new DevExpress.XtraReports.UI.XRLabel();
        this.xrClinicName = new DevExpress.XtraReports.UI.XRLabel();
        this.xrClinicLogo = new DevExpress.XtraReports.UI.XRPictureBox();
        this.lPhone = new DevExpress.XtraReports.UI.PageFooterBand();
        this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
        this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
        this.xrPictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
        this.xrPictureBox2 = new DevExpress.XtraReports.UI.XRPictureBox();
        this.xrPhone = new DevExpress.XtraReports.UI.XRLabel();
        this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
        this.xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
        this.lAddress = new DevExpress.XtraReports.UI.XRLabel();
        this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
        this.xrFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
        this.xrTitleStyle = new DevExpress.XtraReports.UI.XRControlStyle();
        this.xrBodyStyle = new DevExpress.XtraReports.UI.XRControlStyle();
        this.Detail = new DevExpress.XtraReports.UI.DetailBand();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        // 
        // TopMargin
        // 
        this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrCopyright});
        this.TopMargin.HeightF = 3.833334F;
        this.TopMargin.Name = "TopMargin";
        // 
        // xrCopyright
        // 
        this.xrCopyright.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this.xrCopyright.Multiline = true;
        this.xrCopyright.Name = "xrCopyright";
        this.xrCopyright.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this.xrCopyright.SizeF = new System.Drawing.SizeF(244.4583F, 2.000007F);
        this.xrCopyright.StyleName = "xrFooterStyle";
        this.xrCopyright.StylePriority.UseTextAlignment = false;
        this.xrCopyright.Text = "xrCopyright";
        this.xrCopyright.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        // 
        // BottomMargin
        // 
        this.BottomMargin.HeightF = 0F;
        this.BottomMargin.Name = "BottomMargin";
        // 
        // xrReportName
        // 
        this.xrReportName.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lReportName,
            this.lReceiver});
        this.xrReportName.HeightF = 127.8333F;
        this.xrReportName.Name = "xrReportName";
        // 
        // lReportName
        // 
        this.lReportName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(142)))), ((int)(((byte)(158)))));
        this.lReportName.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
        this.lReportName.BorderWidth = 2F;
        this.lReportName.Font = new DevExpress.Drawing.DXFont("Tahoma", 14.25F);
        this.lReportName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(142)))), ((int)(((byte)(158)))));
        this.lReportName.LocationFloat = new DevExpress.Utils.PointFloat(58.95831F, 32.50001F);
        this.lReportName.Name = "lReportName";
        this.lReportName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this.lReportName.SizeF = new System.Drawing.SizeF(628F, 28F);
        this.lReportName.Text = "Customer list with order information";
        this.lReportName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;

        // lReceiver
        // 
        this.lReceiver.Font = new DevExpress.Drawing.DXFont("Tahoma", 8.25F);
        this.lReceiver.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(142)))), ((int)(((byte)(158)))));
        this.lReceiver.LocationFloat = new DevExpress.Utils.PointFloat(58.95831F, 60.50002F);
        this.lReceiver.Name = "lReceiver";
        this.lReceiver.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this.lReceiver.SizeF = new System.Drawing.SizeF(628F, 16F);
        this.lReceiver.Text = "Orders with purchase dates from [?dateRangeParameter_Start!d] to [?dateRangeParameter_End!d]";
        this.lReceiver.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        // 
        // xrClinicName
        // 
        this.xrClinicName.Font = new DevExpress.Drawing.DXFont("Arial Black", 10F);
        this.xrClinicName.LocationFloat = new DevExpress.Utils.PointFloat(292.2918F, 24.04172F);
        this.xrClinicName.Multiline = true;
        this.xrClinicName.Name = "xrClinicName";
        this.xrClinicName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this.xrClinicName.SizeF = new System.Drawing.SizeF(229.5832F, 25.08334F);
        this.xrClinicName.StyleName = "xrTitleStyle";
        this.xrClinicName.StylePriority.UseFont = false;
        this.xrClinicName.StylePriority.UseTextAlignment = false;
        this.xrClinicName.Text = "MS Clinic";
        this.xrClinicName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // xrClinicLogo
        // 
        this.xrClinicLogo.AnchorHorizontal = DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right;
        this.xrClinicLogo.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Bottom;
        this.xrClinicLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
        this.xrClinicLogo.LocationFloat = new DevExpress.Utils.PointFloat(537.5F, 4.166667F);
        this.xrClinicLogo.Name = "xrClinicLogo";
        this.xrClinicLogo.SizeF = new System.Drawing.SizeF(212.5F, 113.5419F);
        this.xrClinicLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
        // 
        // lPhone
        // 
        this.lPhone.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo1,
            this.xrPageInfo2,
            this.xrClinicLogo,
            this.xrPictureBox3,
            this.xrPictureBox2,
            this.xrPhone,
            this.xrLabel7,
            this.xrPictureBox1,
            this.lAddress,
            this.xrClinicName,
            this.xrLine1});
        this.lPhone.Font = new DevExpress.Drawing.DXFont("Arial", 10F);
        this.lPhone.HeightF = 152.917F;
        this.lPhone.Name = "lPhone";
        this.lPhone.StylePriority.UseFont = false;
        // 
        // xrPageInfo1
        // 
        this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(28.00001F, 113.4586F);
        this.xrPageInfo1.Name = "xrPageInfo1";
        this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this.xrPageInfo1.SizeF = new System.Drawing.SizeF(95.83333F, 23F);
        this.xrPageInfo1.StyleName = "xrFooterStyle";
        this.xrPageInfo1.StylePriority.UseTextAlignment = false;
        this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        this.xrPageInfo1.TextFormatString = "Page {0} of {1}";
        // 
        // xrPageInfo2
        // 
        this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(123.8333F, 113.4586F);
        this.xrPageInfo2.Name = "xrPageInfo2";
        this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this.xrPageInfo2.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
        this.xrPageInfo2.SizeF = new System.Drawing.SizeF(120.6249F, 23F);
        this.xrPageInfo2.StyleName = "xrFooterStyle";
        this.xrPageInfo2.TextFormatString = "{0:MMMM d, yyyy}";
        // 
        // xrPictureBox3
        // 
        this.xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(28.00001F, 21.12506F);
        this.xrPictureBox3.Name = "xrPictureBox3";
        this.xrPictureBox3.SizeF = new System.Drawing.SizeF(28F, 28F);
        this.xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
        // 
        // xrPictureBox2
        // 
        this.xrPictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(28.00001F, 57.5834F);
        this.xrPictureBox2.Name = "xrPictureBox2";
        this.xrPictureBox2.SizeF = new System.Drawing.SizeF(28F, 28F);
        this.xrPictureBox2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
        // 
        // xrPhone
        // 
        this.xrPhone.Font = new DevExpress.Drawing.DXFont("Arial", 10F);
        this.xrPhone.LocationFloat = new DevExpress.Utils.PointFloat(56.00001F, 28.81257F);
        this.xrPhone.Multiline = true;
        this.xrPhone.Name = "xrPhone";
        this.xrPhone.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.xrPhone.SizeF = new System.Drawing.SizeF(208.1249F, 17.39582F);
        this.xrPhone.StyleName = "xrBodyStyle";
        this.xrPhone.StylePriority.UseFont = false;
        this.xrPhone.StylePriority.UsePadding = false;
        this.xrPhone.StylePriority.UseTextAlignment = false;
        this.xrPhone.Text = "xrPhone";
        this.xrPhone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // xrLabel7
        // 
        this.xrLabel7.Font = new DevExpress.Drawing.DXFont("Arial", 10F);
        this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(56.00001F, 57.66671F);
        this.xrLabel7.Multiline = true;
        this.xrLabel7.Name = "xrLabel7";
        this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.xrLabel7.SizeF = new System.Drawing.SizeF(208.1249F, 17.39582F);
        this.xrLabel7.StyleName = "xrBodyStyle";
        this.xrLabel7.StylePriority.UseFont = false;
        this.xrLabel7.StylePriority.UsePadding = false;
        this.xrLabel7.StylePriority.UseTextAlignment = false;
        this.xrLabel7.Text = "xrEmail";
        this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // xrPictureBox1
        // 
        this.xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(264.2917F, 24.04172F);
        this.xrPictureBox1.Name = "xrPictureBox1";
        this.xrPictureBox1.SizeF = new System.Drawing.SizeF(28F, 28F);
        this.xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
        // 
        // lAddress
        // 
        this.lAddress.Font = new DevExpress.Drawing.DXFont("Arial", 10F);
        this.lAddress.LocationFloat = new DevExpress.Utils.PointFloat(292.2918F, 49.12507F);
        this.lAddress.Multiline = true;
        this.lAddress.Name = "lAddress";
        this.lAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.lAddress.SizeF = new System.Drawing.SizeF(229.5832F, 28.85413F);
        this.lAddress.StyleName = "xrBodyStyle";
        this.lAddress.StylePriority.UseFont = false;
        this.lAddress.StylePriority.UsePadding = false;
        this.lAddress.StylePriority.UseTextAlignment = false;
        this.lAddress.Text = "xrAddress";
        this.lAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // xrLine1
        // 
        this.xrLine1.ForeColor = System.Drawing.Color.Gray;
        this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this.xrLine1.Name = "xrLine1";
        this.xrLine1.SizeF = new System.Drawing.SizeF(750F, 4.166668F);
        this.xrLine1.StylePriority.UseForeColor = false;
        // 
        // xrFooterStyle
        // 
        this.xrFooterStyle.Font = new DevExpress.Drawing.DXFont("Calibri", 9F);
        this.xrFooterStyle.Name = "xrFooterStyle";
        this.xrFooterStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.xrFooterStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // xrTitleStyle
        // 
        this.xrTitleStyle.Font = new DevExpress.Drawing.DXFont("Segoe UI Variable Display", 14.5F, DevExpress.Drawing.DXFontStyle.Bold);
        this.xrTitleStyle.Name = "xrTitleStyle";
        this.xrTitleStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        // 
        // xrBodyStyle
        // 
        this.xrBodyStyle.Font = new DevExpress.Drawing.DXFont("Tahoma", 9.5F);
        this.xrBodyStyle.Name = "xrBodyStyle";
        this.xrBodyStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        this.xrBodyStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // Detail
        // 
        this.Detail.HeightF = 0F;
        this.Detail.Name = "Detail";
        // 
        // RptCompanyTemplateAllPageLogo2
        // 
        this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin, this.BottomMargin, this.Detail, this.xrReportName, this.lPhone});
        this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75f);
        this.Margins = new DevExpress.Drawing.DXMargins(50F, 50F, 3.833334F, 0F);
        this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrFooterStyle,
            this.xrTitleStyle,
            this.xrBodyStyle});
        this.Version = "22.2";
        this.Watermark.Text = "Demo version";
        this.Watermark.TextTransparency = 82;
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }

    #endregion

    protected DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    protected DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    protected DevExpress.XtraReports.UI.PageHeaderBand xrReportName;
    protected DevExpress.XtraReports.UI.XRLabel xrClinicName;
    protected DevExpress.XtraReports.UI.XRPictureBox xrClinicLogo;
    protected DevExpress.XtraReports.UI.PageFooterBand lPhone;
    protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
    protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
    protected DevExpress.XtraReports.UI.XRLabel xrCopyright;
    protected DevExpress.XtraReports.UI.XRLine xrLine1;
    protected DevExpress.XtraReports.UI.DetailBand Detail;
    protected DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
    protected DevExpress.XtraReports.UI.XRPictureBox xrPictureBox2;
    protected DevExpress.XtraReports.UI.XRLabel xrPhone;
    protected DevExpress.XtraReports.UI.XRLabel xrLabel7;
    protected DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
    protected DevExpress.XtraReports.UI.XRLabel lAddress;
    protected DevExpress.XtraReports.UI.XRLabel lReportName;
    protected DevExpress.XtraReports.UI.XRLabel lReceiver;

    protected XRControlStyle xrFooterStyle;

    protected XRControlStyle xrTitleStyle;
    protected XRControlStyle xrBodyStyle;
}
