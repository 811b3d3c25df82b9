/*
 * Shows one editable short value in a row: a caption label, a domainUpDownRevert field whose text
 * is the only storage of the value, and an optional unit label. Value parses the field text on
 * every read and writes it back as text. When focus leaves the field, txt_Leave parses the text
 * and, if limits were given, checks them; it reverts the field on failure and raises ValueChanged
 * otherwise. The Layout handler sizes the caption to its text, places the field and the unit after
 * it and sets the control width, and HasUnit reruns it directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlreTia;
using AlreTia.ModuleProperties;
using zaltaVia;

namespace AlreTia.ModuleProperties
{
	public class UCMPValue_s : UserControl
	{
        /// <summary>
        /// Set only by the constructor that takes limits; while false, txt_Leave skips the range
        /// check and AbsolutLimits stays null.
        /// </summary>
        private bool _haslimits;
        private bool _hasunit = true;

        private IContainer components;
        private Label lbl;
        private domainUpDownRevert domainUpDown;
        private Label lblUnit;



		public UCMPValue_s() : base()
		{
			//Wird von Windows Form-Designer benötigt.
			InitializeComponent();

            _haslimits = false;

		}

        public UCMPValue_s(maxmin_class<short> absLimits) : base()
        {
            //Wird von Windows Form-Designer benötigt.
            InitializeComponent();

            AbsolutLimits = absLimits;
            _haslimits = true;

            // The row is positioned after scaling so it starts 5 px in with 3 px gaps; the Layout
            // handler later places the parts again with 2 px gaps.
            PerformAutoScale();

            lbl.Left = 5;
            domainUpDown.Left = lbl.Right + 3;
            lblUnit.Left = domainUpDown.Right + 3;
        }



        public zaltaVia.maxmin_class<short> AbsolutLimits { get; private set; }

        /// <summary>
        /// Hides Control.Name: it reads and writes the caption text, while the control's own name
        /// is set through base.Name.
        /// </summary>
        public string Name
        {
            get { return lbl.Text; }
            set {
                lbl.Text = value;
                InitLayout();                
            }

        }

        
        
        public short Value
        {
            get { 
                // Throws FormatException for empty or non-numeric text and OverflowException for
                // numbers outside -32768 to 32767.
                return Convert.ToInt16(domainUpDown.Text);
            }
            set {
                domainUpDown.Text = value.ToString();
            }
        }

        public event EventHandler<EventArgs> ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        /// <summary>
        /// On leave, a value that is empty, not a number, too large for a short or outside the limits
        /// is reverted and no event is raised.
        /// </summary>
        private void txt_Leave(object Sender, EventArgs e)
        {
            short value = 0;
            // nach gültigkeit prüfen
            try
            {
                value = Convert.ToInt16(domainUpDown.Text, 10);
            }
            catch (Exception ex) when (ex is OverflowException || ex is FormatException || ex is ArgumentException)
            {
                domainUpDown.Revert();
                return;                
            }
            
            // Both bounds are inclusive: with Min 0 and Max 100, 100 is kept and 101 is reverted.
            if (_haslimits && (value < AbsolutLimits.Min || value > AbsolutLimits.Max))
            {

                domainUpDown.Revert(); 
                return;
            }

            // Raised only for a valid value, with null in place of EventArgs, so handlers must not
            // read e.
            OnValueChanged(null);



        }

        /// <summary>
        /// Hides Control.Enabled and switches only the field; the labels and the control itself
        /// keep their state.
        /// </summary>
        public new bool Enabled
        {
            get {
                return domainUpDown.Enabled;
            }
            set {
                domainUpDown.Enabled = value;
            }
        }

        private void UCMPValue_s_Layout(object sender, LayoutEventArgs e)
        {
            lbl.Width = TextRenderer.MeasureText(lbl.Text, lbl.Font).Width;
            domainUpDown.Left = lbl.Right+2;

            if (_hasunit)
            {
                lblUnit.Visible = true;
                lblUnit.Left = domainUpDown.Right + 2;
                // Leaves 8 px after the last visible part, e.g. a unit label ending at 150 gives
                // Width 158.
                Width = lblUnit.Right + 8;
            }
            else
            {
                lblUnit.Visible = false;
                Width = domainUpDown.Right + 8;
            }
            
        }

        public bool HasUnit {

            get { return _hasunit; }
            set {
                _hasunit = value;
                // Called directly with nulls because the handler reads neither argument.
                UCMPValue_s_Layout(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl = new Label();
            this.lblUnit = new Label();
            this.domainUpDown = new domainUpDownRevert();
            this.SuspendLayout();
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new Point(12, 3);
            this.lbl.Name = "lbl";
            this.lbl.Size = new Size(33, 13);
            this.lbl.TabIndex = 13;
            this.lbl.Text = "Wert:";
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new Point(216, 3);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new Size(14, 13);
            this.lblUnit.TabIndex = 15;
            this.lblUnit.Text = "K";
            // 
            // domainUpDown
            // 
            this.domainUpDown.Location = new Point(115, 0);
            this.domainUpDown.Name = "domainUpDown";
            this.domainUpDown.Size = new Size(60, 20);
            this.domainUpDown.TabIndex = 0;
            this.domainUpDown.Leave += new EventHandler(this.txt_Leave);
            // 
            // UCMPValue_s
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.domainUpDown);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lbl);
            base.Name = "UCMPValue_s";
            this.Size = new Size(243, 21);
            this.Layout += new LayoutEventHandler(this.UCMPValue_s_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
      

	}
}//namespace AlreTia.ModuleProperties
