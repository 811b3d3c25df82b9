/*
 * Presents one diagram object as a chart window and also builds a small group box, meant for
 * another container, holding channel names, the log interval and a thumbnail chart. After
 * construction, AddSeries puts each series into the thumbnail, the main chart, the context menu
 * and the legend list, while series 0 of the main chart is the day-marker series. Mouse drag and
 * wheel move the main chart's axis limits, RegisterCard_Selected copies those limits into the
 * settings boxes, and the boxes' Leave handlers parse edits back into the limits. In rolling mode
 * RollChart follows the first data series, and the close button only hides the form.
 */
using AlreTia.Devices;
using zaltaVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace AlreTia
{
    public class visDiagramclass : Form
    {
        /// <summary>
        /// Time-only format given to every series added through AddSeries as its label format.
        /// </summary>
        private const string cTimeFormat = "HH:mm:ss";
        /// <summary>
        /// Day and time format used for the main chart's X labels outside elapsed mode, and for
        /// exported timestamps when the log interval is one second or more.
        /// </summary>
        private const string cDateTimeFormat = "dd.MM.yy HH:mm:ss";
        private const string cTimeFormatMsec = "HH:mm:ss,0";
        private const string cDateTimeFormatMsec = "dd.MM.yy HH:mm:ss,0";

        private Label lblChannels;
        private Label lblInterval;
        private Label lblValueCount;
        /// <summary>
        /// Chart area of the thumbnail; RollPreviewChart moves its X limits so only the newest
        /// points are in view.
        /// </summary>
        private ChartArea defaultChA;
        /// <summary>
        /// Thumbnail chart inside box; AddSeries adds every series here as well, and a double click
        /// on it shows or hides this form.
        /// </summary>
        public Chart previewdiagram;
        /// <summary>
        /// Group box meant to be placed in another container; the position properties at the end of
        /// the class read and write it, not the form.
        /// </summary>
        private GroupBox box;

        /// <summary>
        /// Index of the first thumbnail point in view; it only grows, by at most one per
        /// RollPreviewChart call.
        /// </summary>
        private int axisXmin;

        public GroupBox Box
        {
            get { return box; }
        }

        /// <summary>
        /// Series names joined with "; " in the order AddSeries received them; empty until the
        /// first series arrives.
        /// </summary>
        private string _channelnames = "";
        /// <summary>
        /// Index of the last thumbnail point; -1 until RollPreviewChart first runs.
        /// </summary>
        private int axisXmax = -1;

        /// <summary>
        /// One legend item per series in the order added; AddSeries stacks each 24 pixels below the
        /// previous one, and DelSeries and ChangeName find items by name.
        /// </summary>
        private List<visLegendItem> Legende = new List<visLegendItem>();

        private Chart chart;
        public IContainer Components;
        private ChartArea chartArea;
        private MenuStrip menuStripChart;
        private ToolStripMenuItem newSeriesTSMI;
        private ToolStripMenuItem saveSeriesTSMI;
        private ContextMenuStrip CMSChart;
        /// <summary>
        /// Mouse position at the last button press, in chart pixels; chart_MouseUp measures the
        /// drag from it.
        /// </summary>
        private int mousepos_x;
        private int mousepos_y;
        /// <summary>
        /// Set on press and cleared on release, on Ctrl double click and on leaving the chart;
        /// while set, MouseMove keeps the drag cursor.
        /// </summary>
        private bool isDragging;
        private TabControl TCTabs;
        private TabPage TPLegend;
        private TabPage TPProperties;
        private RadioButton rbscale;
        private Label lblminx;
        private TextBoxRevert txtminx;
        private Label lblmaxx;
        private TextBoxRevert txtmaxx;
        private CheckBox cBelapsed;
        private RadioButton rbroll;
        private Label lbllengthx;
        private TextBoxRevert txtlengthx;
        private CheckBox cBLockY;
        private Label lblminy;
        private Label lblmaxy;
        private TextBoxRevert txtminy;
        private TextBoxRevert txtmaxy;
        private Button btnDelete;
        /// <summary>
        /// Supplies the data ranges (XScale, YScale, TimeMin, TimeMax), the log interval, the roll
        /// length and the formula parsing used throughout.
        /// </summary>
        private Diagramclass diagram;
        /// <summary>
        /// Point series of day markers, added as series 0 of the main chart; each point sits at the
        /// Y axis minimum and carries a day-count label.
        /// </summary>
        private Seriesclass daymarkers;
        /// <summary>
        /// Control that held focus before the mouse entered the chart, so chart_MouseLeave can hand
        /// focus back.
        /// </summary>
        private Control focused;
        private bool mSaveMilliSeconds;
        /// <summary>
        /// Menu entry named after the diagram whose click toggles this form like a thumbnail double
        /// click; Dispose releases it.
        /// </summary>
        public ToolStripMenuItem DiagramMenuItem;

        //Konstruktor
        public visDiagramclass(Diagramclass Diagram)
        {
            diagram = Diagram;
            // diagram is set before this call because building the controls reads its name, log
            // interval and roll length and wires the delete button to it.
            InitializeComponent();

            this.Text = diagram.Name;
        }

        protected override void Dispose(bool disposing)
        {
            // Components is created in InitializeComponent, so after a completed construction this
            // branch runs whenever disposing is true.
            if (disposing && (Components != null))
            {
                DiagramMenuItem.Dispose();

                Components.Dispose();

                foreach (visLegendItem _li in Legende)
                    _li.Dispose();

                Legende.Clear();

                foreach (Control _c in Controls)
                    _c.Dispose();

                Controls.Clear();

                // box can sit in a parent outside this form, so it is detached from there before
                // its children and the box itself are disposed.
                if (box.Parent != null)
                    box.Parent.Controls.Remove(box);

                foreach (Control _c in box.Controls)
                    _c.Dispose();

                box.Dispose();
            }
            base.Dispose(disposing);
        }

        //
        //Sub-Routinen
        //
        private static void SetWidthByText(object sender, EventArgs e)
        {
            // Sets the control's width to its text width measured in a new font of the same name
            // and size; radio buttons get 20 pixels more. Types are compared exactly, so a
            // subclass of these controls, or any other control type, is left unchanged. It has
            // event-handler shape but is called directly with a null EventArgs.
            if (sender.GetType() == typeof(Label))
            {
                using (Font font = new Font((sender as Label).Font.Name, (sender as Label).Font.Size))
                    (sender as Label).Width = TextRenderer.MeasureText((sender as Label).Text, font).Width;
                return;
            }
            if (sender.GetType() == typeof(TextBox))
            {
                using (Font font = new Font((sender as TextBox).Font.Name, (sender as TextBox).Font.Size))
                    (sender as TextBox).Width = TextRenderer.MeasureText((sender as TextBox).Text, font).Width;
                return;
            }
            if (sender.GetType() == typeof(RadioButton))
            {
                using (Font font = new Font((sender as RadioButton).Font.Name, (sender as RadioButton).Font.Size))
                    (sender as RadioButton).Width = 20 + TextRenderer.MeasureText((sender as RadioButton).Text, font).Width;
                return;
            }
        }

        /// <summary>
        /// Builds the group box first, because its size and the thumbnail's position come from the
        /// label positions, then the form: a menu with two items, the chart beside a 200-pixel-wide
        /// tab control, and a settings page whose text boxes apply on Leave or Return. Scaling mode
        /// is checked at start and the rolling controls are hidden. The day-marker series is added
        /// last here, so it is series 0 of the main chart and every series from AddSeries has index
        /// 1 or more, which SetChartRolling and saveSeries_Click rely on.
        /// </summary>
        private void InitializeComponent()
        {
            box = new GroupBox();
            box.SuspendLayout();

            box.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            box.AutoSize = false;
            box.Location = new Point(0, 0);
            box.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            box.Text = "Diagramm: " + diagram.Name;
            box.Name = diagram.Name;

            box.TabStop = false;
            box.MouseEnter += new EventHandler(Diagrambox_Enter);
            box.MouseLeave += new EventHandler(Diagrambox_Leave);


            lblChannels = new Label() { Name = "lblChannels", AutoSize = true, MinimumSize = new Size(160, 13), TabStop = false };
            lblChannels.Left = 6;
            lblChannels.Top = 18;
            lblChannels.Text = _channelnames;

            lblInterval = new Label() { Name = "lblInterval", AutoSize = true, Size = new Size(70, 13), TabStop = false };
            lblInterval.Left = lblChannels.Left;
            lblInterval.Top = lblChannels.Bottom + 3;
            lblInterval.Text = "Interval: " + diagram.LogInterval.TotalSeconds.ToString() + " s";

            lblValueCount = new Label() { Name = "lblValueCount", AutoSize = true, Size = new Size(50, 13), TabStop = false };
            lblValueCount.Left = lblInterval.Right + 3;
            lblValueCount.Top = lblInterval.Top;
            lblValueCount.Text = "kB aus  Werten";

            defaultChA = new ChartArea("default");
            defaultChA.AxisX.LabelStyle.Enabled = false;
            defaultChA.AxisX.Interval = 1;
            defaultChA.AxisX.IntervalType = DateTimeIntervalType.Seconds;
            defaultChA.AxisX.IntervalOffset = 1;
            defaultChA.AxisX.LineWidth = 0;
            defaultChA.AxisX.MajorGrid.Enabled = false;
            defaultChA.AxisX.MajorTickMark.Enabled = false;
            defaultChA.AxisX.LabelStyle.Enabled = false;
            defaultChA.AxisY.LineWidth = 0;
            defaultChA.AxisY.MajorGrid.Enabled = false;
            defaultChA.AxisY.MajorTickMark.Enabled = false;
            defaultChA.AxisY.LabelStyle.Enabled = false;

            Legend _leg = new Legend();
            _leg.Name = "Legende";

            box.Width = 170 + lblChannels.Right + 6;
            box.Height = lblValueCount.Bottom + 4;
            previewdiagram = new Chart() { Name = "preview" + diagram.Name, Left = lblChannels.Right + 3, Top = 7, Size = new Size(170, lblValueCount.Bottom - lblChannels.Top + 13), TabStop = false };
            previewdiagram.ChartAreas.Add(defaultChA);
            previewdiagram.MouseDoubleClick += previewdiagram_MouseDoubleClick;

            btnDelete = new Button();
            btnDelete.Name = "btnDelete";
            btnDelete.BackgroundImage = Icons.error_red_12X12;
            btnDelete.BackgroundImageLayout = ImageLayout.Center;
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.FlatStyle = FlatStyle.Flat;
            btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDelete.Size = new Size(16, 16);
            btnDelete.TabIndex = 5;
            btnDelete.TabStop = true;
            btnDelete.Left = box.Right - 20;
            btnDelete.Top = box.Top;
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += diagram.Delete;
            btnDelete.Hide();

            previewdiagram.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            box.Controls.AddRange(new Control[] { lblChannels, lblInterval, lblValueCount, btnDelete, previewdiagram });
            box.ResumeLayout(true);

            this.Components = new Container();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.menuStripChart = new System.Windows.Forms.MenuStrip();
            this.TPLegend = new System.Windows.Forms.TabPage();
            this.TPProperties = new System.Windows.Forms.TabPage();
            this.TCTabs = new System.Windows.Forms.TabControl();

            this.cBLockY = new CheckBox() { Checked = false };

            this.CMSChart = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.CMSChart.SuspendLayout();

            this.ClientSize = new System.Drawing.Size(510, 400);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.CMSChart.SuspendLayout();

            this.SuspendLayout();

            this.menuStripChart.Location = new System.Drawing.Point(0, 0);
            this.menuStripChart.Name = "menuStripChart";
            this.menuStripChart.Size = new System.Drawing.Size(510, 24);
            this.menuStripChart.TabIndex = 1;
            this.menuStripChart.Text = "menuStripChart";

            this.chartArea.Name = "default";

            this.chart.Name = diagram.Name;
            this.chart.Text = diagram.Name;
            this.chart.ChartAreas.Add(chartArea);

            this.chart.Dock = DockStyle.None;
            this.chart.Location = new Point(0, 24);
            this.chart.Size = new Size(ClientSize.Width - 200, ClientSize.Height - 24);
            this.chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chart.TabIndex = 2;
            this.chart.MouseDoubleClick += chart_DoubleClick;
            this.chart.MouseEnter += chart_MouseEnter;
            this.chart.MouseLeave += chart_MouseLeave;
            this.chart.MouseWheel += chart_MouseWheel;
            this.chart.MouseDown += chart_MouseDown;
            this.chart.MouseUp += chart_MouseUp;
            this.chart.MouseMove += chart_MouseMove;

            this.chartArea.AxisX.LabelStyle.Format = cDateTimeFormat;
            this.chartArea.AxisX.IntervalType = DateTimeIntervalType.Seconds;

            this.TCTabs.Controls.Add(this.TPLegend);
            this.TCTabs.Controls.Add(this.TPProperties);
            this.TCTabs.AutoSize = false;
            this.TCTabs.Location = new Point(chart.Right, chart.Top);
            this.TCTabs.Name = "TCTabs";
            this.TCTabs.SelectedIndex = 0;
            this.TCTabs.Size = new Size(200, chart.Height);
            this.TCTabs.TabIndex = 5;
            this.TCTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.TCTabs.Selected += new TabControlEventHandler(RegisterCard_Selected);

            this.TPLegend.Location = new Point(4, 22);
            this.TPLegend.Name = "TPLegend";
            this.TPLegend.Padding = new Padding(3);
            this.TPLegend.Size = new Size(192, 74);
            this.TPLegend.TabIndex = 0;
            this.TPLegend.Text = "Legende";
            this.TPLegend.UseVisualStyleBackColor = true;

            this.TPProperties.Location = new Point(4, 22);
            this.TPProperties.Name = "TPProperties";
            this.TPProperties.Padding = new Padding(3);
            this.TPProperties.Size = new Size(192, 74);
            this.TPProperties.TabIndex = 1;
            this.TPProperties.Text = "Einstellungen";
            this.TPProperties.UseVisualStyleBackColor = true;

            Label lblx = new Label() { AutoSize = true, Text = "X-Achse:", Top = 16, Left = 4 };
            this.rbroll = new RadioButton() { Name = "rbroll", Text = "Rollen", Checked = false, Left = lblx.Left + 2, Top = lblx.Bottom };
            SetWidthByText(rbroll, null);
            this.rbscale = new RadioButton() { Name = "rbscale", Text = "Skalieren", Checked = true, Left = rbroll.Right + 2, Top = lblx.Bottom };
            this.rbscale.CheckedChanged += new EventHandler(rbXtype_Changed);
            SetWidthByText(rbscale, null);
            this.lblminx = new Label() { AutoSize = true, Name = "lblminx", Text = "Min:", Top = rbroll.Bottom, Left = lblx.Left + 2 };
            SetWidthByText(lblminx, null);
            this.txtminx = new TextBoxRevert() { Name = "txtminx", Width = 70, Height = 32, Top = lblminx.Bottom, Left = lblminx.Left, Multiline = true, WordWrap = true };
            this.txtminx.KeyUp += new KeyEventHandler(CheckEnterKey);
            this.txtminx.Leave += new EventHandler(CheckXAxisValues);
            this.lblmaxx = new Label() { Name = "lblmaxx", Text = "Max:", AutoSize = true, Top = lblminx.Top, Left = txtminx.Right + 6 };
            SetWidthByText(lblmaxx, null);
            this.txtmaxx = new TextBoxRevert() { Name = "txtmaxx", Text = "-", Width = 70, Height = 32, Top = lblminx.Bottom, Left = lblmaxx.Left, Multiline = true, WordWrap = true };
            this.txtmaxx.KeyUp += new KeyEventHandler(CheckEnterKey);
            this.txtmaxx.Leave += new EventHandler(CheckXAxisValues);
            this.cBelapsed = new CheckBox() { Name = "cBelapsed", Top = txtmaxx.Bottom, Left = lblminx.Left, Text = "vergangene Zeit", Checked = false };
            this.cBelapsed.Click += new EventHandler(CheckElapsed);
            this.lbllengthx = new Label() { AutoSize = true, Name = "lbllengthx", Text = "rollende Länge:", Top = rbroll.Bottom + 3, Left = lblx.Left + 2, Visible = false };
            SetWidthByText(lbllengthx, null);
            this.txtlengthx = new TextBoxRevert() { Name = "txtlengthx", Width = 70, Top = lbllengthx.Top - 3, Left = lbllengthx.Right, Visible = false };
            this.txtlengthx.Text = diagram.RollDifference.ToString();
            this.txtlengthx.KeyUp += new KeyEventHandler(CheckEnterKey);
            this.txtlengthx.Leave += new EventHandler(ChangeRolling);
            this.TPProperties.Controls.AddRange(new Control[] { lblx, lblminx, txtminx, lblmaxx, txtmaxx, cBelapsed, rbroll, rbscale, lbllengthx, txtlengthx });
            this.TPProperties.GotFocus += new EventHandler(RegisterCard_Selected);


            Label lbly = new Label() { AutoSize = true, Text = "Y-Achse:", Top = cBelapsed.Bottom + 12, Left = lblx.Left };

            this.cBLockY.Location = new Point(lbly.Right + 10, lbly.Top);
            this.cBLockY.Text = "Y festhalten";

            this.lblmaxy = new Label() { Name = "lblmaxy", Text = "Max:", AutoSize = true, Top = lbly.Bottom, Left = lblx.Left + 4 };
            SetWidthByText(lblmaxy, null);
            this.txtmaxy = new TextBoxRevert() { Name = "txtmaxy", Width = 70, Top = lblmaxy.Top - 3, Left = lblmaxy.Right + 3 };
            this.txtmaxy.KeyUp += new KeyEventHandler(CheckEnterKey);
            this.txtmaxy.Leave += new EventHandler(CheckYAxisValues);

            this.lblminy = new Label() { Name = "lblminy", Text = "Min:", AutoSize = true, Top = txtmaxy.Bottom + 5, Left = lblmaxy.Left };
            SetWidthByText(lblminy, null);
            this.txtminy = new TextBoxRevert() { Name = "txtminy", Width = 70, Top = lblminy.Top - 3, Left = lblmaxy.Right + 3 };
            this.txtminy.KeyUp += new KeyEventHandler(CheckEnterKey);
            this.txtminy.Leave += new EventHandler(CheckYAxisValues);



            this.TPProperties.Controls.AddRange(new Control[] { lbly, lblminy, txtminy, lblmaxy, txtmaxy, cBLockY });


            this.newSeriesTSMI = new System.Windows.Forms.ToolStripMenuItem("Neue Serie", null, new EventHandler(this.newSeries_Click));
            this.saveSeriesTSMI = new System.Windows.Forms.ToolStripMenuItem("Speichere Serie", null, saveSeries_Click);

            //add everything to the chart
            this.MainMenuStrip = this.menuStripChart;
            this.menuStripChart.Items.Add(this.newSeriesTSMI);
            this.menuStripChart.Items.Add(this.saveSeriesTSMI);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.menuStripChart);
            this.Controls.Add(this.chart);
            this.Controls.Add(TCTabs);
            this.CMSChart.ResumeLayout(false);
            this.CMSChart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
            this.PerformAutoScale();

            DiagramMenuItem = new ToolStripMenuItem(diagram.Name);
            DiagramMenuItem.Name = diagram.Name;
            DiagramMenuItem.Click += previewdiagram_MouseDoubleClick;

            daymarkers = new Seriesclass(this);
            daymarkers.Name = "Daymarkers";
            daymarkers.XValueType = ChartValueType.DateTime;
            daymarkers.ChartType = SeriesChartType.Point;
            daymarkers.Color = Color.Red;
            daymarkers.MarkerColor = Color.Red;
            daymarkers.LabelForeColor = Color.Red;
            this.chart.Series.Add(daymarkers);
            this.chart.Series.Last().Name = daymarkers.Name;
            this.FormClosing += new FormClosingEventHandler(NoCloseDiagram);

        }

        /// <summary>
        /// Runs on OnPointAdded of every series from AddSeries and keeps the thumbnail on the
        /// newest points of its first series: axisXmax becomes the last index and axisXmin advances
        /// by one once the gap exceeds 30. E.g. with 32 points the gap is 31, so the view moves to
        /// points 1 to 31; as calls follow added points, 31 points stay in view.
        /// </summary>
        private void RollPreviewChart(object sender, EventArgs e)
        {
            axisXmax = previewdiagram.Series.First().Points.Count - 1;
            if (axisXmax - axisXmin > 30)
                axisXmin++;
            // With no points yet Points[0] is out of range; the exception is swallowed and the
            // thumbnail limits stay as they were.
            try
            {
                defaultChA.AxisX.Minimum = previewdiagram.Series.First().Points[axisXmin].XValue;
                defaultChA.AxisX.Maximum = previewdiagram.Series.First().Points[axisXmax].XValue;
            }
            catch (ArgumentOutOfRangeException) { }
        }

        //
        //Eventhandler für Layoutfunktionen
        //


        private void Diagrambox_Enter(object sender, EventArgs e)
        {
            // Mouse entering the box reveals its delete button, which starts hidden.
            if (!btnDelete.Visible)
                btnDelete.Show();
        }

        private void Diagrambox_Leave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the cursor moves onto a child control of the box, so the
            // button is hidden only once the cursor is outside the box's screen rectangle, keeping
            // it reachable.
            if (!box.RectangleToScreen(box.ClientRectangle).Contains(Control.MousePosition))
                btnDelete.Hide();
        }



        /// <summary>
        /// Opens the dialog for a computed series: the existing legend names are passed in and a
        /// free default name is proposed.
        /// </summary>
        private void newSeries_Click(object sender, System.EventArgs e)
        {

            string[] items = new string[Legende.Count];

            for (int i = 0; i < Legende.Count; i++)
                items[i] = Legende[i].Name;

            // The dialog is shown modeless, so its result arrives in newSeriesFrm_FormClosing
            // rather than here.
            frmNeueMessreihe _frm = new frmNeueMessreihe(items);
            // Counts up from 1 until the duplicate check on MainFrm reports the name free; e.g.
            // with math_001 and math_002 taken the name becomes math_003. D3 pads to three digits,
            // so 1000 and beyond give four.
            int _count = 0;
            do
            {
                _count++;
            } while (MainFrm.CheckChannelNameDuplicates("math_" + string.Format("{0:D3}", _count), null));
            _frm.SeriesName = "math_" + string.Format("{0:D3}", _count);
            _frm.FormClosing += new FormClosingEventHandler(newSeriesFrm_FormClosing);
            _frm.Show();
        }

        /// <summary>
        /// Exports every data series of the main chart to a text file chosen by the user, skipping
        /// the day markers at index 0. Each series gets a timestamp column and one column per Y
        /// value, and row k holds the k-th point of every series regardless of their timestamps, so
        /// series of different lengths leave empty fields once they run out. Any exception ends the
        /// export with a message box.
        /// </summary>
        private void saveSeries_Click(object sender, EventArgs e)
        {
            DataPoint _data;
            Seriesclass[] _Series;
            IEnumerator<DataPoint>[] _enums;
            bool[] more;
            string _list = "";
            string _line = "";
            int _index = 1;
            string _fileName = "";
            string _lastSeen;
            int _arrsize;
            bool _doTimeCorrection = false;
            char _separator = '\t';
            try
            {
                // _arrsize counts the day-marker series at index 0, so the arrays one shorter hold
                // only the data series.
                _arrsize = chart.Series.Count;
                _Series = new Seriesclass[_arrsize - 1];
                _enums = new IEnumerator<DataPoint>[_arrsize - 1];
                more = new bool[_arrsize];
                for (int x = 0; x < _arrsize; x++)
                {
                    _list += chart.Series[x].Name;
                    _list += " ";
                    _list += chart.Series[x].Legend;
                    if (x + 1 < _arrsize)
                        _list += "\n";
                }

                SaveFileDialog _sfd = new SaveFileDialog();
                _sfd.Filter = "Text-Dateien|*.txt|CSV-Dateien|*.csv";
                if (_sfd.ShowDialog() == DialogResult.OK)
                {
                    _fileName = _sfd.FileName;
                    _index = 1;
                    // Copies main-chart series 1 to n-1 into slots 0 to n-2 and starts one point
                    // enumerator for each; a series that is not a Seriesclass fails the cast and
                    // ends in the message box below.
                    while (_index < _arrsize)
                    {
                        _Series[_index - 1] = (Seriesclass)chart.Series[_index];
                        _enums[_index - 1] = _Series[_index - 1].Points.GetEnumerator();
                        more[_index - 1] = true;
                        _index++;
                    }
                    _lastSeen = _fileName;
                    // The separator is a tab unless the chosen name ends in .csv in any letter
                    // case, which switches it to a semicolon.
                    if (_lastSeen.ToUpper().EndsWith(".CSV"))
                    {
                        _separator = ';';
                    }
                    bool _anymoreData = true;
                    // Intervals below one second need milliseconds, so timestamps then use the
                    // current culture's default date-time text followed by a comma and three
                    // millisecond digits, e.g. ending in ",045".
                    if (diagram.LogInterval.TotalMilliseconds < 1000)
                    {
                        _doTimeCorrection = true;
                    }
                    string _strTime;
                    // StreamWriter creates the file or overwrites an existing one.
                    using (System.IO.StreamWriter _sw = new System.IO.StreamWriter(_lastSeen))
                    {
                        
                        _line = "";
                        _index = 1;
                        while (_index < _arrsize)
                        {
                            // Header holds a TimeStamp column and a name column per data series;
                            // e.g. series A and B with a tab give TimeStamp, A, TimeStamp, B.
                            if (_index <= 1)
                            {
                                _line = "TimeStamp" + _separator + _Series[_index - 1].Name;
                            }
                            else
                            {
                                _line += _separator + "TimeStamp" + _separator + _Series[_index - 1].Name;
                            }
                            _index++;
                        }
                        _sw.WriteLine(_line);
                        // Each pass builds one row from the next point of every series; the pass
                        // that finds no points left ends the loop without writing.
                        while (_anymoreData)
                        {
                            _anymoreData = false;
                            _line = "";
                            
                            _index = 1;
                            while (_index < _arrsize)
                            {
                                // Once a series is exhausted its columns stay empty in later rows,
                                // so the following series' columns keep their headers.
                                if (more[_index - 1])
                                {
                                    // MoveNext is called at most once per series per row; once it
                                    // returns false, that series is never advanced again.
                                    more[_index - 1] = _enums[_index - 1].MoveNext();

                                    if (more[_index - 1])
                                    {
                                        //1st: Serie mit Messwert enthalten
                                        _anymoreData = true;
                                        _data = _enums[_index - 1].Current;
                                        if (_doTimeCorrection)
                                        {
                                            _strTime = DateTime.FromOADate(_data.XValue).ToString(cDateTimeFormatMsec);
                                            DateTime _time = DateTime.FromOADate(_data.XValue);
                                            _strTime = _time.ToString() + "," + _time.Millisecond.ToString("000");
                                        }
                                        else
                                            _strTime = DateTime.FromOADate(_data.XValue).ToString(cDateTimeFormat);
                                        // The first series starts the line; later ones append a
                                        // separator before their timestamp.
                                        if (_index <= 1)
                                        {
                                            _line = _strTime;
                                        }
                                        else
                                        {
                                            _line = _line + _separator + _strTime;
                                        }
                                        // Every Y value of the point becomes its own column,
                                        // written with two decimals in the current culture's
                                        // number format.
                                        for (int _i = 0; _i < _data.YValues.Length; _i++)
                                            _line = _line + _separator + _data.YValues[_i].ToString("F2");
                                    }
                                }
                                // With a tab and two series where the first has run out, the first
                                // contributes one tab and the second appends a tab, its time and
                                // value, giving two empty leading fields so the columns still line
                                // up under the header.
                                if (!more[_index - 1])
                                    _line += (_index <= 1 ? "" : _separator.ToString()) + _separator;
                                _index++;
                            }
                            // The row is written only if at least one series gave a point in this
                            // pass.
                            if (_anymoreData)
                            {
                                _sw.WriteLine(_line);
                            }
                        }
                        _sw.Close();
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures while choosing the file or writing are shown as a message; the using
                // block still closes the writer, so rows already written stay in the file.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


        private void newSeriesFrm_FormClosing(object sender, EventArgs e)
        {
            // The handler is attached as a FormClosingEventHandler, so e is a FormClosingEventArgs
            // and Cancel can be set below.
            frmNeueMessreihe _frm = sender as frmNeueMessreihe;

            // Only an OK close is handled; the form is hidden while the formula is parsed and
            // shown again, its closing cancelled, if parsing fails, so the user can correct the
            // formula.
            if (_frm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                _frm.Hide();
                // ParseFormula gets the formula and the proposed series name; true disposes the
                // dialog, false keeps it open for editing.
                if (diagram.ParseFormula(_frm.Formula, _frm.SeriesName))
                    _frm.Dispose();
                else
                {
                    (e as FormClosingEventArgs).Cancel = true;
                    _frm.Show();
                }
            }
        }



        private void chart_MouseDown(object sender, MouseEventArgs e)
        {
            // Panning happens only on release; the press just stores the start point and shows the
            // move cursor.
            this.Cursor = Cursors.SizeAll;
            mousepos_x = e.X;
            mousepos_y = e.Y;
            isDragging = true;

        }

        private void chart_MouseUp(object sender, MouseEventArgs e)
        {
            if (isDragging == true)
            {
                // Axis value per pixel at the press point, the difference between the values at
                // x+1 and x. Multiplied by the pixel offset it gives the shift, and subtracting it
                // makes the content follow the mouse; e.g. 100 px to the right at 0.001 day per
                // pixel moves both X limits 0.1 day earlier.
                double _deltaX = chart.ChartAreas[0].AxisX.PixelPositionToValue(mousepos_x + 1) - chart.ChartAreas[0].AxisX.PixelPositionToValue(mousepos_x);
                double _deltaY = chart.ChartAreas[0].AxisY.PixelPositionToValue(mousepos_y + 1) - chart.ChartAreas[0].AxisY.PixelPositionToValue(mousepos_y);
                int _mouseposX = e.X - mousepos_x;
                int _mouseposY = e.Y - mousepos_y;
                // Exact comparison: only Ctrl alone restricts the drag to its larger direction by
                // zeroing the smaller one; Ctrl with another modifier pans freely.
                if (Control.ModifierKeys == Keys.Control)
                {
                    if (Math.Abs(_mouseposX) < Math.Abs(_mouseposY))
                        _mouseposX = 0;
                    else
                        _mouseposY = 0;
                }
                chart.ChartAreas[0].AxisX.Minimum -= _mouseposX * _deltaX;
                chart.ChartAreas[0].AxisX.Maximum -= _mouseposX * _deltaX;
                // If the shifted maximum would pass 350 the Y window is pinned at 350 with its
                // range kept; e.g. max 340, range 40, shift +20 gives 310 to 350. Otherwise both
                // limits are shifted and rounded down to whole units.
                if ((chart.ChartAreas[0].AxisY.Maximum - _mouseposY * _deltaY) > 350)
                {
                    double _range = chart.ChartAreas[0].AxisY.Maximum - chart.ChartAreas[0].AxisY.Minimum;
                    chart.ChartAreas[0].AxisY.Maximum = 350;
                    chart.ChartAreas[0].AxisY.Minimum = chart.ChartAreas[0].AxisY.Maximum - _range;
                }
                else
                {
                    chart.ChartAreas[0].AxisY.Minimum = Math.Floor(chart.ChartAreas[0].AxisY.Minimum - _mouseposY * _deltaY);
                    chart.ChartAreas[0].AxisY.Maximum = Math.Floor(chart.ChartAreas[0].AxisY.Maximum - _mouseposY * _deltaY);
                }

                // The text boxes are refreshed from the new limits, with the chart as sender.
                RegisterCard_Selected(chart, null);
            }
            isDragging = false;
        }
        public void chart_MouseMove(object sender, MouseEventArgs e)
        {
            // There is no live panning: movement only restores the default cursor when no drag is
            // in progress.
            if (isDragging == false)
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void chart_DoubleClick(object sender, MouseEventArgs e)
        {
            // Only Ctrl with a double click resets the view; any double click restores the default
            // cursor.
            if (Control.ModifierKeys == Keys.Control)
            {
                if (rbscale.Checked)
                {
                    // Scaling reset: X starts at the data start with an automatic maximum, and Y
                    // is widened to tens; e.g. a data range of 23.7 to 87.2 gives 20 to 90.
                    chart.ChartAreas[0].AxisX.Minimum = diagram.XScale.Min.ToOADate();
                    chart.ChartAreas[0].AxisX.Maximum = double.NaN;
                    chart.ChartAreas[0].AxisY.Minimum = Math.Floor(diagram.YScale.Min / 10) * 10;
                    chart.ChartAreas[0].AxisY.Maximum = Math.Floor(diagram.YScale.Max / 10) * 10 + 10;
                    RegisterCard_Selected(null, null);
                }
                // In rolling mode the reset is a fresh RollChart window instead.
                if (rbroll.Checked)
                    RollChart(null, null);
                isDragging = false;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Follows ActiveControl down through nested container controls and returns the innermost
        /// one; if a container has no active control, the result is null.
        /// </summary>
        public Control FindFocusedControl(Control control)
        {
            ContainerControl container = control as ContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;

        }
        private void chart_MouseEnter(object sender, EventArgs e)
        {
            // Focus moves to the chart so it receives wheel events; the previous holder is saved
            // for chart_MouseLeave.
            focused = FindFocusedControl(this); // this is the form
            chart.Focus();
        }

        private void chart_MouseLeave(object sender, EventArgs e)
        {
            // focused can be null when no control was active on entry.
            if(focused != null)
                focused.Focus();
            isDragging = false;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Wheel behaviour depends on the exact modifier: none moves the Y window by one major
        /// tick, Ctrl zooms around the cursor, Shift pans X by a tenth of the visible range, and
        /// other combinations only round the limits. axisMove is added to the X maximum and
        /// axisRangeMove to the X minimum, and the Y pair works the same way.
        /// </summary>
        private void chart_MouseWheel(object sender, MouseEventArgs e)
        {
            TimeSpan axisMove = new TimeSpan(0);
            TimeSpan axisRangeMove = new TimeSpan(0);

            double axisYMove = 0;
            double axisYRangeMove = 0;
            // An automatic (NaN) X limit becomes the diagram's data range, so the limits below can
            // be read as dates and moved.
            if (double.IsNaN(chart.ChartAreas[0].AxisX.Maximum))
                chart.ChartAreas[0].AxisX.Maximum = diagram.XScale.Max.ToOADate();
            if (double.IsNaN(chart.ChartAreas[0].AxisX.Minimum))
                chart.ChartAreas[0].AxisX.Minimum = diagram.XScale.Min.ToOADate();
            if (Control.ModifierKeys == Keys.None)
            {
                // With Y locked a plain wheel turn returns before any limit is applied, leaving
                // only the NaN replacement above.
                if (cBLockY.Checked == true)
                    return;
                this.Cursor = Cursors.SizeNS;
                double tickMark = chart.ChartAreas[0].AxisY.MajorTickMark.Interval;
                // Downward turns lower both Y limits by one tick interval, upward turns raise
                // them.
                if (e.Delta < 0)
                {
                    axisYMove = -tickMark;
                    axisYRangeMove = -tickMark;



                }
                if (e.Delta > 0)
                {
                    axisYMove = tickMark;
                    axisYRangeMove = tickMark;
                }

            }
            if (Control.ModifierKeys == Keys.Control)
            {
                // Cursor position as a fraction of the chart size, taken from form client
                // coordinates; Y is inverted so 0 is the bottom.
                Point _pos = this.PointToClient(Control.MousePosition);
                double _relativeMouseX = (double)_pos.X / chart.Width;
                double _relativeMouseY = 1- (double)this.PointToClient(Control.MousePosition).Y / chart.Height;
                double _max = chart.ChartAreas[0].AxisX.Maximum;
                if (double.IsNaN(_max))
                    _max = diagram.XScale.Max.ToOADate();
                double _min = chart.ChartAreas[0].AxisX.Minimum;
                if (double.IsNaN(_min))
                    _min = diagram.XScale.Min.ToOADate();
                // The zoom step is a tenth of the visible X range; e.g. a 10-minute window with
                // the cursor a quarter of the way across, turned down, raises the maximum 0.75 min
                // and lowers the minimum 0.25 min, widening to 12 min while the cursor's time
                // stays roughly in place. Turning up does the opposite.
                TimeSpan _Interval = TimeSpan.FromSeconds((DateTime.FromOADate(_max) - DateTime.FromOADate(_min)).TotalSeconds / 10);
                double tickMark = chart.ChartAreas[0].AxisY.MajorTickMark.Interval;
                // Within 30 px of the chart's bottom edge only X zooms, and within 30 px of its
                // left edge only Y zooms, by zeroing the other step.
                if (e.Y > (chart.Height - 30))
                {
                    tickMark = 0;
                    this.Cursor = Cursors.NoMoveHoriz;
                }
                if (e.X < 30)
                {
                    _Interval = new TimeSpan(0);
                    this.Cursor = Cursors.NoMoveVert;
                }
                if (e.Delta < 0)
                {
                    axisMove = TimeSpan.FromMilliseconds(_Interval.TotalMilliseconds * (1 - _relativeMouseX));
                    axisRangeMove = TimeSpan.FromMilliseconds(-_Interval.TotalMilliseconds * _relativeMouseX);
                    axisYMove = tickMark * (1 - _relativeMouseY);
                    axisYRangeMove = -tickMark * _relativeMouseY;
                }
                if (e.Delta > 0)
                {
                    axisMove = TimeSpan.FromMilliseconds(-_Interval.TotalMilliseconds * (1 - _relativeMouseX));
                    axisRangeMove = TimeSpan.FromMilliseconds(_Interval.TotalMilliseconds * _relativeMouseX);
                    axisYMove = -tickMark * (1 - _relativeMouseY);
                    axisYRangeMove = tickMark * _relativeMouseY;
                }
            }
            // Shift pans both X limits by the same tenth of the range, e.g. 6 minutes in a
            // one-hour window, later in time for a downward turn; Y is left alone.
            if (Control.ModifierKeys == Keys.Shift)
            {
                double x = chart.ChartAreas[0].AxisX.Maximum;
                if (double.IsNaN(x))
                    x = diagram.XScale.Max.ToOADate();
                double _min = chart.ChartAreas[0].AxisX.Minimum;
                if (double.IsNaN(_min))
                    _min = diagram.XScale.Min.ToOADate();
                this.Cursor = Cursors.SizeWE;
                TimeSpan _Interval = TimeSpan.FromSeconds((DateTime.FromOADate(x) - DateTime.FromOADate(_min)).TotalSeconds / 10);
                if (e.Delta < 0)
                {
                    axisMove = _Interval;
                    axisRangeMove = _Interval;
                }
                if (e.Delta > 0)
                {
                    axisMove = -_Interval;
                    axisRangeMove = -_Interval;
                }
                chart_MouseValueUpdates();
                axisYMove = 0;
                axisYRangeMove = 0;
            }
            // OA dates are turned into DateTime so the TimeSpans can be added, then converted
            // back; RoundAxisValues then rounds the limits.
            chart.ChartAreas[0].AxisX.Maximum = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum).Add(axisMove).ToOADate();
            chart.ChartAreas[0].AxisX.Minimum = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum).Add(axisRangeMove).ToOADate();
            chart.ChartAreas[0].AxisX.RoundAxisValues();

            if (cBLockY.Checked == false)
            {
                // The Y minimum is rounded down and kept at -273 or higher; the maximum is rounded
                // up, but if moving it would bring it within 2 of the minimum it becomes minimum +
                // 2; e.g. min 20, max 24 and a move of -5 give max 22.
                chart.ChartAreas[0].AxisY.Minimum = Math.Floor(chart.ChartAreas[0].AxisY.Minimum + axisYRangeMove);
                if (chart.ChartAreas[0].AxisY.Minimum < -273)
                    chart.ChartAreas[0].AxisY.Minimum = -273;
                if ((chart.ChartAreas[0].AxisY.Maximum + axisYMove - 2) < chart.ChartAreas[0].AxisY.Minimum) //-2 wegen Rundung um tickmark step
                    chart.ChartAreas[0].AxisY.Maximum = chart.ChartAreas[0].AxisY.Minimum + 2;
                else
                    chart.ChartAreas[0].AxisY.Maximum = Math.Ceiling(chart.ChartAreas[0].AxisY.Maximum + axisYMove);
            }
            RegisterCard_Selected(chart, null);
        }
        /// <summary>
        /// Writes the current X limits into txtminx and txtmaxx. One-line boxes are used when both
        /// limits fall on the same date or elapsed mode is on; otherwise both become two-line
        /// wrapping boxes with full dates.
        /// </summary>
        private void chart_MouseValueUpdates()
        {
            string _format;
            DateTime _min;
            TimeSpan _span;
            _min = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum);
            if ((_min.Date == DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum).Date) | cBelapsed.Checked)
            {
                this.txtminx.Height = 20;
                this.txtminx.WordWrap = false;
                this.txtminx.Multiline = false;
                this.txtmaxx.Height = 20;
                this.txtmaxx.WordWrap = false;
                this.txtmaxx.Multiline = false;
                this.chartArea.AxisX.LabelStyle.Format = cDateTimeFormat;
                if (cBelapsed.Checked)
                {
                    // Elapsed mode shows each limit as the span since DateTime.FromOADate(0); the
                    // maximum gets a day prefix only from 24 hours up.
                    this.txtminx.Text = (DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum) - DateTime.FromOADate(0)).ToString(@"h\:mm\:ss");
                    _format = @"d'.'hh':'mm':'ss";
                    _span = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum) - DateTime.FromOADate(0);
                    if (_span.TotalHours < 24)
                    {
                        _format = @"h':'mm':'ss";
                    }
                    this.txtmaxx.Text = (DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum) - DateTime.FromOADate(0)).ToString(_format);
                }
                else
                {
                    this.txtminx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum).ToString("HH':'mm':'ss");
                    this.txtmaxx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum).ToString("HH':'mm':'ss");
                }
            }
            else
            {
                this.txtminx.WordWrap = true;
                this.txtminx.Multiline = true;
                this.txtminx.Height = 32;
                this.txtmaxx.WordWrap = true;
                this.txtmaxx.Multiline = true;
                this.txtmaxx.Height = 32;
                this.chartArea.AxisX.LabelStyle.Format = cDateTimeFormat;
                // FromOADate throws ArgumentException for a NaN (automatic) limit, in which case
                // the diagram's data start or end is shown instead.
                try
                {
                    this.txtminx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum).ToString("dd'.'MM'.'yyyy HH':'mm':'ss");
                }
                catch (ArgumentException)
                { txtminx.Text = diagram.XScale.Min.ToString(@"dd\.MM\.yyyy HH\:mm\:ss"); }
                try
                {
                    this.txtmaxx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum).ToString("dd'.'MM'.'yyyy HH':'mm':'ss");
                }
                catch (ArgumentException)
                {
                    txtmaxx.Text = diagram.XScale.Max.ToString(@"dd\.MM\.yyyy HH\:mm\:ss");
                }
            }
        }

        private void UpdatePropertyValues(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired only to rbscale; checking either radio button on the page flips rbscale, so this
        /// runs on every switch between modes. Scaling shows the min and max boxes, rolling shows
        /// the roll-length box.
        /// </summary>
        private void rbXtype_Changed(object sender, EventArgs e)
        {
            bool _scaling = true;
            if ((sender as RadioButton).Name.Contains("rbscale"))
            {
                if ((sender as RadioButton).Checked)
                {
                    SetChartScaling();
                    _scaling = true;
                }
                else
                {
                    SetChartRolling();
                    _scaling = false;
                }
            }
            if ((sender as RadioButton).Name.Contains("rbroll"))
            {
                if ((sender as RadioButton).Checked)
                {
                    SetChartRolling();
                    _scaling = false;
                }
                else
                {
                    SetChartScaling();
                    _scaling = true;
                }
            }
            lblmaxx.Visible = _scaling;
            txtmaxx.Visible = _scaling;
            lblminx.Visible = _scaling;
            txtminx.Visible = _scaling;
            lbllengthx.Visible = !_scaling;
            txtlengthx.Visible = !_scaling;
        }

        /// <summary>
        /// Hooks RollChart to point additions of series 1, the first data series after the day
        /// markers, then rolls once immediately; at least one series must have been added before
        /// this runs.
        /// </summary>
        private void SetChartRolling()
        {
            TimeSpan roll;
            TimeSpan.TryParse(txtlengthx.Text, out roll);
            (chart.Series[1] as Seriesclass).OnPointAdded += new EventHandler<EventArgs>(RollChart);
            RollChart(null, null);
        }

        private void ChangeRolling(object sender, EventArgs e)
        {
            // The text is first checked through TextToTime_class; only then is it parsed into
            // diagram.RollDifference, and a failed TryParse leaves that at zero. The chart is
            // rolled again in either case.
            if (TextToTime_class.txtTimeValue_Correction(sender, true))
            {
                TimeSpan.TryParse((sender as TextBoxRevert).Text, out diagram.RollDifference);
            }
            RollChart(null, null);
        }


        /// <summary>
        /// Removing a newly built delegate works because delegates compare by target and method, so
        /// the RollChart subscription from SetChartRolling is dropped, and nothing happens if none
        /// exists. X then starts at the data start with an automatic maximum.
        /// </summary>
        private void SetChartScaling()
        {
            (chart.Series[1] as Seriesclass).OnPointAdded -= new EventHandler<EventArgs>(RollChart);
            chart.ChartAreas[0].AxisX.Minimum = diagram.XScale.Min.ToOADate();
            chart.ChartAreas[0].AxisX.Maximum = double.NaN;
            RegisterCard_Selected(null, null);

        }

        /// <summary>
        /// Copies the main chart's axis limits into the settings boxes; it runs when a tab is
        /// selected and after every drag, wheel turn and edit. A "-" in txtmaxx stands for an
        /// automatic (NaN) maximum. The layout is chosen from the diagram's data range rather than
        /// the visible limits: one-line boxes when the data starts and ends on the same date or
        /// elapsed mode is on.
        /// </summary>
        private void RegisterCard_Selected(object sender, EventArgs e)
        {
            string _format;
            TimeSpan _span;

            if ((diagram.XScale.Min.Date == diagram.XScale.Max.Date) | cBelapsed.Checked)
            {
                this.txtminx.Height = 20;
                this.txtminx.WordWrap = false;
                this.txtminx.Multiline = false;
                this.txtmaxx.Height = 20;
                this.txtmaxx.WordWrap = false;
                this.txtmaxx.Multiline = false;
                if (cBelapsed.Checked)
                {
                    this.txtminx.Text = (DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum) - DateTime.FromOADate(0)).ToString(@"h\:mm\:ss");
                    // In elapsed mode "-" forces the maximum back to automatic; otherwise the
                    // maximum is shown as a span, with a day prefix from 24 hours up.
                    if (txtmaxx.Text.Equals("-"))
                        chart.ChartAreas[0].AxisX.Maximum = double.NaN;
                    else
                    {
                        _format = @"d'.'hh':'mm':'ss";
                        try
                        {
                            _span = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum) - DateTime.FromOADate(0);
                            if (_span.TotalHours < 24)
                            {
                                _format = @"h':'mm':'ss";
                            }
                            this.txtmaxx.Text = (DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum) - DateTime.FromOADate(0)).ToString(_format);
                        }
                        catch (ArgumentException)
                        { this.txtmaxx.Text = (diagram.XScale.Max - DateTime.FromOADate(0)).ToString(_format); }
                    }
                }
                else
                {
                    // An automatic minimum is replaced by diagram.TimeMin so it can be formatted.
                    if (double.IsNaN(chart.ChartAreas[0].AxisX.Minimum))
                        chart.ChartAreas[0].AxisX.Minimum = diagram.TimeMin;
                    this.txtminx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum).ToString("HH':'mm':'ss");

                    // While txtmaxx holds "-" the maximum is set back to automatic on every call,
                    // including after a drag or wheel move; otherwise an automatic maximum puts
                    // "-" in the box and a set one is shown as a time.
                    if (txtmaxx.Text.Equals("-"))
                        chart.ChartAreas[0].AxisX.Maximum = double.NaN;
                    else
                        if (double.IsNaN(chart.ChartAreas[0].AxisX.Maximum))
                        txtmaxx.Text = "-";
                    else
                        this.txtmaxx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum).ToString("HH':'mm':'ss");
                    if (sender == chart)
                    {
                        if (double.IsNaN(chart.ChartAreas[0].AxisX.Maximum))
                            txtmaxx.Text = "-";
                        else
                            this.txtmaxx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum).ToString("HH':'mm':'ss");
                    }
                }
            }
            else
            {
                this.txtminx.WordWrap = true;
                this.txtminx.Multiline = true;
                this.txtminx.Height = 32;
                this.txtmaxx.WordWrap = true;
                this.txtmaxx.Multiline = true;
                this.txtmaxx.Height = 32;
                this.chartArea.AxisX.LabelStyle.Format = cDateTimeFormat;
                try
                {
                    this.txtminx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Minimum).ToString("dd'.'MM'.'yyyy HH':'mm':'ss");
                }
                catch (ArgumentException)
                { txtminx.Text = diagram.XScale.Min.ToString(@"dd\.MM\.yyyy HH\:mm\:ss"); }
                // In the multi-day layout a "-" in txtmaxx is left as it is and the maximum
                // untouched.
                if (!txtmaxx.Text.Equals("-"))
                {
                    try
                    {
                        this.txtmaxx.Text = DateTime.FromOADate(chart.ChartAreas[0].AxisX.Maximum).ToString("dd'.'MM'.'yyyy HH':'mm':'ss");
                    }
                    catch (ArgumentException)
                    {
                        txtmaxx.Text = diagram.XScale.Max.ToString(@"dd\.MM\.yyyy HH\:mm\:ss");
                    }
                }
            }

            // Y limits are clamped to -200 and 350 before they are shown.
            if (chart.ChartAreas[0].AxisY.Minimum < -200)
                chart.ChartAreas[0].AxisY.Minimum = -200;
            this.txtminy.Text = chart.ChartAreas[0].AxisY.Minimum.ToString();


            if (chart.ChartAreas[0].AxisY.Maximum > 350)
                chart.ChartAreas[0].AxisY.Maximum = 350;
            this.txtmaxy.Text = chart.ChartAreas[0].AxisY.Maximum.ToString();
            chart.ChartAreas.Invalidate();
        }
        private void previewdiagram_MouseDoubleClick(object sender, EventArgs e)
        {
            // Toggles the form: hidden if visible, else shown and brought to the front;
            // DiagramMenuItem.Click uses the same handler.
            if (this.Visible)
            {
                this.Hide();
                return;
            }
            this.Show();
            this.BringToFront();
        }

        /// <summary>
        /// Shows a window of diagram.RollDifference length. While the data span fits, the window
        /// starts at the data start and extends forward; once it is longer, the window ends at the
        /// newest data. E.g. with 10 minutes and data from 08:00 to 08:04 the axis shows 08:00 to
        /// 08:10, with data to 08:25 it shows 08:15 to 08:25. Day markers for whole elapsed days
        /// are then appended.
        /// </summary>
        private void RollChart(object sender, EventArgs e)
        {
            double _maximum;
            DateTime _max;
            short i, _days;

            _maximum = diagram.XScale.Max.ToOADate();
            _max = new DateTime(diagram.XScale.Max.Ticks);

            if ((diagram.XScale.Max - diagram.XScale.Min) <= diagram.RollDifference)
            {
                chart.ChartAreas[0].AxisX.Minimum = diagram.XScale.Min.ToOADate();
                chart.ChartAreas[0].AxisX.Maximum = diagram.XScale.Min.AddSeconds(diagram.RollDifference.TotalSeconds).ToOADate();
            }
            else
            {
                chart.ChartAreas[0].AxisX.Maximum = _maximum;
                chart.ChartAreas[0].AxisX.Minimum = _max.AddSeconds(-diagram.RollDifference.TotalSeconds).ToOADate();
            }

            // Whole days between TimeMin and TimeMax, truncated by the cast; e.g. 2.7 days gives
            // 2.
            _days = (short)(new TimeSpan(DateTime.FromOADate(diagram.TimeMax).Ticks - DateTime.FromOADate(diagram.TimeMin).Ticks).TotalDays);
            // The loop counts down from the day count to the existing marker count, so each marker
            // is added once even over repeated calls; X is that many days after the first point.
            for (i = _days, _days = (short)daymarkers.Points.Count; i > _days; i--)
            {
                // E.g. 2 days and no markers yet add points at data start + 2 and + 1 days,
                // labelled with their counts; a later call with 3 days adds only the +3 marker.
                // Each sits at the Y minimum current when it is added.
                daymarkers.Points.Add(new DataPoint(diagram.XScale.Min.ToOADate() + i, chart.ChartAreas[0].AxisY.Minimum));
                // Singular label text for one day, plural for more.
                if (i == 1)
                    daymarkers.Points.Last().Label = i.ToString() + " Tag";
                else
                    daymarkers.Points.Last().Label = i.ToString() + " Tage";
            }
        }


        //
        //Ereignis- und Eventhandler
        //

        public void ChangeName(object sender, EventArgs e)
        {
            string _oldname;
            string _newname;
            visLegendItem _vli;


            // Both names stay empty unless the sender's type is exactly Channelclass or
            // Seriesclass, and the update below needs both to be non-empty.
            _oldname = string.Empty;
            _newname = string.Empty;
            if (sender.GetType() == typeof(Channelclass))
            {
                _oldname = (sender as Channelclass).OldName;
                _newname = (sender as Channelclass).Name;
            }
            if (sender.GetType() == typeof(Seriesclass))
            {
                _oldname = (sender as Seriesclass).OldName;
                _newname = (sender as Seriesclass).Name;
            }
            if ((_oldname != string.Empty) & (_newname != string.Empty))
            {
                // String.Replace changes every occurrence of the old name in the label text; only
                // the first legend item with the old name is renamed.
                if (lblChannels.Text.Contains(_oldname))
                    lblChannels.Text = lblChannels.Text.Replace(_oldname, _newname);
                _vli = Legende.Find(vLI => vLI.Name == _oldname);
                if (_vli != null)
                    _vli.Name = _newname;
            }
        }

        public void AddSeries(Seriesclass Serie)
        {
            // Every added series becomes a line chart with DateTime X values and time-only labels.
            Serie.ChartType = SeriesChartType.Line;
            Serie.XValueType = ChartValueType.DateTime;
            Serie.LabelFormat = cTimeFormat;

            // The same object goes into the thumbnail and the main chart; RollPreviewChart runs on
            // its point events to keep the thumbnail window moving.
            previewdiagram.Series.Add(Serie);
            Serie.OnPointAdded += new EventHandler<EventArgs>(RollPreviewChart);

            chart.Series.Add(Serie);
            chart.Series.Last().BorderColor = previewdiagram.Series.Last().BorderColor;
            // ApplyPaletteColors assigns the palette colors to the series now rather than at paint
            // time.
            chart.ApplyPaletteColors();


            // One context-menu item per series, keyed by the series name; a name already present
            // is not added twice.
            if (!CMSChart.Items.ContainsKey(Serie.Name))
                CMSChart.Items.Add(new ToolStripMenuItem(Serie.Name, null, null, Serie.Name));

            // E.g. adding A then B gives "A; B".
            if (_channelnames.Length != 0)
                _channelnames = _channelnames + "; " + Serie.Name;
            else
                _channelnames = _channelnames + Serie.Name;
            if (lblChannels != null)
            {
                lblChannels.Text = "Kanäle: " + _channelnames;
                lblChannels.Invalidate();
            }
            // The box grows to fit the longer channel label beside the thumbnail.
            if (box != null)
                box.Width = lblChannels.Right + previewdiagram.Width + 3;
            visLegendItem _li = new visLegendItem(TPLegend, Serie);
            _li.Left = 10;
            // Last() throws on an empty list, so the first legend item goes to 24 pixels and each
            // later one 24 below its predecessor.
            try
            {
                _li.Top = Legende.Last().Top + 24;
            }
            catch (InvalidOperationException)
            {
                _li.Top = 24;
            }
            Legende.Add(_li);
        }

        public void DelSeries(Seriesclass Serie)
        {

            // Removes the menu item and the legend item by the series name, and the series object
            // itself from both charts.
            if (CMSChart.Items.ContainsKey(Serie.Name))
                CMSChart.Items.RemoveByKey(Serie.Name);
            chart.Series.Remove(Serie);
            previewdiagram.Series.Remove(Serie);


            visLegendItem _VLegItem;
            _VLegItem = Legende.Find(LI => LI.Name == Serie.Name);
            if (_VLegItem != null)
            {
                Legende.Remove(_VLegItem);
                _VLegItem.Dispose();
                UpdateLegende();
            }
        }

        private void AddDayMarker(DateTime Date, int Days)
        {
            daymarkers.Points.Add(new DataPoint(Date.ToOADate(), chart.ChartAreas[0].AxisY.Minimum));

            daymarkers.Points.Last().Label = Days.ToString() + ". Tag";
        }
        private void NoCloseDiagram(object sender, FormClosingEventArgs e)
        {
            // Every close request is cancelled; the form is hidden instead, so its charts and
            // series remain and it can be reopened from the thumbnail or the menu item.
            e.Cancel = true;
            if (sender.GetType() == typeof(visDiagramclass))
                (sender as visDiagramclass).Hide();
        }



        //
        //Eventhandler für Textboxen
        //

        private void CheckEnterKey(object sender, KeyEventArgs e)
        {
            // Return runs the box's leave handling at once, so the typed value is applied without
            // leaving the box.
            if (e.KeyCode == Keys.Return)
                (sender as TextBoxRevert).OnLeave(e);
        }



        private void txtTemperatureValue_Correction(object sender, EventArgs e)
        {
            // Reverts the box when its text is not a number or lies outside -273.15 to 350.
            if (sender.GetType() != typeof(TextBoxRevert))
                return;
            TextBoxRevert _txt = sender as TextBoxRevert;
            double _val;
            if (!double.TryParse(_txt.Text, out _val))
            {
                _txt.Revert();
                return;
            }
            if ((_val < -273.15F) | (_val > 350))
                _txt.Revert();
        }


        private void CheckXAxisValues(object sender, EventArgs e)
        {
            double _max;
            double _min;
            // Maximum: "-" means automatic, and text rejected by TextToTime_class also gives
            // automatic. In elapsed mode the text is a span added to DateTime.FromOADate(0), else
            // a date-time parsed in the current culture, where a time alone falls on today's date;
            // a parse failure reverts the box and leaves the axis as it is.
            if ((sender as TextBoxRevert).Name == "txtmaxx")
            {
                if ((sender as TextBoxRevert).Text == "-")
                    _max = double.NaN;
                else
                {
                    if (TextToTime_class.txtTimeValue_Correction(sender, cBelapsed.Checked))
                    {
                        try
                        {
                            if (cBelapsed.Checked)
                                _max = (DateTime.FromOADate(0) + TimeSpan.Parse(txtmaxx.Text)).ToOADate();
                            else
                                _max = DateTime.Parse(txtmaxx.Text).ToOADate();
                        }
                        catch (FormatException)
                        {
                            (sender as TextBoxRevert).Revert();
                            return;
                        }
                        catch (ArgumentNullException)
                        {
                            (sender as TextBoxRevert).Revert();
                            return;
                        }
                    }
                    else
                        _max = double.NaN;
                }
                // If the new maximum is not after the minimum, the minimum moves back by the
                // current range; e.g. 10:00 to 11:00 with a new maximum of 09:30 gives 09:00 to
                // 09:30. A NaN maximum skips this.
                if (_max <= chart.ChartAreas[0].AxisX.Minimum)
                    chart.ChartAreas[0].AxisX.Minimum -= chart.ChartAreas[0].AxisX.Maximum - chart.ChartAreas[0].AxisX.Minimum;
                chart.ChartAreas[0].AxisX.Maximum = _max;
            }
            if ((sender as TextBoxRevert).Name == "txtminx")
            {
                // Minimum: "-" means the data start, and text rejected by TextToTime_class gives
                // diagram.TimeMin.
                if ((sender as TextBoxRevert).Text == "-")
                    _min = diagram.XScale.Min.ToOADate();
                else
                    if (TextToTime_class.txtTimeValue_Correction(sender, cBelapsed.Checked))
                {
                    _min = diagram.XScale.Max.ToOADate();
                    try
                    {
                        if (cBelapsed.Checked)
                            _min = (DateTime.FromOADate(0) + TimeSpan.Parse(txtminx.Text)).ToOADate();
                        else
                            _min = DateTime.Parse(txtminx.Text).ToOADate();
                    }
                    catch (FormatException)
                    {
                        (sender as TextBoxRevert).Revert();
                        return;
                    }
                    catch (ArgumentNullException)
                    {
                        (sender as TextBoxRevert).Revert();
                        return;
                    }
                }
                else
                    _min = diagram.TimeMin;
                // If the new minimum is not before the maximum, the maximum moves forward by the
                // current range; e.g. 10:00 to 11:00 with a new minimum of 11:30 gives 11:30 to
                // 12:00.
                if (_min >= chart.ChartAreas[0].AxisX.Maximum)
                    chart.ChartAreas[0].AxisX.Maximum += chart.ChartAreas[0].AxisX.Maximum - chart.ChartAreas[0].AxisX.Minimum;
                chart.ChartAreas[0].AxisX.Minimum = _min;
            }
            // Refreshes the boxes from the resulting limits.
            RegisterCard_Selected(sender, e);
        }

        /// <summary>
        /// Switches the elapsed-time display; the diagram is stopped during the switch and started
        /// again at the end. Limits are saved as offsets from the diagram's X range before the time
        /// offset changes and reapplied after, so the view keeps its place relative to the data;
        /// e.g. a minimum 0.01 day after the data start is again 0.01 day after it. A "-" maximum
        /// stays automatic.
        /// </summary>
        private void CheckElapsed(object sender, EventArgs e)
        {
            diagram.Stop();
            double _max;
            if (txtmaxx.Text == "-")
                _max = double.NaN;
            else
                _max = chart.ChartAreas[0].AxisX.Maximum - diagram.XScale.Max.ToOADate();
            double _min = chart.ChartAreas[0].AxisX.Minimum - diagram.XScale.Min.ToOADate();
            short i, _days;
            if (cBelapsed.Checked)
            {
                // Markers are rebuilt from scratch at whole days after DateTime.FromOADate(0), and
                // the X labels lose their date.
                daymarkers.Points.Clear();
                _days = (short)(new TimeSpan(DateTime.FromOADate(diagram.TimeMax).Ticks - DateTime.FromOADate(diagram.TimeMin).Ticks).TotalDays);
                for (i = _days, _days = (short)daymarkers.Points.Count; i > _days; i--)
                {
                    daymarkers.Points.Add(new DataPoint(DateTime.FromOADate(0).AddDays(i).ToOADate(), chart.ChartAreas[0].AxisY.Minimum));
                    if (i == 1)
                        daymarkers.Points.Last().Label = i.ToString() + " Tag";
                    else
                        daymarkers.Points.Last().Label = i.ToString() + " Tage";

                }
                diagram.SetTimeOffset(-diagram.TimeMin);

                this.chartArea.AxisX.LabelStyle.Format = "HH':'mm':'ss";
            }
            else
            {
                // Leaving elapsed mode removes all markers, sets the offset back to 0 and restores
                // date labels.
                daymarkers.Points.Clear();
                diagram.SetTimeOffset(0);
                this.chartArea.AxisX.LabelStyle.Format = cDateTimeFormat;

            }
            if (double.IsNaN(_max))
                chart.ChartAreas[0].AxisX.Maximum = _max;
            else
                chart.ChartAreas[0].AxisX.Maximum = diagram.XScale.Max.ToOADate() + _max;
            chart.ChartAreas[0].AxisX.Minimum = diagram.XScale.Min.ToOADate() + _min;
            // The view is then refreshed for the active mode.
            if (rbscale.Checked)
                RegisterCard_Selected(null, null);
            if (rbroll.Checked)
                RollChart(null, null);
            diagram.Start();
        }

        private void CheckYAxisValues(object sender, EventArgs e)
        {
            double _max;
            double _min;

            // Range check first: a non-number or a value outside -273.15 to 350 is reverted before
            // parsing.
            txtTemperatureValue_Correction(sender, e);

            // The sender is matched by reference against the minimum and maximum boxes.
            if (sender as TextBoxRevert == txtminy)
            {
                // "-" takes the data's Y minimum; an unparsable text is reverted and the restored
                // text parsed, leaving 0 if that fails too. Values below -200 are raised to -200.
                if ((sender as TextBoxRevert).Text == "-")
                    _min = diagram.YScale.Min;
                else
                {
                    if (!double.TryParse(txtminy.Text, out _min))
                    {
                        txtminy.Revert();
                        double.TryParse(txtminy.Text, out _min);
                    }
                }
                if (_min < -200)
                    _min = -200;
                chart.ChartAreas[0].AxisY.Minimum = _min;
                // Day markers are moved to the new minimum so they stay on the bottom edge.
                foreach (DataPoint dp in daymarkers.Points)
                {
                    dp.YValues[0] = chart.ChartAreas[0].AxisY.Minimum;
                }
            }
            if (sender as TextBoxRevert == txtmaxy)
            {
                // "-" takes the data's Y maximum, and values above 350 are lowered to 350.
                if (txtmaxy.Text == "-")
                    _max = diagram.YScale.Max;
                else
                    if (!double.TryParse(txtmaxy.Text, out _max))
                {
                    txtmaxy.Revert();
                    double.TryParse(txtmaxy.Text, out _max);
                }
                if (_max > 350)
                    _max = 350;
                chart.ChartAreas[0].AxisY.Maximum = _max;
            }


        }

        public void UpdateLegende()
        {
        }

        public void UpdatePreview()
        {
            // Control.Update repaints the thumbnail's invalidated areas immediately.
            this.previewdiagram.Update();
        }


        //
        //Properties
        //

        public Chart Diagram
        {
            // Returns the main chart control, not the diagram object.
            get { return chart; }
        }

        public Point BoxLocation
        {
            get
            {
                return box.Location;
            }
            set
            {
                box.Location = value;
            }
        }

        /// <summary>
        /// Left, Right, Top and Bottom hide the form's own members and address the group box; code
        /// that sees this object as a Control or Form gets the form's values instead.
        /// </summary>
        public int Left
        {
            get
            {
                return box.Left;
            }
            set
            {
                box.Left = value;
            }
        }

        public int Right
        {
            get
            {
                return box.Right;
            }
        }

        public int Top
        {
            get
            {
                return box.Top;
            }
            set
            {
                box.Top = value;
            }
        }

        public int Bottom
        {
            get
            {
                // Returns -1 when box does not exist.
                if (box != null)
                    return box.Bottom;
                else
                    return -1;
            }
        }
    }
}
