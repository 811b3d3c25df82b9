/*
 * Provides a WinForms control with two text boxes for editing a low/high pair of doubles, checked
 * against each other and against optional absolute bounds. Values arrive through the Limits
 * property, SetAbsoluteLimits, or the boxes' Leave and Enter-key handlers. CheckLimits reports
 * which side failed as bit flags. A failing side is shown orange-red and still stored, or, with
 * automatic correction on, reverted or clamped. Values are rounded and formatted to DecimalPlaces,
 * and LimitKind only swaps label wording between analog and relay texts, English for en-US and
 * German otherwise.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace AlreTia.ModuleProperties {
    /// <summary>
    /// Selects which set of label texts LimitKind writes; it has no effect on validation.
    /// </summary>
    public enum limit_kind : byte { ANALOG, RELAIS }

    public partial class UC2Limits_Double : UserControl {

        /// <summary>
        /// The edited pair; setters copy values into this instance rather than replacing it.
        /// </summary>
        private zaltaVia.maxmin_class<double> _limit;
        private limit_kind _limitkind;
        /// <summary>
        /// When true, out-of-range entries are reverted or clamped instead of being kept and
        /// flagged orange-red.
        /// </summary>
        private bool _automaticcorrection;
        /// <summary>
        /// Digit count used both for Math.Round and for the "F" format string of both boxes.
        /// </summary>
        private ushort _decimalplaces;

        /// <summary>
        /// Bit flags: LIMITBOTH equals LIMITLOW | LIMITHIGH, so callers test single bits with
        /// &amp;.
        /// </summary>
        private enum LimitFail : int {
            LIMITOK = 0,
            LIMITLOW = 1,
            LIMITHIGH = 2,
            LIMITBOTH = 3,
        }

        #region constructors

        public UC2Limits_Double() {
            InitializeComponent();
            LimitKind = limit_kind.ANALOG;
            AbsoluteLimits = null;
            AllowEqual = false;
            _automaticcorrection = false;
            // Arguments are Max then Min, giving a default range of -100 to 300.
            _limit = new zaltaVia.maxmin_class<double>(300d, -100d);
            this.PerformAutoScale();
            // Runs after auto-scaling so the positions use the scaled label widths.
            ArrangeControls();
        }

        public UC2Limits_Double(limit_kind KindOf, zaltaVia.maxmin_class<double> absLimits) {
            InitializeComponent();
            LimitKind = KindOf;
            AbsoluteLimits = absLimits;
            AllowEqual = false;
            _automaticcorrection = false;
            _limit = new zaltaVia.maxmin_class<double>(300d, -100d);
            this.PerformAutoScale();
            ArrangeControls();
        }

        public UC2Limits_Double(zaltaVia.maxmin_class<double> absLimits) {
            InitializeComponent();
            AbsoluteLimits = absLimits;
            AllowEqual = false;
            _automaticcorrection = false;
            LimitKind = limit_kind.ANALOG;
            _limit = new zaltaVia.maxmin_class<double>(300d, -100d);
            this.PerformAutoScale();
            ArrangeControls();
        }

        #endregion

        #region properties

        public zaltaVia.maxmin_class<double> AbsoluteLimits { get; private set; }

        public bool AllowEqual { get; set; }

        /// <summary>
        /// Reports enabled only when both boxes are; the setter also toggles every item of an
        /// attached ContextMenu.
        /// </summary>
        public bool Enabled {
            get {
                return txtHigh.Enabled && txtLow.Enabled;
            }
            set {
                txtHigh.Enabled = value;
                txtLow.Enabled = value;
                if(this.ContextMenu != null) {
                    foreach(MenuItem item in this.ContextMenu.MenuItems) {
                        item.Enabled = value;
                    }
                }
            }
        }

        public ushort DecimalPlaces {
            get {
                return _decimalplaces;
            }
            // Rounds the stored values too, so e.g. with 1 place a Min of 12.34 becomes 12.3 and
            // shows as "12.3".
            set {
                _decimalplaces = value;
                _limit.Min = Math.Round(_limit.Min, _decimalplaces);
                _limit.Max = Math.Round(_limit.Max, _decimalplaces);
                UpdatetxtLow();
                UpdatetxtHigh();
            }
        }

        public zaltaVia.maxmin_class<double> Limits {
            get {
                // Returns the internal instance, so changes made through it bypass CheckLimits and
                // do not refresh the boxes.
                return _limit;
            }
            set {
                // A null assignment is ignored and leaves the current limits untouched.
                if(value == null) {
                    return;
                }
                LimitFail fail = CheckLimits(value.Max, value.Min);
                if(fail == LimitFail.LIMITOK) {
                    txtLow.BackColor = SystemColors.Window;
                    txtHigh.BackColor = SystemColors.Window;
                    _limit.Min = value.Min;
                    _limit.Max = value.Max;
                    UpdatetxtLow();
                    UpdatetxtHigh();
                    LimitOK = true;
                    return;
                }
                // Only the failing side is stored and flagged; when automatic correction is on, a
                // failing value is not stored at all and the old one stays.
                if((fail & LimitFail.LIMITHIGH) == LimitFail.LIMITHIGH && !_automaticcorrection) {
                    _limit.Max = value.Max;
                    UpdatetxtHigh();
                    txtHigh.BackColor = Color.OrangeRed;
                    LimitOK = false;
                }
                if((fail & LimitFail.LIMITLOW) == LimitFail.LIMITLOW && !_automaticcorrection) {
                    _limit.Min = value.Min;
                    UpdatetxtLow();
                    txtLow.BackColor = Color.OrangeRed;
                    LimitOK = false;
                }
            }
        }

        public limit_kind LimitKind {
            get {
                return _limitkind;
            }
            set {
                switch(value) {
                    case limit_kind.ANALOG:
                        // Only the exact en-US UI culture gets English text; any other culture
                        // gets the German labels.
                        if(CultureInfo.CurrentUICulture.Name.Equals("en-US")) {
                            lbl.Text = "Analog Limits";
                        } else {
                            lbl.Text = "Analog-Grenzwerte:";
                        }
                        // The analog labels map 0 V and 10 V to the two temperatures and are the
                        // same in every culture.
                        lblLow.Text = "0V = ";
                        lblLowUnit.Text = "°C";
                        lblHigh.Text = "10V = ";
                        lblHighUnit.Text = "°C";
                        break;
                    case limit_kind.RELAIS:
                        if(CultureInfo.CurrentUICulture.Name.Equals("en-US")) {
                            lbl.Text = "Relais Limits";
                            lblLow.Text = "Off ↙:";
                            lblLowUnit.Text = "°C";
                            lblHigh.Text = "On ↗:";
                            lblHighUnit.Text = "°C";
                        } else {
                            lbl.Text = "Relais-Grenzwerte:";
                            lblLow.Text = "aus ↙:";
                            lblLowUnit.Text = "°C";
                            lblHigh.Text = "an ↗:";
                            lblHighUnit.Text = "°C";
                        }
                        break;
                    default:
                        // An undefined enum value leaves both the labels and the stored kind
                        // unchanged.
                        return;
                }
                _limitkind = value;
            }
        }

        /// <summary>
        /// Set true only when a full check passes; failing paths set it false.
        /// </summary>
        public bool LimitOK { get; private set; }

        public bool AutomaticCorrection {
            get {
                return _automaticcorrection;
            }
            set {
                _automaticcorrection = value;
                // Reassigning the same instance reruns the Limits setter's validation, refreshing
                // texts and colors for the new mode.
                Limits = _limit;
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Raised with null event arguments after the low value is stored or clamped.
        /// </summary>
        public event EventHandler<EventArgs> LowChanged;

        protected virtual void OnLowChanged(EventArgs e) {
            if(LowChanged != null) {
                LowChanged(this, e);
            }
        }

        public event EventHandler<EventArgs> HighChanged;

        protected virtual void OnHighChanged(EventArgs e) {
            if(HighChanged != null) {
                HighChanged(this, e);
            }
        }

        #endregion

        #region public functions

        /// <summary>
        /// A null argument removes the absolute bounds; an inverted pair (or an equal pair when
        /// AllowEqual is false) is ignored and the old bounds stay.
        /// </summary>
        public void SetAbsoluteLimits(zaltaVia.maxmin_class<double> newAbsoluteLimits) {
            if(newAbsoluteLimits == null) {
                AbsoluteLimits = null;
                return;
            }
            if(AllowEqual) {
                if(newAbsoluteLimits.Max < newAbsoluteLimits.Min) {
                    return;
                }
            } else if(newAbsoluteLimits.Max <= newAbsoluteLimits.Min) {
                return;
            }
            // Values are copied into the existing bounds object instead of keeping the caller's
            // instance.
            if(AbsoluteLimits == null) {
                AbsoluteLimits = new zaltaVia.maxmin_class<double>(newAbsoluteLimits.Max, newAbsoluteLimits.Min);
            } else {
                AbsoluteLimits.Max = newAbsoluteLimits.Max;
                AbsoluteLimits.Min = newAbsoluteLimits.Min;
            }
            if(_automaticcorrection) {
                // Clamps the high side, e.g. bounds 0..100 with Max 120 set Max to 100; a Max at
                // or below the new minimum is also moved to 100.
                if(_limit.Max > newAbsoluteLimits.Max | _limit.Max <= newAbsoluteLimits.Min) {
                    _limit.Max = newAbsoluteLimits.Max;
                    OnHighChanged(null);
                    txtHigh.Text = Math.Round(_limit.Max, _decimalplaces).ToString("F" + _decimalplaces.ToString());
                }
                // Same for the low side: with bounds 0..100, Min -10 becomes 0, and a Min at or
                // above 100 becomes 0 as well.
                if(_limit.Min < newAbsoluteLimits.Min | _limit.Min >= newAbsoluteLimits.Max) {
                    _limit.Min = newAbsoluteLimits.Min;
                    OnLowChanged(null);
                    txtLow.Text = Math.Round(_limit.Min, _decimalplaces).ToString("F" + _decimalplaces.ToString());
                }
            } else {
                // Without correction the values stay as they are, and only the sides now outside
                // the bounds are redrawn and marked orange-red.
                LimitFail fail = CheckLimits(_limit.Max, _limit.Min);
                if((fail & LimitFail.LIMITHIGH) == LimitFail.LIMITHIGH) {
                    UpdatetxtHigh();
                    txtHigh.BackColor = Color.OrangeRed;
                    LimitOK = false;
                }
                if((fail & LimitFail.LIMITLOW) == LimitFail.LIMITLOW) {
                    UpdatetxtLow();
                    txtLow.BackColor = Color.OrangeRed;
                    LimitOK = false;
                }
            }
        }

        /// <summary>
        /// Has an event-handler signature so outside events can commit text typed into whichever
        /// box has focus without waiting for it to lose focus.
        /// </summary>
        public void TestForNewValues(object sender, EventArgs e) {
            if(txtLow.Focused) {
                txtLow_Leave(null, null);
            }
            if(txtHigh.Focused) {
                txtHigh_Leave(null, null);
            }
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Lays the parts out left to right: a 6-pixel gap between groups and 3 pixels between a
        /// label, its box and its unit.
        /// </summary>
        private void ArrangeControls() {
            lbl.Left = 5;
            lblLow.Left = lbl.Right + 6;
            txtLow.Left = lblLow.Right + 3;
            lblLowUnit.Left = txtLow.Right + 3;
            lblHigh.Left = lblLowUnit.Right + 6;
            txtHigh.Left = lblHigh.Right + 3;
            lblHighUnit.Left = txtHigh.Right + 3;
        }

        private void UpdatetxtLow() {
            // Formats with the current culture, e.g. 2 places turns -100 into "-100.00" under
            // en-US.
            txtLow.Text = _limit.Min.ToString("F" + _decimalplaces.ToString(), CultureInfo.CurrentCulture);
        }

        private void UpdatetxtHigh() {
            txtHigh.Text = _limit.Max.ToString("F" + _decimalplaces.ToString(), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Worked cases with AllowEqual false and bounds -50..150: (50, 50) gives LIMITBOTH; (200,
        /// 0) gives LIMITHIGH; (100, -60) gives LIMITLOW.
        /// </summary>
        private LimitFail CheckLimits(double High, double Low) {
            LimitFail result = LimitFail.LIMITOK;
            if(AllowEqual) {
                if(High < Low) {
                    result = LimitFail.LIMITBOTH;
                }
            } else if(High <= Low) {
                result = LimitFail.LIMITBOTH;
            }
            // With no absolute bounds only the order of the pair is checked.
            if(AbsoluteLimits != null) {
                if(Low < AbsoluteLimits.Min) {
                    result |= LimitFail.LIMITLOW;
                }
                if(High > AbsoluteLimits.Max) {
                    result |= LimitFail.LIMITHIGH;
                }
            }
            return result;
        }

        /// <summary>
        /// Forwards double-clicks on the child labels, which are wired here by the designer code,
        /// to this control's own MouseDoubleClick event.
        /// </summary>
        private void MouseDoubleClicked(object Sender, MouseEventArgs e) {
            this.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Parses with the current culture and rounds to DecimalPlaces; a text that fails to parse
        /// calls Revert on the box and leaves the limit unchanged.
        /// </summary>
        private void txtLow_Leave(object Sender, EventArgs e) {
            double newValue = 0d;
            try {
                newValue = Math.Round(Convert.ToDouble(txtLow.Text, CultureInfo.CurrentCulture), _decimalplaces);
            } catch(OverflowException) {
                txtLow.Revert();
                return;
            } catch(FormatException) {
                txtLow.Revert();
                return;
            } catch(ArgumentOutOfRangeException) {
                txtLow.Revert();
                return;
            }
            // An inverted pair sets LIMITBOTH, whose LIMITLOW bit is set, so a low value at or
            // above the high one is handled like one below the absolute minimum, e.g. Max 100 with
            // new Min 100.
            if((CheckLimits(_limit.Max, newValue) & LimitFail.LIMITLOW) == LimitFail.LIMITLOW) {
                if(_automaticcorrection) {
                    txtLow.Revert();
                    return;
                }
                txtLow.BackColor = Color.OrangeRed;
            } else {
                txtLow.BackColor = SystemColors.Window;
            }
            _limit.Min = newValue;
            UpdatetxtLow();
            // Rechecked on the stored pair so LimitOK reflects both sides, not just the low one.
            LimitOK = CheckLimits(_limit.Max, _limit.Min) == LimitFail.LIMITOK;
            OnLowChanged(null);
            // Revalidates the high box once; passing txtLow as sender stops txtHigh_Leave from
            // calling back here.
            if(Sender != txtHigh) {
                txtHigh_Leave(txtLow, e);
            }
        }

        /// <summary>
        /// Mirrors txtLow_Leave for the high value, catching overflow and format errors with
        /// Revert.
        /// </summary>
        private void txtHigh_Leave(object Sender, EventArgs e) {
            double newValue = 0d;
            try {
                newValue = Math.Round(Convert.ToDouble(txtHigh.Text, CultureInfo.CurrentCulture), _decimalplaces);
            } catch(OverflowException) {
                txtHigh.Revert();
                return;
            } catch(FormatException) {
                txtHigh.Revert();
                return;
            }
            if((CheckLimits(newValue, _limit.Min) & LimitFail.LIMITHIGH) == LimitFail.LIMITHIGH) {
                if(_automaticcorrection) {
                    txtHigh.Revert();
                    return;
                }
                txtHigh.BackColor = Color.OrangeRed;
            } else {
                txtHigh.BackColor = SystemColors.Window;
            }
            _limit.Max = newValue;
            UpdatetxtHigh();
            LimitOK = CheckLimits(_limit.Max, _limit.Min) == LimitFail.LIMITOK;
            OnHighChanged(null);
            // Passing txtHigh as sender keeps the two handlers from calling each other more than
            // once.
            if(Sender != txtLow) {
                txtLow_Leave(txtHigh, e);
            }
        }

        private void UC2Limits_Double_ContextMenuStripChanged(object sender, EventArgs e) {
            // Copies this control's ContextMenu to both boxes so right-clicking them shows the
            // same menu.
            txtHigh.ContextMenu = this.ContextMenu;
            txtLow.ContextMenu = this.ContextMenu;
        }

        /// <summary>
        /// Pressing Return runs the box's leave handling, so a value is committed without moving
        /// focus.
        /// </summary>
        private void CheckEnterKey(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Return) {
                (sender as TextBoxRevert).OnLeave(e);
            }
        }

        #endregion
    }
}
