/*
 * Shows one series in the chart legend as a label in the series' color, with a short line drawn to
 * its left straight onto the legend tab. Moving the item through Location, Left or Top erases the
 * line at the old spot with a background-colored pen, moves the label and draws the line again.
 * The tab's Paint event redraws the line after repaints. A context menu switches the series on and
 * off. Dispose unhooks the Paint handler and takes the label off the tab.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace AlreTia
{
	public class visLegendItem : IDisposable
	{
        private System.Windows.Forms.Label lblSeries = new Label();
        private Point _location;
        /// <summary>
        /// Erasing means drawing over the line in the default control back color. This works only
        /// while the tab keeps that background.
        /// </summary>
        private System.Drawing.Pen _eraserpen = new Pen(Control.DefaultBackColor, 1);
        /// <summary>
        /// Starts in the back color and takes the series color in the constructor. Visibility_Click
        /// switches it back to the back color when the series is disabled.
        /// </summary>
        private System.Drawing.Pen _pen = new Pen(Control.DefaultBackColor, 1);
        public System.Drawing.Pen penLine;
        private System.Drawing.Color seriescolor = Control.DefaultBackColor;
        private Seriesclass _serie;
        private System.Windows.Forms.ContextMenuStrip CMSLegende = new ContextMenuStrip();
        private Graphics _graph;
        private TabPage _legende;
        //"Vereinigungselement"(union) aus Label, Linienstueck und Symbolfeld fuer die Legende des Diagramms
        public visLegendItem(TabPage Legende, Seriesclass serie)
        {
            // This item has two Click handlers: ToggleVisibility, given here, runs first and
            // Visibility_Click, added next, runs after it. The item ends up with the text
            // Visibility_Click sets.
            CMSLegende.Items.Add(new ToolStripMenuItem("unsichtbar", null, ToggleVisibility, "visibility"));
            CMSLegende.Items["visibility"].Click += Visibility_Click;
            // The remove item is enabled only for series that report Deletable.
            CMSLegende.Items.Add(new ToolStripMenuItem("entfernen", null, RemoveSeries, "remove") { Enabled = serie.Deletable });

            Legende.Controls.Add(lblSeries);
            // The Graphics belongs to the legend tab and is reused for every draw. Anything drawn
            // with it is lost on repaint, so OnPaint redraws the line. It is taken only once the tab
            // has its handle: under Mono a tab page whose handle CreateGraphics makes before it is
            // shown loses its child controls.
            _legende = Legende;


            _serie = serie;
            _pen.Color = _serie.Color;
            seriescolor = _serie.Color;
            lblSeries.ForeColor = seriescolor;
            lblSeries.Name = _serie.Name;
            lblSeries.Text = _serie.Name;
            lblSeries.ContextMenuStrip = CMSLegende;
            Legende.Paint += OnPaint;
        }

        /// <summary>
        /// set And Get the left top corner of this union
        /// </summary>
        public Point Location
        {
            //Get-Teil der Eigenschaft
            get { return _location; }
            //Set-Teil der Eigenschaft
            set
            {
                // The line must be erased before _location changes, because delLine draws at the
                // current position.
                delLine();
                _location = value;
                lblSeries.Left = _location.X + 20;
                lblSeries.Top = _location.Y;
                drawLine();
            }
        }
        private void delLine()
        {
            // The eraser takes the series border width, so it covers that width.
            _eraserpen.Width = _serie.BorderWidth;
            if (!GraphReady()) return;
            // For a location of (10,30) the line runs from (10,37) to (26,37), and the label
            // starts at x = 30, 4 pixels to the right of the line's end.
            _graph.DrawLine(_eraserpen, new Point(_location.X, _location.Y + 7), new Point(_location.X + 16, _location.Y + 7));

        }
        private void drawLine()
        {
            if (!GraphReady()) return;
            _graph.DrawLine(_pen, new Point(_location.X, _location.Y + 7), new Point(_location.X + 16, _location.Y + 7));
        }
        private bool GraphReady()
        {
            // The Graphics is created once, on the first draw after the tab has a handle, and
            // reused after that. Until then every draw or erase is skipped.
            if (_graph == null && _legende.IsHandleCreated)
                _graph = _legende.CreateGraphics();
            return _graph != null;
        }
        public string Name
        {
            get { return lblSeries.Text; }
            set
            {
                lblSeries.Text = value;
                lblSeries.Name = value;
            }
        }
        /// <summary>
        /// Update the position of the left edge
        /// </summary>
        public int Left
        {
            get
            {
                return _location.X;
            }
            set
            {
                delLine();
                _location.X = value;
                lblSeries.Left = _location.X + 20;
                lblSeries.Top = _location.Y;
                drawLine();
            }
        }
        /// <summary>
        /// Update the position of the top edge
        /// </summary>
        public int Top
        {
            get
            {
                return _location.Y;
            }
            set
            {
                delLine();
                _location.Y = value;
                lblSeries.Left = _location.X + 20;
                lblSeries.Top = _location.Y;
                drawLine();
            }
        }
        /// <summary>
        /// get the right corner
        /// </summary>
        public int Right
        {
            // Right and Bottom come from the label, which is the rightmost and lowest part of the
            // item.
            get { return lblSeries.Right; }
        }
        /// <summary>
        /// get the bottom corner
        /// </summary>
        public int Bottom
        {
            get { return lblSeries.Bottom; }
        }
        private void OnPaint(object sender, EventArgs e)
        {
            // Anything drawn through _graph is lost on repaint, so the line is drawn again on each
            // Paint of the tab.
            drawLine();
        }
        #region contextmenu functions for legend item
        private void ToggleVisibility(object sender, EventArgs e)
        {
            if (_serie.Visible == true)
            {
                _serie.Visible = false;
                var item = CMSLegende.Items.Find("visibility", true);
                if (item.Length > 0)
                    item[0].Text = "sichtbar";
            }
            else
            {
                _serie.Visible = true;
                var item = CMSLegende.Items.Find("visibility", true);
                if (item.Length > 0)
                    item[0].Text = "unsichtbar";
            }
        }
        private void RemoveSeries(object sender, EventArgs e)
        {
            syteNix.COMclass.Fehler.Enqueue(DateTime.Now + " RemoveSeries(): Serien entfernen ist nicht implementiert!");
        }
        private void Visibility_Click(object sender, EventArgs e)
        {
            // Disabling the series grays the label and makes the pen the back color. The change
            // shows on the line only at the next drawLine, on a paint or a move.
            if (_serie.Enabled)
            {
                _serie.Enabled = false;
                _pen.Color = Control.DefaultBackColor;
                CMSLegende.Items["visibility"].Text = "sichtbar";
                lblSeries.ForeColor = SystemColors.GrayText;
            }
            else
            {
                _serie.Enabled = true;
                _pen.Color = seriescolor;
                CMSLegende.Items["visibility"].Text = "unsichtbar";
                lblSeries.ForeColor = seriescolor;
            }
        }
        #endregion

        private bool disposed; // to detect redundant calls

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                // The label's Parent is the legend tab from the constructor, the same control
                // whose Paint event was subscribed. This runs before the label is removed, while
                // Parent is still set.
                lblSeries.Parent.Paint -= OnPaint;
                lblSeries.Parent.Controls.Remove(lblSeries);
                lblSeries.Dispose();
                CMSLegende.Dispose();
            }

            disposed = true;
        }

    }
}
