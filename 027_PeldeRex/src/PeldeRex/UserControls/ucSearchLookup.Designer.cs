namespace PeldeRex.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using MediatR;
    using PeldeRex.EventHandlers;

    partial class ucSearchLookup
    {
        System.Reflection.Assembly logicAssembly;
        string logicNamespace;
        System.Reflection.Assembly entityAssembly;
        string entityNamespace;
        System.Resources.ResourceManager titleResourceManager;

        RefresherHubParameters refresherHub;

        private System.ComponentModel.IContainer components = null;

        private bool fixedWidth;
        public Color _NullColor { get => ucLookup1._NullColor; set => ucLookup1._NullColor = value; }
        public int _Width
        {
            get => lciText.Width;
            set
            {
                bool b = fixedWidth;
                _FixedWidth = false;
                lciText.Width = value;
                _FixedWidth = b;
            }
        }
        public bool _FixedWidth
        {
            get => fixedWidth;
            set
            {
                fixedWidth = value;

                if (value)
                {
                    lciText.MaxSize = new Size(lciText.Width, 0);
                    lciText.MinSize = new Size(lciText.Width, 0);
                    lciText.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                }
                else
                {
                    lciText.MaxSize = new Size(0, 0);
                    lciText.MinSize = new Size(0, 0);
                    lciText.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
                }
            }
        }

        public string _EntityType { get => ucLookup1._EntityType; set { ucLookup1._EntityType = value; ucSearchEntity1._EntityEnum = value; } }
        public string _NullText { get => ucSearchEntity1._NullText; set => ucSearchEntity1._NullText = value; }
        public int _SelectedId { get => ucLookup1._SelectedId; set => ucLookup1._SelectedId = value; }
        public Task<object> _GetSelectedObj() => ucLookup1._GetSelectedObj();

        public string _Text { get => lciText.Text == lciText.Name ? "" : lciText.Text; set
            {
                if (value.Replace(" ", "") == "")
                {
                    lciText.TextVisible = false;
                    lciText.Text = lciText.Name;
                }
                else
                {
                    lciText.Text = value;
                    lciText.TextVisible = true;
                }
            } }
        public event PeldeRex.EventHandlers.LookupItemAddedHandler _ItemAddedToList;
        public event PeldeRex.EventHandlers.LookupItemAddedHandler _ItemChanged;

        public event EventHandler _EditValueChanged;


        Func<IMediator, string, bool, Task<ucGeneralInf>> GetUcInf;
        public Color _SearchBackColor { get => ucSearchEntity1._InitialBackColor; set => ucSearchEntity1._InitialBackColor = value; }

        bool loading;

        public ucSearchLookup(Assembly _logicAssembly, string _logicNamespace, System.Reflection.Assembly _entityAssembly, string _entityNamespace, Func<IMediator, string, bool, Task<ucGeneralInf>> _GetUcInf, System.Resources.ResourceManager _titleResourceManager, RefresherHubParameters _refresherHub)
        {
            loading = true;

            this.entityAssembly = _entityAssembly;
            this.logicAssembly = _logicAssembly;
            this.entityNamespace = _entityNamespace;
            this.logicNamespace = _logicNamespace;
            this.titleResourceManager = _titleResourceManager;
            this.refresherHub = _refresherHub;
            this.GetUcInf = _GetUcInf;

            InitializeComponent();

            ucLookup1._ItemAddedToList += UcLookup1__ItemAddedToList;
            ucLookup1._ItemChanged += UcLookup1__ItemChanged;

            ucSearchEntity1._EntityFound += UcSearchEntity1__EntityFound;

            loading = false;
        }

        private MediatR.IMediator mediator;
        public Task SetMediator(MediatR.IMediator _mediator)
        {
            this.mediator = _mediator;
            return Task.CompletedTask;
        }

        public async Task _Populate(string _entityType, bool withNull, bool withInsert, bool setIsDefaultIfExists = false, bool fetchAllColumns = false)
        {
            loading = true;
            await ucLookup1._Populate(_entityType, withNull, withInsert, setIsDefaultIfExists, fetchAllColumns, null, true, null);
            loading = false;
        }
        public async Task _Populate(string _entityType, IEnumerable<object> _dataSource, Type t, bool withNull, bool withInsert, bool setIsDefaultIfExists = false)
        {
            loading = true;
            await ucLookup1._Populate(_entityType, _dataSource, t, withNull, withInsert, setIsDefaultIfExists, null, true);
            loading = false;
        }

        private void UcSearchEntity1__EntityFound(object sender, EntityFoundArgs e)
        {
            ucLookup1._SelectedId = e.Id;
        }

        private void UcLookup1__ItemChanged(object sender, LookupItemAddedOrChangedArgs e)
        {
            if (!loading)
                _ItemChanged?.Invoke(this, e);
        }

        private void UcLookup1__ItemAddedToList(object sender, LookupItemAddedOrChangedArgs e)
        {
            if (!loading)
                _ItemAddedToList?.Invoke(this, e);
        }

        private void ucLookup1_EditValueChanged(object sender, EventArgs e)
        {
            if (!loading)
                _EditValueChanged?.Invoke(this, e);
        }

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ucLookup1 = new PeldeRex.UserControls.ucLookup(logicAssembly, logicNamespace, entityAssembly, entityNamespace, GetUcInf, titleResourceManager, refresherHub);
            this.ucSearchEntity1 = new PeldeRex.UserControls.ucSearchEntity(_EntityType, logicAssembly, logicNamespace);
            this.lciText = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ucLookup1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ucSearchEntity1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciText).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(this.ucLookup1);
            layoutControl1.Controls.Add(this.ucSearchEntity1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = this.Root;
            layoutControl1.Size = new Size(417, 22);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            layoutControl1.AllowCustomization = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.lciText, this.layoutControlItem2 });
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new Size(417, 22);
            this.Root.TextVisible = false;
            // 
            // ucLookup1
            // 
            this.ucLookup1._EntityType = "None";
            this.ucLookup1._SelectedId = 0;
            this.ucLookup1.EditValue = 0;
            this.ucLookup1.Location = new Point(185, 0);
            this.ucLookup1.Name = "ucLookup1";
            this.ucLookup1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph) });
            this.ucLookup1.Properties.NullText = "";
            this.ucLookup1.Properties.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.StartsWith;
            this.ucLookup1.Size = new Size(232, 20);
            this.ucLookup1.StyleController = layoutControl1;
            this.ucLookup1.TabIndex = 5;
            this.ucLookup1.EditValueChanged += ucLookup1_EditValueChanged;
            // 
            // ucSearchEntity1
            // 
            this.ucSearchEntity1._EntityEnum = "None";
            this.ucSearchEntity1._InitialBackColor = Color.FromArgb(255, 255, 192);
            this.ucSearchEntity1._NullText = "Enter text to search...";
            this.ucSearchEntity1._OpenSelectForm = true;
            this.ucSearchEntity1.Location = new Point(43, 0);
            this.ucSearchEntity1.Name = "ucSearchEntity1";
            this.ucSearchEntity1.Properties.Appearance.BackColor = Color.FromArgb(255, 255, 192);
            this.ucSearchEntity1.Properties.Appearance.ForeColor = Color.DarkGray;
            this.ucSearchEntity1.Properties.Appearance.Options.UseBackColor = true;
            this.ucSearchEntity1.Properties.Appearance.Options.UseForeColor = true;
            this.ucSearchEntity1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Search) });
            this.ucSearchEntity1.Properties.NullText = "Enter text to search...";
            this.ucSearchEntity1.Size = new Size(139, 20);
            this.ucSearchEntity1.StyleController = layoutControl1;
            this.ucSearchEntity1.TabIndex = 4;
            // 
            // lciText
            // 
            this.lciText.Control = this.ucSearchEntity1;
            this.lciText.Location = new Point(0, 0);
            this.lciText.Name = "lciText";
            this.lciText.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciText.Size = new Size(182, 22);
            this.lciText.TextSize = new Size(31, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ucLookup1;
            this.layoutControlItem2.Location = new Point(182, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 0, 0, 0);
            this.layoutControlItem2.Size = new Size(235, 22);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // ucSearchLookup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(layoutControl1);
            this.Name = "ucSearchLookup";
            this.Size = new Size(417, 22);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)ucLookup1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)ucSearchEntity1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciText).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private ucLookup ucLookup1;
        private ucSearchEntity ucSearchEntity1;
        private DevExpress.XtraLayout.LayoutControlItem lciText;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    }
}
