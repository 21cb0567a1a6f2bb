/*
 * Acts as a clickable button made of a label that fills the whole control. Clicks and
 * double-clicks on either the control or its label, and the Enter key on the control, all raise
 * _Clicked. Mouse down swaps the background to the pressed colour and mouse up restores the
 * resting colour; both colours come from the last _ColorCategory assignment. Setting
 * _ColorCategory takes a palette from ColorCategory.GetColor, or builds one from the current look
 * for None, and pushes its colours and font onto both the control and the label. The BackColor,
 * ForeColor and Font members keep the label in step with the control.
 */
namespace PeldeRex.UserControls.General
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using DevExpress.XtraEditors;

    [DefaultProperty("_ColorCategory"), DefaultEvent("_Clicked")]
    [System.ComponentModel.ToolboxItem(true)]
    public partial class ucCustomButton : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Raised by ShopButton_Click with this control as sender and the source event's args, or
        /// null args for the Enter key.
        /// </summary>
        public event EventHandler _Clicked;

        #region Private Fields
        private bool showBorder;
        /// <summary>
        /// bkColor and pressedColor are the resting and pressed backgrounds; only the
        /// _ColorCategory setter assigns them.
        /// </summary>
        private Color bkColor;
        private Color pressedColor;
        /// <summary>
        /// Starts at the enum's default value, which the constructor passes back through
        /// _ColorCategory to apply the first palette.
        /// </summary>
        private ColorCategoryEnum colorCategory;
        #endregion

        #region Public Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _Text
        {
            get { return lName.Text; }
            set { lName.Text = value; }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowBorder
        {
            get { return showBorder; }
            set 
            {
                showBorder = value;
                // The border colour is set to white either way; only the border style depends on
                // value.
                lName.Appearance.BorderColor = Color.White;
                if (value == true)
                {
                    lName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
                }
                else
                {
                    lName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Font _LabelFont
        {
            get { return lName.Font; }
            set { lName.Font = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorCategoryEnum _ColorCategory
        {
            get { return colorCategory; }
            set 
            { 
                colorCategory = value;
                ColorCategory cIndex;
                if (value != ColorCategoryEnum.None)
                {
                    cIndex = ColorCategory.GetColor(value);
                }
                else
                {
                    // For None, the palette is built from the current BackColor, ForeColor and
                    // label font, so the control keeps its present look.
                    cIndex = new ColorCategory(BackColor, ForeColor, ForeColor, BackColor, _LabelFont);
                }
                BackColor = cIndex.BackColor;
                lName.BackColor = cIndex.BackColor;
                // Sets only the label font; the Font assignment below sets it again along with the
                // control's base font.
                _LabelFont = cIndex.TextFont;                
                lName.ForeColor = cIndex.ForeColor;
                this.ForeColor = cIndex.ForeColor;
                this.Font = cIndex.TextFont;
                bkColor = cIndex.BackColor;
                pressedColor = cIndex.ClickedBackColor;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor 
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                this.lName.BackColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new System.Drawing.Font Font
        {
            get { return base.Font; }
            set 
            {
                _LabelFont = value;
                base.Font = value; 
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set 
            {
                base.ForeColor = value;
                this.lName.ForeColor = value; 
            }
        }

        #endregion

        #region Constructor
        public ucCustomButton()
        {
            InitializeComponent();
            // Assigning the field's own value runs the setter, so the initial colours and font are
            // applied to both control and label.
            _ColorCategory = colorCategory;
            // Both the control and the label are wired because the label covers the surface and
            // receives most mouse input; a double-click counts as one more click.
            this.Click += new EventHandler(ShopButton_Click);
            this.lName.Click += new EventHandler(ShopButton_Click);
            this.DoubleClick += new EventHandler(ShopButton_Click);
            this.lName.DoubleClick += new EventHandler(ShopButton_Click);
            this.MouseDown += new MouseEventHandler(ShopButton_MouseDown);
            this.lName.MouseDown += new MouseEventHandler(ShopButton_MouseDown);
            this.MouseUp += new MouseEventHandler(ShopButton_MouseUp);
            this.lName.MouseUp += new MouseEventHandler(ShopButton_MouseUp);
        }

        #endregion

        private void ucCustomButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Calls the click handler with null sender and args; _Clicked still reports this
                // control as sender.
                ShopButton_Click(null, null);
            }
        }

        private void ShopButton_Click(object sender, System.EventArgs e)
        {
            // With no subscribers the click is simply dropped.
            if (this._Clicked != null)
            {                
                this._Clicked(this, e);
            }
        }

        private void ShopButton_MouseUp(object sender, MouseEventArgs e)
        {                        
            // Restores the resting colour saved by _ColorCategory, undoing MouseDown.
            this.BackColor = bkColor;
            this.lName.BackColor = bkColor;            
        }

        private void ShopButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {                        
            // The pressed colour stays until the next MouseUp.
            this.BackColor = pressedColor;
            this.lName.BackColor = pressedColor;                        
        }
    }
}
