/*
 * A numeric keypad control: InitializeComponent builds fifteen ucCustomButton children at fixed
 * positions and hooks each button's _Clicked to a private handler. Each handler re-raises a
 * pad-level event with the pad itself as sender. The ten digit buttons share one handler, which
 * reads the digit from the button's Tag. The public styling properties push a value to the child
 * buttons, and their getters read it back from a single representative button. Every property
 * dereferences button fields, so it works only after the constructor's InitializeComponent call
 * has created them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace PeldeRex.UserControls.General
{
    /// <summary>
    /// DefaultEvent makes _NumberClicked the event the WinForms designer wires up when the pad is
    /// double-clicked on a form.
    /// </summary>
    [DefaultEvent("_NumberClicked"), ToolboxItem(true)]
    public class ucNumberPad : UserControl
    {
        private IContainer components;
        private ucCustomButton btnEnter;
        private ucCustomButton btnMinus;
        private ucCustomButton btnC;
        private ucCustomButton btnDot;
        private ucCustomButton btn0;
        private ucCustomButton btn3;
        private ucCustomButton btn2;
        private ucCustomButton btn1;
        private ucCustomButton btn6;
        private ucCustomButton btn5;
        private ucCustomButton btn4;
        private ucCustomButton btn9;
        private ucCustomButton btn8;
        private ucCustomButton btn7;
        private ucCustomButton btnBackSpace;
        /// <summary>
        /// Raised only for the ten digit buttons, with the digit taken from the clicked button's
        /// Tag.
        /// </summary>
        public event NumberClickedHandler _NumberClicked;
        /// <summary>
        /// Hidden keeps the designer from writing this value into the host form's code, so the text
        /// set in InitializeComponent holds unless code assigns it at run time; the same applies to
        /// the other hidden properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _MinusTxt
        {
            get
            {
                return btnMinus._Text;
            }
            set
            {
                this.btnMinus._Text = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _BackTxt
        {
            get
            {
                return btnBackSpace._Text;
            }
            set
            {
                this.btnBackSpace._Text = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _DotTxt
        {
            get
            {
                return btnDot._Text;
            }
            set
            {
                this.btnDot._Text = value;
            }
        }
        /// <summary>
        /// Buttons use absolute Location values with no docking, so hiding one leaves an empty gap
        /// and the other buttons do not move.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowEnter
        {
            get
            {
                return btnEnter.Visible;
            }
            set
            {
                this.btnEnter.Visible = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowClear
        {
            get
            {
                return btnC.Visible;
            }
            set
            {
                this.btnC.Visible = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowMinus
        {
            get
            {
                return btnMinus.Visible;
            }
            set
            {
                this.btnMinus.Visible = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowDot
        {
            get
            {
                return btnDot.Visible;
            }
            set
            {
                this.btnDot.Visible = value;
            }
        }
        /// <summary>
        /// The getter reports btn7 only, while the setter assigns all fifteen named fields directly
        /// rather than walking Controls as _BtnBackColor does.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color _BackColor
        {
            get
            {
                return btn7.BackColor;
            }
            set
            {
                this.btn0.BackColor = value;
                this.btn1.BackColor = value;
                this.btn2.BackColor = value;
                this.btn3.BackColor = value;
                this.btn4.BackColor = value;
                this.btn5.BackColor = value;
                this.btn6.BackColor = value;
                this.btn7.BackColor = value;
                this.btn8.BackColor = value;
                this.btn9.BackColor = value;
                this.btnDot.BackColor = value;
                this.btnBackSpace.BackColor = value;
                this.btnC.BackColor = value;
                this.btnMinus.BackColor = value;
                this.btnEnter.BackColor = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font _BtnFont
        {
            get
            {
                return btn0.Font;
            }
            set
            {
                // Walking base.Controls and testing the type means any ucCustomButton added to the
                // pad later is restyled too, and any other kind of child is skipped.
                foreach (Control c in base.Controls)
                {
                    if (c is ucCustomButton)
                    {
                        ((ucCustomButton)c).Font = value;
                    }
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color _BtnForColor
        {
            get
            {
                return btn0.ForeColor;
            }
            set
            {
                foreach (Control c in base.Controls)
                {
                    if (c is ucCustomButton)
                    {
                        ((ucCustomButton)c).ForeColor = value;
                    }
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color _BtnBackColor
        {
            get
            {
                return btn0.BackColor;
            }
            set
            {
                foreach (Control c in base.Controls)
                {
                    if (c is ucCustomButton)
                    {
                        ((ucCustomButton)c).BackColor = value;
                    }
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorCategoryEnum _ColorCategory
        {
            get
            {
                // If the buttons were given different categories, this reports only btn0's.
                return btn0._ColorCategory;
            }
            set
            {
                foreach (Control c in base.Controls)
                {
                    if (c is ucCustomButton)
                    {
                        ((ucCustomButton)c)._ColorCategory = value;
                    }
                }
            }
        }
        public event EventHandler _BackSpaceClicked;
        public event EventHandler _DotClicked;
        public event EventHandler _EnterClicked;
        public event EventHandler _C_Clicked;
        public event EventHandler _MinusClicked;

        public ucNumberPad()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast assumes the sender is a ucCustomButton, which holds because only the digit
        /// buttons subscribe here. Convert.ToInt32 turns a Tag of "7" into 7 and a null Tag into 0.
        /// A non-numeric string would throw FormatException.
        /// </summary>
        private void btnNumber__Clicked(object sender, EventArgs e)
        {
            ucCustomButton b = (ucCustomButton)sender;
            // With no subscribers the click is dropped without raising anything; the other
            // handlers follow the same pattern.
            if (_NumberClicked != null)
            {
                _NumberClicked(this, new NumberClickedArgs(Convert.ToInt32(b.Tag)));
            }
        }
        

        private void btnC__Clicked(object sender, EventArgs e)
        {
            if (_C_Clicked != null)
            {
                _C_Clicked(this, EventArgs.Empty);
            }
        }

        private void btnMinus__Clicked(object sender, EventArgs e)
        {
            if (_MinusClicked != null)
            {
                _MinusClicked(this, EventArgs.Empty);
            }
        }

        private void btnEnter__Clicked(object sender, EventArgs e)
        {
            if (_EnterClicked != null)
            {
                _EnterClicked(this, EventArgs.Empty);
            }
        }

        private void btnDot__Clicked(object sender, EventArgs e)
        {
            if (_DotClicked != null)
            {
                _DotClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one forwards the button's own EventArgs instead of
        /// EventArgs.Empty.
        /// </summary>
        private void btnBackSpace__Clicked(object sender, EventArgs e)
        {
            if (_BackSpaceClicked != null)
            {
                _BackSpaceClicked(this, e);
            }
        }

        private void ucNumberPad_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose; base.Dispose then
        /// disposes the child buttons held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a four-row grid. Rows sit at y = 0, 67, 133 and 200, and cells are 58×57.
        /// The digit columns sit at x = 0, 67 and 135, giving 7 8 9 / 4 5 6 / 1 2 3 / 0 . ⌫. A
        /// wider column at x = 203 holds C and minus at 93×57, and Enter at 93×124 spans rows three
        /// and four (133 + 124 = 257). Tab order starts at C (0) and ends at backspace (15). Only
        /// the digit buttons get a Tag, and that Tag feeds btnNumber__Clicked. SuspendLayout and
        /// ResumeLayout(false) batch all fifteen additions into one layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBackSpace = new ucCustomButton();
            this.btnEnter = new ucCustomButton();
            this.btnMinus = new ucCustomButton();
            this.btnC = new ucCustomButton();
            this.btnDot = new ucCustomButton();
            this.btn0 = new ucCustomButton();
            this.btn3 = new ucCustomButton();
            this.btn2 = new ucCustomButton();
            this.btn1 = new ucCustomButton();
            this.btn6 = new ucCustomButton();
            this.btn5 = new ucCustomButton();
            this.btn4 = new ucCustomButton();
            this.btn9 = new ucCustomButton();
            this.btn8 = new ucCustomButton();
            this.btn7 = new ucCustomButton();
            this.SuspendLayout();
            //btnBackSpace
            this.btnBackSpace._Text = "⌫";
            this.btnBackSpace._ColorCategory = ColorCategoryEnum.Calc_White;
            this.btnBackSpace._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnBackSpace._ShowBorder = true;
            this.btnBackSpace.BackColor = System.Drawing.Color.White;
            this.btnBackSpace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnBackSpace.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnBackSpace.ForeColor = System.Drawing.Color.Black;
            this.btnBackSpace.Location = new System.Drawing.Point(135, 200);
            this.btnBackSpace.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnBackSpace.Name = "btnBackSpace";
            this.btnBackSpace.Size = new System.Drawing.Size(58, 57);
            this.btnBackSpace.TabIndex = 15;
            this.btnBackSpace._Clicked += btnBackSpace__Clicked;
            //btnEnter
            this.btnEnter._Text = "Enter";
            this.btnEnter._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btnEnter._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnEnter._ShowBorder = true;
            this.btnEnter.BackColor = System.Drawing.Color.White;
            this.btnEnter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnEnter.Font = new System.Drawing.Font("Segoe UI Light", 13F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnEnter.ForeColor = System.Drawing.Color.Black;
            this.btnEnter.Location = new System.Drawing.Point(203, 133);
            this.btnEnter.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(93, 124);
            this.btnEnter.TabIndex = 2;
            this.btnEnter._Clicked += btnEnter__Clicked;
            //btnMinus
            this.btnMinus._Text = "-";
            this.btnMinus._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btnMinus._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnMinus._ShowBorder = true;
            this.btnMinus.BackColor = System.Drawing.Color.White;
            this.btnMinus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnMinus.Font = new System.Drawing.Font("Segoe UI Light", 13F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnMinus.ForeColor = System.Drawing.Color.Black;
            this.btnMinus.Location = new System.Drawing.Point(203, 67);
            this.btnMinus.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new System.Drawing.Size(93, 57);
            this.btnMinus.TabIndex = 1;
            this.btnMinus._Clicked += btnMinus__Clicked;
            //btnC
            this.btnC._Text = "C";
            this.btnC._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btnC._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnC._ShowBorder = true;
            this.btnC.BackColor = System.Drawing.Color.White;
            this.btnC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnC.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnC.ForeColor = System.Drawing.Color.Black;
            this.btnC.Location = new System.Drawing.Point(203, 0);
            this.btnC.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnC.Name = "btnC";
            this.btnC.Size = new System.Drawing.Size(93, 57);
            this.btnC.TabIndex = 0;
            this.btnC._Clicked += btnC__Clicked;
            //btnDot
            this.btnDot._Text = ".";
            this.btnDot._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btnDot._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnDot._ShowBorder = true;
            this.btnDot.BackColor = System.Drawing.Color.White;
            this.btnDot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnDot.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btnDot.ForeColor = System.Drawing.Color.Black;
            this.btnDot.Location = new System.Drawing.Point(67, 200);
            this.btnDot.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnDot.Name = "btnDot";
            this.btnDot.Size = new System.Drawing.Size(58, 57);
            this.btnDot.TabIndex = 4;
            this.btnDot._Clicked += btnDot__Clicked;
            //btn0
            this.btn0._Text = "0";
            this.btn0._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn0._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn0._ShowBorder = true;
            this.btn0.BackColor = System.Drawing.Color.White;
            this.btn0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn0.Font = new System.Drawing.Font("Segoe UI Light", 13F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn0.ForeColor = System.Drawing.Color.Black;
            this.btn0.Location = new System.Drawing.Point(0, 200);
            this.btn0.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn0.Name = "btn0";
            this.btn0.Size = new System.Drawing.Size(58, 57);
            this.btn0.TabIndex = 5;
            this.btn0.Tag = "0";
            this.btn0._Clicked += btnNumber__Clicked;
            //btn3
            this.btn3._Text = "3";
            this.btn3._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn3._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn3._ShowBorder = true;
            this.btn3.BackColor = System.Drawing.Color.White;
            this.btn3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn3.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn3.ForeColor = System.Drawing.Color.Black;
            this.btn3.Location = new System.Drawing.Point(135, 133);
            this.btn3.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(58, 57);
            this.btn3.TabIndex = 8;
            this.btn3.Tag = "3";
            this.btn3._Clicked += btnNumber__Clicked;
            //btn2

            this.btn2._Text = "2";
            this.btn2._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn2._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn2._ShowBorder = true;
            this.btn2.BackColor = System.Drawing.Color.White;
            this.btn2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn2.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn2.ForeColor = System.Drawing.Color.Black;
            this.btn2.Location = new System.Drawing.Point(67, 133);
            this.btn2.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(58, 57);
            this.btn2.TabIndex = 7;
            this.btn2.Tag = "2";
            this.btn2._Clicked += btnNumber__Clicked;
            //btn1
            this.btn1._Text = "1";
            this.btn1._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn1._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn1._ShowBorder = true;
            this.btn1.BackColor = System.Drawing.Color.White;
            this.btn1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn1.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn1.ForeColor = System.Drawing.Color.Black;
            this.btn1.Location = new System.Drawing.Point(0, 133);
            this.btn1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(58, 57);
            this.btn1.TabIndex = 6;
            this.btn1.Tag = "1";
            this.btn1._Clicked += btnNumber__Clicked;
            //btn6
            this.btn6._Text = "6";
            this.btn6._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn6._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn6._ShowBorder = true;
            this.btn6.BackColor = System.Drawing.Color.White;
            this.btn6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn6.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn6.ForeColor = System.Drawing.Color.Black;
            this.btn6.Location = new System.Drawing.Point(135, 67);
            this.btn6.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn6.Name = "btn6";
            this.btn6.Size = new System.Drawing.Size(58, 57);
            this.btn6.TabIndex = 11;
            this.btn6.Tag = "6";
            this.btn6._Clicked += btnNumber__Clicked;
            //btn5
            this.btn5._Text = "5";
            this.btn5._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn5._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn5._ShowBorder = true;
            this.btn5.BackColor = System.Drawing.Color.White;
            this.btn5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn5.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn5.ForeColor = System.Drawing.Color.Black;
            this.btn5.Location = new System.Drawing.Point(67, 67);
            this.btn5.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(58, 57);
            this.btn5.TabIndex = 10;
            this.btn5.Tag = "5";
            this.btn5._Clicked += btnNumber__Clicked;
            //btn4
            this.btn4._Text = "4";
            this.btn4._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn4._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn4._ShowBorder = true;
            this.btn4.BackColor = System.Drawing.Color.White;
            this.btn4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn4.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn4.ForeColor = System.Drawing.Color.Black;
            this.btn4.Location = new System.Drawing.Point(0, 67);
            this.btn4.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(58, 57);
            this.btn4.TabIndex = 9;
            this.btn4.Tag = "4";
            this.btn4._Clicked += btnNumber__Clicked;
            //btn9
            this.btn9._Text = "9";
            this.btn9._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn9._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn9._ShowBorder = true;
            this.btn9.BackColor = System.Drawing.Color.White;
            this.btn9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn9.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn9.ForeColor = System.Drawing.Color.Black;
            this.btn9.Location = new System.Drawing.Point(135, 0);
            this.btn9.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn9.Name = "btn9";
            this.btn9.Size = new System.Drawing.Size(58, 57);
            this.btn9.TabIndex = 14;
            this.btn9.Tag = "9";
            this.btn9._Clicked += btnNumber__Clicked;
            //btn8
            this.btn8._Text = "8";
            this.btn8._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn8._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn8._ShowBorder = true;
            this.btn8.BackColor = System.Drawing.Color.White;
            this.btn8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn8.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn8.ForeColor = System.Drawing.Color.Black;
            this.btn8.Location = new System.Drawing.Point(67, 0);
            this.btn8.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn8.Name = "btn8";
            this.btn8.Size = new System.Drawing.Size(58, 57);
            this.btn8.TabIndex = 13;
            this.btn8.Tag = "8";
            this.btn8._Clicked += btnNumber__Clicked;
            //btn7
            this.btn7._Text = "7";
            this.btn7._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_White;
            this.btn7._LabelFont = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn7._ShowBorder = true;
            this.btn7.BackColor = System.Drawing.Color.White;
            this.btn7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btn7.Font = new System.Drawing.Font("Segoe UI Light", 13.0F, FontStyle.Bold, GraphicsUnit.Point);

            this.btn7.ForeColor = System.Drawing.Color.Black;
            this.btn7.Location = new System.Drawing.Point(0, 0);
            this.btn7.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btn7.Name = "btn7";
            this.btn7.Size = new System.Drawing.Size(58, 57);
            this.btn7.TabIndex = 12;
            this.btn7.Tag = "7";
            this.btn7._Clicked += btnNumber__Clicked;
            // ucNumberPad
            this.AutoScaleDimensions = new System.Drawing.SizeF(7.0F, 15.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnBackSpace);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnMinus);
            this.Controls.Add(this.btnC);
            this.Controls.Add(this.btnDot);
            this.Controls.Add(this.btn0);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.btn6);
            this.Controls.Add(this.btn5);
            this.Controls.Add(this.btn4);
            this.Controls.Add(this.btn9);
            this.Controls.Add(this.btn8);
            this.Controls.Add(this.btn7);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "ucNumberPad";
            this.Size = new System.Drawing.Size(295, 256);
            this.Load += new System.EventHandler(this.ucNumberPad_Load);
            this.ResumeLayout(false);

        }
    }
}
