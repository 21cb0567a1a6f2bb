namespace PeldeRex.UserControls
{
    partial class ucPostalCode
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
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.tCity = new PeldeRex.UserControls.ucUpperCaseFirstLetterTextEdit();
            this.tPostalCode = new PeldeRex.UserControls.ucUpperCaseFirstLetterTextEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciPostalCode = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCity = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPostalCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCity)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.tCity);
            this.layoutControl1.Controls.Add(this.tPostalCode);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(474, 22);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            this.layoutControl1.AllowCustomization = false;
            // 
            // tCity
            // 
            this.tCity.EnterMoveNextControl = true;
            this.tCity.Location = new System.Drawing.Point(153, 0);
            this.tCity.Name = "tCity";
            this.tCity.Size = new System.Drawing.Size(321, 20);
            this.tCity.StyleController = this.layoutControl1;
            this.tCity.TabIndex = 5;
            this.tCity.EditValueChanged += new System.EventHandler(this.tCity_EditValueChanged);
            this.tCity.Enter += new System.EventHandler(this.ddCity_Enter);
            this.tCity.Leave += new System.EventHandler(this.ddCity_Leave);
            // 
            // tPostalCode
            // 
            this.tPostalCode.EnterMoveNextControl = true;
            this.tPostalCode.Location = new System.Drawing.Point(0, 0);
            this.tPostalCode.Name = "tPostalCode";
            this.tPostalCode.Size = new System.Drawing.Size(120, 20);
            this.tPostalCode.StyleController = this.layoutControl1;
            this.tPostalCode.TabIndex = 4;
            this.tPostalCode.EditValueChanged += new System.EventHandler(this.tCity_EditValueChanged);
            this.tPostalCode.Enter += new System.EventHandler(this.tPostalCode_Enter);
            this.tPostalCode.Leave += new System.EventHandler(this.tPostalCode_Leave);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPostalCode,
            this.lciCity});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(474, 22);
            this.Root.TextVisible = false;
            // 
            // lciPostalCode
            // 
            this.lciPostalCode.Control = this.tPostalCode;
            this.lciPostalCode.Location = new System.Drawing.Point(0, 0);
            this.lciPostalCode.MinSize = new System.Drawing.Size(50, 20);
            this.lciPostalCode.Name = "lciPostalCode";
            this.lciPostalCode.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciPostalCode.Size = new System.Drawing.Size(120, 22);
            this.lciPostalCode.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPostalCode.TextSize = new System.Drawing.Size(0, 0);
            this.lciPostalCode.TextVisible = false;
            // 
            // lciCity
            // 
            this.lciCity.Control = this.tCity;
            this.lciCity.Location = new System.Drawing.Point(120, 0);
            this.lciCity.MinSize = new System.Drawing.Size(74, 20);
            this.lciCity.Name = "lciCity";
            this.lciCity.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            this.lciCity.Size = new System.Drawing.Size(354, 22);
            this.lciCity.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCity.Text = "City";
            this.lciCity.TextSize = new System.Drawing.Size(19, 13);
            // 
            // ucPostalCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucPostalCode";
            this.Size = new System.Drawing.Size(474, 22);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPostalCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCity)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        internal ucUpperCaseFirstLetterTextEdit tCity;
        internal ucUpperCaseFirstLetterTextEdit tPostalCode;
        private DevExpress.XtraLayout.LayoutControlItem lciPostalCode;
        private DevExpress.XtraLayout.LayoutControlItem lciCity;
    }
}
