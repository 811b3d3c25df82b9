using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace AlreTia.ModuleProperties
{
    public partial class UC1Value_Double : UserControl
    {
        //Properties_Fields +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        private bool _automaticcorrection = false;
        private UInt16 _decimalplaces = 0;
        private double _value = 0.0;
        //Properties ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        public zaltaVia.maxmin_class<double> AbsoluteLimits { get; private set; }
        /// <summary>
        /// Setting Value rounds, then clamps or flags, and rewrites the box, but never raises
        /// ValueChanged; only txt_Leave and SetAbsoluteLimits raise it.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set 
            {
                //in TXT-Obj ist der auf max. Nachkommastellen gerundete Wert . Also braucht man erst danach an Nachkommstl. runden.
                double rounded = 0.0;
                // Math.Round accepts at most 15 digits, so DecimalPlaces above 15 makes the setter
                // return and leave the old value unchanged.
                try
                { rounded = Math.Round(value, this.DecimalPlaces); }
                catch (ArgumentOutOfRangeException) { return; }

                // Rounding comes first, so the limits are checked against the rounded value: with
                // 2 places and Max 3.14, an input of 3.144 becomes 3.14 and passes.
                if (AbsoluteLimits != null)
                {
                    if (_automaticcorrection)
                    {//Fall A:
                        if (rounded > AbsoluteLimits.Max) rounded = AbsoluteLimits.Max;
                        if (rounded < AbsoluteLimits.Min) rounded = AbsoluteLimits.Min;
                    }
                    else
                    {//Fall B:
                        if (rounded > AbsoluteLimits.Max) { this.txt.BackColor = Color.OrangeRed; this.LimitOK = false; }
                        if (rounded < AbsoluteLimits.Min) { this.txt.BackColor = Color.OrangeRed; this.LimitOK = false; }
                        // In flag mode the value is stored even when out of range; LimitOK and the
                        // red background are the only signal.
                        if (rounded <= AbsoluteLimits.Max && rounded >= AbsoluteLimits.Min)
                        { this.txt.BackColor = SystemColors.Window; this.LimitOK = true; }
                    }
                }

                this._value = rounded;
                UpdateTXT();
            }
        }

        public string Unit //kg, Degree Celsius, kJ, usw.
        {
            get { return lblUnit.Text; }
            // Unit and caption changes re-run layout so the control width follows the new text.
            set { lblUnit.Text = value; InitLayout(); }
        }
        public string Text //variable-name, z.B. Brutto-Kosten
        {
            get { return lbl.Text; }
            set { lbl.Text = value;  InitLayout(); }
        }
        /// <summary>
        /// This hides the base Enabled, so only the text box is toggled; the labels stay as they
        /// are.
        /// </summary>
        public bool Enabled 
        {
            get {return this.txt.Enabled;}
            set { this.txt.Enabled = value; } //ändert Aktivierung des TxtBox
        }
        
        ///Anzahl Nachkommastellen
        public UInt16 DecimalPlaces
        { get { return this._decimalplaces; } set { this._decimalplaces = value; this.UpdateTXT(); } }

        ///Ob man die neue Eingabe akzeptiert -- Wird eingesetzt weil outside-Algorithmus nicht auf Value-Limits vertraut
        public bool LimitOK { get; private set; }

        //Konstruktoren&Destruktoren ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        public UC1Value_Double()
        {
            // The designer already hooks Layout here, so the handler is called once directly to
            // size the control before the first layout pass.
            InitializeComponent();
            this.AbsoluteLimits = null;
            this.PerformAutoScale();
            UC1Value_Double_Layout(null, null);
        }

        public UC1Value_Double(zaltaVia.maxmin_class<double> absLimits)
        {
            InitializeComponent();
            this.AbsoluteLimits = absLimits;
            // InitializeComponent already subscribes this handler, so this adds a second
            // subscription and the handler runs twice per layout.
            this.Layout += new System.Windows.Forms.LayoutEventHandler(UC1Value_Double_Layout);
			this.Invalidate();
        }

        public UC1Value_Double(double min, double max)
        {
            InitializeComponent();
            this.AbsoluteLimits = new zaltaVia.maxmin_class<double>(max, min);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(UC1Value_Double_Layout);
			this.Invalidate();
        }

 		//EventHandling +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
 		//Wenn User Text verändert hat und dann auf RETURN drückt (Bestätigt), dann ist m_textBox.Text aber nocht nicht "this.Text".
		private void MouseDoubleClicked(Object Sender, MouseEventArgs e) { this.OnMouseDoubleClick(e); }

		/// <summary>
		/// Runs on focus loss, on Return through CheckEnterKey and through TestForNewValues. Text
		/// that does not parse in the current culture, or overflows a double, is reverted without
		/// an event.
		/// </summary>
		private void txt_Leave(object Sender, EventArgs e)
        {
            //Zuerst Nachkommastellen berücksichtigen. Dann Limits checken.
            double rounded = 0.0;
            try
            {rounded = Math.Round(Convert.ToDouble(this.txt.Text), this.DecimalPlaces);}
            catch (OverflowException) 
            {this.txt.Revert(); return;}
            catch (FormatException)
            {this.txt.Revert(); return;}
            if (this.AbsoluteLimits != null)
            {
                if (this._automaticcorrection) 
                {//Fall A:
                    if (rounded > AbsoluteLimits.Max) rounded = AbsoluteLimits.Max;
                    if (rounded < AbsoluteLimits.Min) rounded = AbsoluteLimits.Min;
                }
                else 
                {//Fall B:
                    if (rounded > AbsoluteLimits.Max) { this.txt.BackColor = Color.OrangeRed; this.LimitOK = false; }
                    if (rounded < AbsoluteLimits.Min) { this.txt.BackColor = Color.OrangeRed; this.LimitOK = false; }
                    if (rounded <= AbsoluteLimits.Max && rounded >=AbsoluteLimits.Min) 
                    { this.txt.BackColor = SystemColors.Window; this.LimitOK = true; }
                }
            }
            // The event fires only when the rounded and limited value differs; the box is
            // rewritten either way so the display is normalised.
            if (this._value != rounded) 
            {
                this._value = rounded;
                this.UpdateTXT(); 
                // Handlers receive null as their EventArgs.
                this.OnValueChanged(null); //Eigentliche Ereignis-Ausführung
            }
            else
            {
                this.UpdateTXT();
            }
        }//ENDE txt_Leave

        ///Schreibt "formatted(this._value)" in das Text-Feld
        private void UpdateTXT()
        {
            // The format string is "F" plus the digit count, e.g. 2 gives "F2", so 3.14159 shows
            // as "3.14", or "3,14" where the current culture uses a comma.
            this.txt.Text = this._value.ToString("F" + this._decimalplaces.ToString(), CultureInfo.CurrentCulture);
        }
		
		///Setzt die Control-Größe neu
		private void UC1Value_Double_Layout(Object Sender, LayoutEventArgs e)
        {
            lbl.Width = TextRenderer.MeasureText(lbl.Text, lbl.Font).Width;
            lbl.Left = 2;
            // Left to right, the controls are laid out as: caption at 2 px, a 3 px gap, the box,
            // then the unit 2 px after the box.
            txt.Left = lbl.Right + 3;
			lblUnit.Left = txt.Right + 3;
			// An empty unit is hidden, and the control ends 8 px after the box instead of 8 px
			// after the unit.
			if (lblUnit.Text != string.Empty)
            {
                lblUnit.Visible = true;
                lblUnit.Left = txt.Right + 2;
                this.Width = lblUnit.Right + 8;
            }
            else
            {
                lblUnit.Visible = false;
                this.Width = txt.Right + 8;
            }
        }//ENDE UC1Value_Double_Layout

        private void UC1Value_Double_Layout(LayoutEventArgs e)
        {
            UC1Value_Double_Layout(this, e);
        }

        private void CheckEnterKey(object sender, KeyEventArgs e)
        {//Nur in TXT-Obj ist RETURN verfügbar, nicht im UC...
            // Return triggers the same validation as leaving the box, because the text box handles
            // that key before the user control does.
            if (e.KeyCode == Keys.Return)
                (sender as TextBoxRevert).OnLeave(e); //Fall B siehe Fallunterscheidung bei txt_Leave()
        }//ENDE CheckEnterKey


        private void UC1Value_Double_ContextMenuStripChanged(object sender, EventArgs e)
        {//Damit bei Rechtsklick, - Copy - Paste auch auf txt wirkt! Ohne dass das Kinder-Control ein eigenes Kontextmenü-Obj erzeugt.
            // The text box takes the user control's ContextMenu, so copy and paste work on it
            // without a menu of its own.
            this.txt.ContextMenu = this.ContextMenu;
        }

        

        //Methods ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        public void TestForNewValues(object sender, EventArgs e)
        {
            txt_Leave(null, null); //erzeugt Fall B: nur rot werden bei Rechtsklick-verarbeitet
        }
        /// <summary>Aktualisiert das AbsoluteLimits-Objekt ohne die Objekt-Referenz zu ändern, wenn m in [m_min; m_max]</summary>
        public void SetAbsoluteLimits(zaltaVia.maxmin_class<double> newAbsoluteLimits)
        {
            if (newAbsoluteLimits == null) 
            {
                this.AbsoluteLimits = null;
                return; 
            }
            // An empty or inverted range is ignored and the previous limits stay in force.
            if (newAbsoluteLimits.Max <= newAbsoluteLimits.Min)
                return;

            if (AbsoluteLimits == null) //wenn noch keine Absolutwerte vorhanden waren
                this.AbsoluteLimits = new zaltaVia.maxmin_class<double>(newAbsoluteLimits.Max, newAbsoluteLimits.Min);
            else //vorhandenes Objekt verändern, nicht neue Referenz
            {
                // The existing limits object is updated in place, so other code holding the same
                // reference sees the new bounds.
                this.AbsoluteLimits.Max = newAbsoluteLimits.Max;
                this.AbsoluteLimits.Min = newAbsoluteLimits.Min;
            }

            if (_automaticcorrection) 
            {//Fall A:
                if (_value > newAbsoluteLimits.Max) { _value = newAbsoluteLimits.Max; txt.Text = Math.Round(_value, _decimalplaces).ToString("F"+_decimalplaces.ToString()); OnValueChanged(null); }
                if (_value < newAbsoluteLimits.Min) { _value = newAbsoluteLimits.Min; txt.Text = Math.Round(_value, _decimalplaces).ToString("F"+_decimalplaces.ToString()); OnValueChanged(null); }
            }
            else
            {
                // In flag mode this only marks an out-of-range value; a value already in range
                // keeps its current colour and LimitOK.
                if (_value > newAbsoluteLimits.Max) { this.txt.BackColor = Color.OrangeRed; this.LimitOK = false; }
                if (_value < newAbsoluteLimits.Min) { this.txt.BackColor = Color.OrangeRed; this.LimitOK = false; }
            }
        }//ENDE SetAbsoluteLimits
        

        //EventHandling-Event ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        public event EventHandler<EventArgs> ValueChanged;
        protected virtual void OnValueChanged(EventArgs e)
        {
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}
        
    }//ENDE Klasse UC1Value_Double
}//ENDE namespace
