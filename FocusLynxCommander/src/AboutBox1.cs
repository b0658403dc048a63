using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FocusLynx_Commander
{
    /// <summary>The About box: the program's name, version and copyright from its assembly.</summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The null-conditional yields null when the attribute is absent, and ?? then supplies
            // the fallback.
            var product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "FocusLynx Commander";
            var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? "";
            Text = "About " + product;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(360, 200);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // DialogResult closes the form when it is shown modally; the Click handler also closes
            // it when it is shown with Show.
            okButton.Click += (s, e) => Close();
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = product + "\nVersion " + assembly.GetName().Version + "\n" + copyright });
            Controls.Add(okButton);
            AcceptButton = okButton;
        }
    }
}
