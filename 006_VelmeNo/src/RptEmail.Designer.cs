using System.Drawing;
using DevExpress.XtraReports.UI;

namespace VelmeNo
{
    partial class RptEmail
    {
        protected XRRichText xrBody_template2;
        protected XRLabel xrSubject_template2;
        protected XRPageInfo xrPageInfo1_template;
        protected XRLine xrLine2_template2;
        protected XRPageInfo xrPageInfo2_template;
        protected XRLabel xrClinicName_template;
        protected DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        protected DevExpress.XtraReports.UI.TopMarginBand TopMargin_template2;
        protected DevExpress.XtraReports.UI.BottomMarginBand BottomMargin_template2;
        protected DevExpress.XtraReports.UI.DetailBand Detail_template2;
        private XRControlStyle xrControlStyle1_template2;
        private System.ComponentModel.IContainer components = null;

        #region Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptEmail));
            this.TopMargin_template2 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xrPageInfo2_template = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrPageInfo1_template = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrClinicName_template = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine2_template2 = new DevExpress.XtraReports.UI.XRLine();
            this.BottomMargin_template2 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail_template2 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrAttachmentLable = new DevExpress.XtraReports.UI.XRLabel();
            this.xrSendTime = new DevExpress.XtraReports.UI.XRLabel();
            this.xrSendDate = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowFrom = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowTo = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowCC = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowBCC = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrBody_template2 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrSubject_template2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrControlStyle1_template2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.xrSubreport1 = new DevExpress.XtraReports.UI.XRSubreport();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrBody_template2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin_template2
            // 
            this.TopMargin_template2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo2_template,
            this.xrPageInfo1_template,
            this.xrClinicName_template,
            this.xrLine2_template2});
            this.TopMargin_template2.HeightF = 76.45834F;
            this.TopMargin_template2.Name = "TopMargin_template2";
            // 
            // xrPageInfo2_template
            // 
            this.xrPageInfo2_template.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            this.xrPageInfo2_template.LocationFloat = new DevExpress.Utils.PointFloat(602.9583F, 44.08334F);
            this.xrPageInfo2_template.Name = "xrPageInfo2_template";
            this.xrPageInfo2_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2_template.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo2_template.SizeF = new System.Drawing.SizeF(97.04181F, 26.125F);
            this.xrPageInfo2_template.StylePriority.UseFont = false;
            this.xrPageInfo2_template.StylePriority.UsePadding = false;
            this.xrPageInfo2_template.StylePriority.UseTextAlignment = false;
            this.xrPageInfo2_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrPageInfo2_template.TextFormatString = "{0:d}";
            // 
            // xrPageInfo1_template
            // 
            this.xrPageInfo1_template.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrPageInfo1_template.LocationFloat = new DevExpress.Utils.PointFloat(1.041626F, 44.08334F);
            this.xrPageInfo1_template.Name = "xrPageInfo1_template";
            this.xrPageInfo1_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1_template.SizeF = new System.Drawing.SizeF(115.0833F, 26.125F);
            this.xrPageInfo1_template.StylePriority.UseFont = false;
            this.xrPageInfo1_template.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrPageInfo1_template.TextFormatString = "{0} of {1}";
            // 
            // xrClinicName_template
            // 
            this.xrClinicName_template.BorderColor = System.Drawing.Color.Transparent;
            this.xrClinicName_template.Font = new DevExpress.Drawing.DXFont("", 11F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrClinicName_template.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(66)))), ((int)(((byte)(82)))));
            this.xrClinicName_template.LocationFloat = new DevExpress.Utils.PointFloat(116.1249F, 44.08334F);
            this.xrClinicName_template.Name = "xrClinicName_template";
            this.xrClinicName_template.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrClinicName_template.SizeF = new System.Drawing.SizeF(486.8333F, 26.125F);
            this.xrClinicName_template.StylePriority.UseBorderColor = false;
            this.xrClinicName_template.StylePriority.UseFont = false;
            this.xrClinicName_template.StylePriority.UseForeColor = false;
            this.xrClinicName_template.StylePriority.UsePadding = false;
            this.xrClinicName_template.StylePriority.UseTextAlignment = false;
            this.xrClinicName_template.Text = "[CompanyName]";
            this.xrClinicName_template.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLine2_template2
            // 
            this.xrLine2_template2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 70.20834F);
            this.xrLine2_template2.Name = "xrLine2_template2";
            this.xrLine2_template2.SizeF = new System.Drawing.SizeF(698.9583F, 6.25F);
            // 
            // BottomMargin_template2
            // 
            this.BottomMargin_template2.HeightF = 76.04166F;
            this.BottomMargin_template2.Name = "BottomMargin_template2";
            // 
            // Detail_template2
            // 
            this.Detail_template2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrAttachmentLable,
            this.xrSubreport1,
            this.xrSendTime,
            this.xrSendDate,
            this.xrTable1,
            this.xrLine1,
            this.xrBody_template2,
            this.xrSubject_template2});
            this.Detail_template2.HeightF = 253.5416F;
            this.Detail_template2.Name = "Detail_template2";
            this.Detail_template2.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.Detail_template2_BeforePrint);
            // 
            // xrAttachmentLable
            // 
            this.xrAttachmentLable.ForeColor = System.Drawing.Color.DarkGray;
            this.xrAttachmentLable.LocationFloat = new DevExpress.Utils.PointFloat(9.999974F, 163.8334F);
            this.xrAttachmentLable.Multiline = true;
            this.xrAttachmentLable.Name = "xrAttachmentLable";
            this.xrAttachmentLable.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrAttachmentLable.SizeF = new System.Drawing.SizeF(81.25F, 23F);
            this.xrAttachmentLable.StylePriority.UseForeColor = false;
            this.xrAttachmentLable.StylePriority.UseTextAlignment = false;
            this.xrAttachmentLable.Text = "Attachment:";
            this.xrAttachmentLable.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrSendTime
            // 
            this.xrSendTime.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            this.xrSendTime.ForeColor = System.Drawing.Color.DimGray;
            this.xrSendTime.LocationFloat = new DevExpress.Utils.PointFloat(565.6255F, 16.99999F);
            this.xrSendTime.Multiline = true;
            this.xrSendTime.Name = "xrSendTime";
            this.xrSendTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrSendTime.SizeF = new System.Drawing.SizeF(133.3328F, 17F);
            this.xrSendTime.StylePriority.UseFont = false;
            this.xrSendTime.StylePriority.UseForeColor = false;
            this.xrSendTime.StylePriority.UseTextAlignment = false;
            this.xrSendTime.Text = "[SendDate! dddd, h:mm tt]";
            this.xrSendTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrSendTime.TextFormatString = "{0:dddd h:mm tt}";
            // 
            // xrSendDate
            // 
            this.xrSendDate.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            this.xrSendDate.ForeColor = System.Drawing.Color.DimGray;
            this.xrSendDate.LocationFloat = new DevExpress.Utils.PointFloat(565.6255F, 0F);
            this.xrSendDate.Multiline = true;
            this.xrSendDate.Name = "xrSendDate";
            this.xrSendDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrSendDate.SizeF = new System.Drawing.SizeF(133.3328F, 17F);
            this.xrSendDate.StylePriority.UseFont = false;
            this.xrSendDate.StylePriority.UseForeColor = false;
            this.xrSendDate.StylePriority.UseTextAlignment = false;
            this.xrSendDate.Text = "[SendDate!d MMMM, yyyy]";
            this.xrSendDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrSendDate.TextFormatString = "{0:MMMM d, yyyy}";
            // 
            // xrTable1
            // 
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(9.999974F, 51.83336F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowFrom,
            this.xrTableRowTo,
            this.xrTableRowCC,
            this.xrTableRowBCC});
            this.xrTable1.SizeF = new System.Drawing.SizeF(678.1252F, 112F);
            // 
            // xrTableRowFrom
            // 
            this.xrTableRowFrom.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableRowFrom.Name = "xrTableRowFrom";
            this.xrTableRowFrom.StylePriority.UseTextAlignment = false;
            this.xrTableRowFrom.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableRowFrom.Weight = 1;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.CanShrink = true;
            this.xrTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            this.xrTableCell2.ForeColor = System.Drawing.Color.DarkGray;
            this.xrTableCell2.Multiline = true;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.StylePriority.UseForeColor = false;
            this.xrTableCell2.Text = "From:";
            this.xrTableCell2.Weight = 0.19539077755200762;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.CanShrink = true;
            this.xrTableCell3.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell3.ForeColor = System.Drawing.Color.DimGray;
            this.xrTableCell3.Multiline = true;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.StylePriority.UseForeColor = false;
            this.xrTableCell3.Text = "[FromName]";
            this.xrTableCell3.Weight = 2.804610302409479;
            // 
            // xrTableRowTo
            // 
            this.xrTableRowTo.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell4});
            this.xrTableRowTo.Name = "xrTableRowTo";
            this.xrTableRowTo.StylePriority.UseTextAlignment = false;
            this.xrTableRowTo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableRowTo.Weight = 1;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.CanShrink = true;
            this.xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            this.xrTableCell1.ForeColor = System.Drawing.Color.DarkGray;
            this.xrTableCell1.Multiline = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.StylePriority.UseForeColor = false;
            this.xrTableCell1.Text = "To:";
            this.xrTableCell1.Weight = 0.19539077755200762;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.CanShrink = true;
            this.xrTableCell4.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell4.ForeColor = System.Drawing.Color.DimGray;
            this.xrTableCell4.Multiline = true;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.StylePriority.UseForeColor = false;
            this.xrTableCell4.Text = "[ToNameListStr]";
            this.xrTableCell4.Weight = 2.804610302409479;
            // 
            // xrTableRowCC
            // 
            this.xrTableRowCC.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell5,
            this.xrTableCell6});
            this.xrTableRowCC.Name = "xrTableRowCC";
            this.xrTableRowCC.StylePriority.UseTextAlignment = false;
            this.xrTableRowCC.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableRowCC.Weight = 1;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.CanShrink = true;
            this.xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            this.xrTableCell5.ForeColor = System.Drawing.Color.DarkGray;
            this.xrTableCell5.Multiline = true;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.StylePriority.UseForeColor = false;
            this.xrTableCell5.Text = "CC:";
            this.xrTableCell5.Weight = 0.19539077755200762;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.CanShrink = true;
            this.xrTableCell6.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell6.ForeColor = System.Drawing.Color.DimGray;
            this.xrTableCell6.Multiline = true;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseFont = false;
            this.xrTableCell6.StylePriority.UseForeColor = false;
            this.xrTableCell6.Text = "[CCListStr]";
            this.xrTableCell6.Weight = 2.804610302409479;
            // 
            // xrTableRowBCC
            // 
            this.xrTableRowBCC.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell8});
            this.xrTableRowBCC.Name = "xrTableRowBCC";
            this.xrTableRowBCC.StylePriority.UseTextAlignment = false;
            this.xrTableRowBCC.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableRowBCC.Weight = 1;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.CanShrink = true;
            this.xrTableCell7.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            this.xrTableCell7.ForeColor = System.Drawing.Color.DarkGray;
            this.xrTableCell7.Multiline = true;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseFont = false;
            this.xrTableCell7.StylePriority.UseForeColor = false;
            this.xrTableCell7.Text = "BCC:";
            this.xrTableCell7.Weight = 0.19539077755200762;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.CanShrink = true;
            this.xrTableCell8.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell8.ForeColor = System.Drawing.Color.DimGray;
            this.xrTableCell8.Multiline = true;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseFont = false;
            this.xrTableCell8.StylePriority.UseForeColor = false;
            this.xrTableCell8.Text = "[BCCListStr]";
            this.xrTableCell8.Weight = 2.804610302409479;
            // 
            // xrLine1
            // 
            this.xrLine1.ForeColor = System.Drawing.Color.Silver;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(1.042366F, 209.7082F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(698.9583F, 6.25F);
            this.xrLine1.StylePriority.UseForeColor = false;
            // 
            // xrBody_template2
            // 
            this.xrBody_template2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Rtf", "[RichTextBody]")});
            this.xrBody_template2.Font = new DevExpress.Drawing.DXFont("Segoe UI", 10F);
            this.xrBody_template2.LocationFloat = new DevExpress.Utils.PointFloat(10.00055F, 230.5416F);
            this.xrBody_template2.Name = "xrBody_template2";
            this.xrBody_template2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrBody_template2.SerializableRtfString = resources.GetString("xrBody_template2.SerializableRtfString");
            this.xrBody_template2.SizeF = new System.Drawing.SizeF(678.1249F, 23F);
            // 
            // xrSubject_template2
            // 
            this.xrSubject_template2.Font = new DevExpress.Drawing.DXFont("Arial", 15F);
            this.xrSubject_template2.LocationFloat = new DevExpress.Utils.PointFloat(9.999974F, 10.00001F);
            this.xrSubject_template2.Multiline = true;
            this.xrSubject_template2.Name = "xrSubject_template2";
            this.xrSubject_template2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrSubject_template2.SizeF = new System.Drawing.SizeF(555.6256F, 23F);
            this.xrSubject_template2.StylePriority.UseFont = false;
            this.xrSubject_template2.StylePriority.UseTextAlignment = false;
            this.xrSubject_template2.Text = "[Subject]";
            this.xrSubject_template2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrControlStyle1_template2
            // 
            this.xrControlStyle1_template2.Font = new DevExpress.Drawing.DXFont("Segoe UI", 10F);
            this.xrControlStyle1_template2.Name = "xrControlStyle1_template2";
            this.xrControlStyle1_template2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(RptEmail.FollowUpRptStruct);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // xrSubreport1
            // 
            this.xrSubreport1.LocationFloat = new DevExpress.Utils.PointFloat(91.24998F, 163.8334F);
            this.xrSubreport1.Name = "xrSubreport1";
            this.xrSubreport1.ReportSource = new RptTokenList();
            this.xrSubreport1.SizeF = new System.Drawing.SizeF(596.8752F, 22.99998F);
            // 
            // RptEmail
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin_template2,
            this.BottomMargin_template2,
            this.Detail_template2});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(73F, 77F, 76.45834F, 76.04166F);
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1_template2});
            this.Version = "22.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrBody_template2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        protected XRLine xrLine1;
        private XRTable xrTable1;
        private XRTableRow xrTableRowFrom;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableRow xrTableRowTo;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell4;
        private XRTableRow xrTableRowCC;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableRow xrTableRowBCC;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRLabel xrSendTime;
        private XRLabel xrSendDate;
        private XRSubreport xrSubreport1;
        private XRLabel xrAttachmentLable;
    }
}
