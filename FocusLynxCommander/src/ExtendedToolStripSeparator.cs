/*
 * Paints a tool strip separator in its own BackColor and ForeColor. The constructor attaches a
 * Paint handler that fills the whole item with BackColor, then draws a horizontal line at
 * mid-height, inset 4 pixels at each end. For an item 100 wide and 6 high, the line runs from
 * (4,3) to (96,3).
 */
using System.Windows.Forms;
using System.Drawing;

namespace FocusLynx_Commander
{
    public class ExtendedToolStripSeparator : ToolStripSeparator
    {
        public ExtendedToolStripSeparator()
            : base()
        {
            this.Paint += new PaintEventHandler(ExtendedToolStripSeparator_Paint);
        }

        void ExtendedToolStripSeparator_Paint(object sender, PaintEventArgs e)
        {
            ToolStripSeparator sep = (ToolStripSeparator)sender;

            int stripwidth = sep.Width;
            int stripheight = sep.Height;
            using (var brush = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(brush, 0, 0, stripwidth, stripheight);
            using (var pen = new Pen(this.ForeColor))
                e.Graphics.DrawLine(pen, 4, stripheight / 2, stripwidth - 4, stripheight / 2);
        }
    }
}
