namespace Common_WinGUI.UserControls
{
    partial class ucFollowUpPresenter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucFollowUpPresenter));
            this.editMail = new DevExpress.XtraRichEdit.RichEditControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.ucFollowupHeader1 = new ucFollowUpHeader();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRich = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMemo = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRich)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMemo)).BeginInit();
            this.SuspendLayout();
            // 
            // editMail
            // 
            this.editMail.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.editMail.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.editMail.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.editMail.Location = new System.Drawing.Point(12, 202);
            this.editMail.Margin = new System.Windows.Forms.Padding(2);
            this.editMail.Name = "editMail";
            this.editMail.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.editMail.Options.HorizontalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
            this.editMail.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.editMail.Options.VerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
            this.editMail.ReadOnly = true;
            this.editMail.Size = new System.Drawing.Size(758, 323);
            this.editMail.TabIndex = 7;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.memoEdit1);
            this.layoutControl1.Controls.Add(this.editMail);
            this.layoutControl1.Controls.Add(this.ucFollowupHeader1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(782, 557);
            this.layoutControl1.TabIndex = 8;
            this.layoutControl1.Text = "layoutControl1";
            this.layoutControl1.AllowCustomization = false;
            // 
            // memoEdit1
            // 
            this.memoEdit1.Location = new System.Drawing.Point(12, 529);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(758, 16);
            this.memoEdit1.StyleController = this.layoutControl1;
            this.memoEdit1.TabIndex = 8;
            // 
            // ucFollowupHeader1
            // 
            this.ucFollowupHeader1._Attachments = null;
            this.ucFollowupHeader1._BCC = null;
            this.ucFollowupHeader1._CarrierMode = FollowUpCarrierMode.Email;
            this.ucFollowupHeader1._CC = null;
            this.ucFollowupHeader1._From = null;
            this.ucFollowupHeader1._SendDate = new System.DateTime(0L);
            this.ucFollowupHeader1._SendDateStr = "labelControl1";
            this.ucFollowupHeader1._Subject = "Subject";
            this.ucFollowupHeader1.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ucFollowupHeader1.Appearance.Options.UseBackColor = true;
            this.ucFollowupHeader1.Location = new System.Drawing.Point(12, 12);
            this.ucFollowupHeader1.Name = "ucFollowupHeader1";
            this.ucFollowupHeader1.Padding = new System.Windows.Forms.Padding(15, 10, 15, 0);
            this.ucFollowupHeader1.Size = new System.Drawing.Size(758, 186);
            this.ucFollowupHeader1.TabIndex = 4;
            this.ucFollowupHeader1._DeleteClicked += new System.EventHandler(this.ucFollowupHeader1__DeleteClicked);
            this.ucFollowupHeader1._ForwardClicked += new System.EventHandler(this.ucFollowupHeader1__ForwardClicked);
            this.ucFollowupHeader1._PrintClicked += new System.EventHandler(this.ucFollowupHeader1__PrintClicked);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciHeader,
            this.lciRich,
            this.lciMemo});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(782, 557);
            this.Root.TextVisible = false;
            // 
            // lciHeader
            // 
            this.lciHeader.Control = this.ucFollowupHeader1;
            this.lciHeader.Location = new System.Drawing.Point(0, 0);
            this.lciHeader.Name = "lciHeader";
            this.lciHeader.Size = new System.Drawing.Size(762, 190);
            this.lciHeader.TextSize = new System.Drawing.Size(0, 0);
            this.lciHeader.TextVisible = false;
            // 
            // lciRich
            // 
            this.lciRich.Control = this.editMail;
            this.lciRich.Location = new System.Drawing.Point(0, 190);
            this.lciRich.Name = "lciRich";
            this.lciRich.Size = new System.Drawing.Size(762, 327);
            this.lciRich.TextSize = new System.Drawing.Size(0, 0);
            this.lciRich.TextVisible = false;
            // 
            // lciMemo
            // 
            this.lciMemo.Control = this.memoEdit1;
            this.lciMemo.Location = new System.Drawing.Point(0, 517);
            this.lciMemo.Name = "lciMemo";
            this.lciMemo.Size = new System.Drawing.Size(762, 20);
            this.lciMemo.TextSize = new System.Drawing.Size(0, 0);
            this.lciMemo.TextVisible = false;
            // 
            // ucFollowUpPresenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucFollowUpPresenter";
            this.Size = new System.Drawing.Size(782, 557);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRich)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMemo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraRichEdit.RichEditControl editMail;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private ucFollowUpHeader ucFollowupHeader1;
        private DevExpress.XtraLayout.LayoutControlItem lciHeader;
        private DevExpress.XtraLayout.LayoutControlItem lciRich;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraLayout.LayoutControlItem lciMemo;
    }
}
