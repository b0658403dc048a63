/*
 * Adds a parameterless, void-returning delegate type to the Form1 partial class.
 */
using System.Windows.Forms;
using OptecDriverTools;

namespace FocusLynx_Commander
{
    public partial class Form1 : Form
    {
        private delegate void statusUpdater();
    }
}
