using System.Windows.Forms;

namespace ASCOM.FocusLynx
{
    internal static class ControlExtensions
    {
        /// <summary>True while the mouse pointer is over the control.</summary>
        internal static bool IsMouseOverControl(this Control control)
        {
            return control.ClientRectangle.Contains(control.PointToClient(Control.MousePosition));
        }
    }
}
