/*
 * A dialog that builds a formula for a new series out of the series names passed in. The user
 * selects a name in the list, and the +, - and Mittelwert buttons insert a token for it at the
 * caret of the formula box; after each insert, ParseFormula checks the token sequence and enables
 * or disables Ok. Ok copies the formula into Formula and closes with DialogResult.OK, Cancel
 * closes with DialogResult.Cancel, and the caller then reads Formula and SeriesName. When the
 * mouse leaves the name box, the box is handed to MainFrm.CheckChannelNameDuplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace AlreTia
{
    public class frmNeueMessreihe : Form
    {
        /// <summary>
        /// These are the names from the caller; the list box is filled from them.
        /// </summary>
        private string[] _dianames;

        private IContainer components;
        private Label lblMessreihen;
        private TextBox txtFormula;
        private Label lblFormel;
        private Button btnminus;
        private Button btnplus;
        private Button btnMittelwert;
        private StatusStrip statusStrip;
        private Label lblHilfe1;
        private ToolTip toolTipHilfe;
        private Button btnOk;
        private Button btnCancel;
        private ListBox lBMessreihen;
        private Label lblName;
        private TextBoxRevert txtName;


        public frmNeueMessreihe(string[] DiaNames )
        {
            _dianames = DiaNames;
            InitializeComponent();
            lBMessreihen.Items.AddRange(_dianames);
            // At least one name is needed, since an empty array throws here. Preselecting the
            // first item means lBMessreihen.Text holds a name when a button is pressed.
            lBMessreihen.SelectedItem = _dianames[0];
        }

        /// <summary>
        /// Set from the formula box when Ok is clicked and read by the caller after the dialog
        /// closes.
        /// </summary>
        public string Formula { get; private set;}
        public string SeriesName {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// überprüft die eingegebene Formel.
        /// </summary>
        private bool ParseFormula(string Formel)
        {
            // The trimmed text is split on single spaces. A token counts only if it holds one of
            // these signs and, with spaces and its first sign trimmed from its ends, equals a list
            // entry; tokens without a sign are passed over. It returns false only for a known '#'
            // token whose previous signed token also had '#' as its first sign. For example, in
            // "#T1 #T2" the first token moves lastOperator from '=' to '#' and the second then
            // fails; empty text yields true.
            char[] AssignOps = { '=', '+', '-', '#' };
            string f = Formel.Trim(' ');
            string[] fparts = f.Split(' ');

            // The operator of the previous token, so the sequence is checked across tokens.
            char lastOperator = '=', currOperator;
            int operatorIndex;
            foreach (string item in fparts)
            {
                operatorIndex = item.IndexOfAny(AssignOps);
                if (operatorIndex > -1)
                {
                    currOperator = item[operatorIndex];
                    // current Operator gefunden!
                    // prüfe den String davor bzw danach gibt es Messreihen Strings
                    if (lBMessreihen.Items.Contains(item.Trim(' ').Trim(currOperator)))
                    {
                        switch (currOperator)
                        {
                            case '+':
                                lastOperator = '+';
                                break;
                            case '-':
                                lastOperator = '-';
                                break;
                            case '#':
                                if (lastOperator == '+' || lastOperator == '-' || lastOperator == '=')
                                {
                                    lastOperator = '#';
                                }
                                else
                                {
                                    return false;
                                }
                                break;
                            case ',':
                                return false;
                            case '=':
                                lastOperator = '=';
                                break;
                            default:
                                return false;
                        }
                    
                    }
                    // This runs for unknown tokens too, so their sign also becomes the previous
                    // sign for the next token.
                    lastOperator = currOperator;
                }
            }

            return true;
        }

        private void btnplus_Click(object sender, EventArgs e)
        {
            // The first operand always starts with '=', whichever button was used, e.g. "=T1".
            // Setting Text puts the caret at 0, so the insert position is kept.
            int caret = txtFormula.SelectionStart;
            if (txtFormula.Text.Length == 0)
                txtFormula.Text = "=" + lBMessreihen.Text;
            else
                txtFormula.Text = txtFormula.Text.Insert(caret, " +" + lBMessreihen.Text);

            // In the insert branch this puts the caret right after the new text: with caret 3 and
            // name T2, " +T2" is inserted and the caret moves to 7.
            txtFormula.SelectionStart = caret + lBMessreihen.Text.Length+2;
            if (ParseFormula(txtFormula.Text))
                btnOk.Enabled = true;
            else
                btnOk.Enabled = false;
        }

        private void btnminus_Click(object sender, EventArgs e)
        {
            int caret = txtFormula.SelectionStart;
            if (txtFormula.Text.Length == 0)
                txtFormula.Text = "=" + lBMessreihen.Text;
            else
                txtFormula.Text = txtFormula.Text.Insert(caret, " -" + lBMessreihen.Text);
            // This uses the same caret rule as btnplus: two characters for " -" plus the name.
            txtFormula.SelectionStart = caret + lBMessreihen.Text.Length+2;
            if (ParseFormula(txtFormula.Text))
                btnOk.Enabled = true;
            else
                btnOk.Enabled = false;
        }

        private void btnMittelwert_Click(object sender, EventArgs e)
        {
            int caret = txtFormula.SelectionStart;
            // An empty box starts with "=#(name,5)", and later averages are added with a plus
            // sign; 5 is always the second argument.
            if (txtFormula.Text.Length == 0)
                txtFormula.Text = "=#(" + lBMessreihen.Text + ",5)";
            else
                txtFormula.Text = txtFormula.Text.Insert(caret, " +#(" + lBMessreihen.Text + ",5)");
            // " +#(" and ",5)" are seven characters besides the name.
            txtFormula.SelectionStart = caret + lBMessreihen.Text.Length+7;
            if (ParseFormula(txtFormula.Text))
                btnOk.Enabled = true;
            else
                btnOk.Enabled = false;

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            Formula = txtFormula.Text;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Formula is not updated here, so callers should check DialogResult before using it.
            DialogResult = DialogResult.Cancel;
            Close();

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Formula is copied again here so it holds the box text as it was when the dialog
            // closed with OK.
            Formula = txtFormula.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void txtName_MouseLeave(object sender, EventArgs e)
        {
            // This runs when the pointer leaves the name box, not on focus loss; the box is passed
            // as sender and no event args are given.
            MainFrm.CheckChannelNameDuplicates(sender, null);            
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
            this.components = new Container();
            this.lblMessreihen = new Label();
            this.txtFormula = new TextBox();
            this.lblFormel = new Label();
            this.btnminus = new Button();
            this.btnplus = new Button();
            this.btnMittelwert = new Button();
            this.statusStrip = new StatusStrip();
            this.lblHilfe1 = new Label();
            this.toolTipHilfe = new ToolTip(this.components);
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.lBMessreihen = new ListBox();
            this.lblName = new Label();
            this.txtName = new TextBoxRevert();
            this.SuspendLayout();
            // 
            // lblMessreihen
            // 
            this.lblMessreihen.AutoSize = true;
            this.lblMessreihen.Location = new Point(12, 54);
            this.lblMessreihen.Name = "lblMessreihen";
            this.lblMessreihen.Size = new Size(64, 13);
            this.lblMessreihen.TabIndex = 1;
            this.lblMessreihen.Text = "Messreihen:";
            // 
            // txtFormula
            // 
            this.txtFormula.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFormula.Location = new Point(86, 208);
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new Size(297, 20);
            this.txtFormula.TabIndex = 2;
            // 
            // lblFormel
            // 
            this.lblFormel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblFormel.AutoSize = true;
            this.lblFormel.Location = new Point(12, 211);
            this.lblFormel.Name = "lblFormel";
            this.lblFormel.Size = new Size(68, 13);
            this.lblFormel.TabIndex = 3;
            this.lblFormel.Text = "Berechnung:";
            // 
            // btnminus
            // 
            this.btnminus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnminus.Location = new Point(275, 49);
            this.btnminus.Name = "btnminus";
            this.btnminus.Size = new Size(26, 23);
            this.btnminus.TabIndex = 5;
            this.btnminus.Text = "-";
            this.btnminus.UseVisualStyleBackColor = true;
            this.btnminus.Click += new EventHandler(this.btnminus_Click);
            // 
            // btnplus
            // 
            this.btnplus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnplus.Location = new Point(240, 49);
            this.btnplus.Name = "btnplus";
            this.btnplus.Size = new Size(29, 23);
            this.btnplus.TabIndex = 6;
            this.btnplus.Text = "+";
            this.btnplus.UseVisualStyleBackColor = true;
            this.btnplus.Click += new EventHandler(this.btnplus_Click);
            // 
            // btnMittelwert
            // 
            this.btnMittelwert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMittelwert.Location = new Point(307, 49);
            this.btnMittelwert.Name = "btnMittelwert";
            this.btnMittelwert.Size = new Size(75, 23);
            this.btnMittelwert.TabIndex = 7;
            this.btnMittelwert.Text = "Mittelwert";
            this.btnMittelwert.UseVisualStyleBackColor = true;
            this.btnMittelwert.Click += new EventHandler(this.btnMittelwert_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new Point(0, 282);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(395, 22);
            this.statusStrip.TabIndex = 8;
            this.statusStrip.Text = "statusStrip1";
            // 
            // lblHilfe1
            // 
            this.lblHilfe1.AutoSize = true;
            this.lblHilfe1.Location = new Point(24, 11);
            this.lblHilfe1.Name = "lblHilfe1";
            this.lblHilfe1.Size = new Size(0, 13);
            this.lblHilfe1.TabIndex = 9;
            // 
            // toolTipHilfe
            // 
            this.toolTipHilfe.IsBalloon = true;
            this.toolTipHilfe.Tag = "\"Wählen Sie eine Messreihe und klicken sie den Button für die gewünschte Operation. Fügen Sie beliebige weitere Messreihen hinzu.\"";
            this.toolTipHilfe.ToolTipTitle = "Hilfe";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(218, 243);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(308, 243);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lBMessreihen
            // 
            this.lBMessreihen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lBMessreihen.FormattingEnabled = true;
            this.lBMessreihen.Location = new Point(86, 49);
            this.lBMessreihen.MinimumSize = new Size(148, 108);
            this.lBMessreihen.Name = "lBMessreihen";
            this.lBMessreihen.Size = new Size(148, 147);
            this.lBMessreihen.TabIndex = 12;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(38, 19);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(38, 13);
            this.lblName.TabIndex = 13;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtName.Location = new Point(86, 16);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(148, 20);
            this.txtName.TabIndex = 15;
            this.txtName.MouseLeave += new EventHandler(this.txtName_MouseLeave);
            // 
            // frmNeueMessreihe
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(395, 304);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lBMessreihen);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblHilfe1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.btnMittelwert);
            this.Controls.Add(this.btnplus);
            this.Controls.Add(this.btnminus);
            this.Controls.Add(this.lblFormel);
            this.Controls.Add(this.txtFormula);
            this.Controls.Add(this.lblMessreihen);
            this.Name = "frmNeueMessreihe";
            this.Text = "Neue Messreihe";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
