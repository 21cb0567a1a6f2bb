using RhoAppSettingsManagement.Logic;

namespace R_Func_Executer
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            ddStratification = new ucFunctionList();
            xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            ddCompressdData = new ucFunctionList();
            xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            ddTheoretic = new ucFunctionList();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            tRScript = new DevExpress.XtraEditors.ButtonEdit();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            openFileDialog1 = new OpenFileDialog();

            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            xtraTabPage2.SuspendLayout();
            xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tRScript.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            SuspendLayout();
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Location = new Point(12, 12);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
            xtraTabControl1.Size = new Size(657, 523);
            xtraTabControl1.TabIndex = 0;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage1, xtraTabPage2, xtraTabPage3 });
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(ddStratification);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Size = new Size(655, 498);
            xtraTabPage1.Text = "Stratification";
            // 
            // ddStratification
            // 
            ddStratification.Dock = DockStyle.Fill;
            ddStratification.Location = new Point(0, 0);
            ddStratification.Name = "ddStratification";
            ddStratification.Size = new Size(655, 498);
            ddStratification.TabIndex = 0;
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(ddCompressdData);
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Size = new Size(655, 498);
            xtraTabPage2.Text = "Compress and Encode Data";
            // 
            // ddCompressdData
            // 
            ddCompressdData.Dock = DockStyle.Fill;
            ddCompressdData.Location = new Point(0, 0);
            ddCompressdData.Name = "ddCompressdData";
            ddCompressdData.Size = new Size(655, 498);
            ddCompressdData.TabIndex = 1;
            // 
            // xtraTabPage3
            // 
            xtraTabPage3.Controls.Add(ddTheoretic);
            xtraTabPage3.Name = "xtraTabPage3";
            xtraTabPage3.Size = new Size(655, 498);
            xtraTabPage3.Text = "Information Theoretic Indices";
            // 
            // ddTheoretic
            // 
            ddTheoretic.Dock = DockStyle.Fill;
            ddTheoretic.Location = new Point(0, 0);
            ddTheoretic.Name = "ddTheoretic";
            ddTheoretic.Size = new Size(655, 498);
            ddTheoretic.TabIndex = 1;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(tRScript);
            layoutControl1.Controls.Add(xtraTabControl1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new Size(681, 571);
            layoutControl1.TabIndex = 1;
            layoutControl1.Text = "layoutControl1";
            // 
            // tRScript
            // 
            tRScript.Location = new Point(67, 539);
            tRScript.Name = "tRScript";
            tRScript.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            tRScript.Size = new Size(602, 20);
            tRScript.StyleController = layoutControl1;
            tRScript.TabIndex = 2;
            tRScript.ButtonClick += tRScript_ButtonClick;
            tRScript.EditValueChanged += tRScript_EditValueChanged;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2 });
            Root.Name = "Root";
            Root.Size = new Size(681, 571);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = xtraTabControl1;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(661, 527);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = tRScript;
            layoutControlItem2.Location = new Point(0, 527);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(661, 24);
            layoutControlItem2.Text = "R-Sscript";
            layoutControlItem2.TextSize = new Size(43, 13);

            openFileDialog1.Filter = "*.exe|*.exe";

            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(681, 571);
            Controls.Add(layoutControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Load += Form1_Load;
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            xtraTabPage2.ResumeLayout(false);
            xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tRScript.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private ucFunctionList ddStratification;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private ucFunctionList ddCompressdData;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private ucFunctionList ddTheoretic;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.ButtonEdit tRScript;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private OpenFileDialog openFileDialog1;
    }
}
