/*
 * Switches WinForms controls between a default and a night colour palette. The internal
 * SetColorMode checks a control's runtime type and passes it to the private overload for that
 * type. Each overload switches on the mode and sets the back colour and fore colour, and for some
 * types the flat style or border style as well. A null control, or one whose type matches no
 * overload, is left unchanged. ForAllControls walks a control tree depth first, so an action such
 * as this recolouring reaches every nested child.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FocusLynx_Commander
{
    static class ColorChangingControls
    {
        /// <summary>
        /// The three-argument FromArgb takes red, green and blue at full opacity, so this is an
        /// opaque red of 64 with no green or blue. Buttons use it in night mode, where most other
        /// controls get plain black.
        /// </summary>
        static Color NightBackColor = Color.FromArgb(0x40, 0, 0);

        /// <summary>
        /// The is tests also match subclasses, so a FlowLayoutPanel goes to the Panel overload.
        /// RadioButton does not derive from Button, and RichTextBox does not derive from TextBox,
        /// so no earlier test hides a later one. The overloads are private, so callers must come in
        /// through here.
        /// </summary>
        static internal void SetColorMode(Control ctrl, ColorModes mode)
        {
            if (ctrl is Button)
            {
                SetColorMode(ctrl as Button, mode);
            }
            else if (ctrl is Panel)
            {
                SetColorMode(ctrl as Panel, mode);
            }
            else if (ctrl is Label)
            {
                SetColorMode(ctrl as Label, mode);
            }
            else if (ctrl is RadioButton)
            {
                SetColorMode(ctrl as RadioButton, mode);
            }
            else if (ctrl is StatusStrip)
            {
                SetColorMode(ctrl as StatusStrip, mode);
            }
            else if (ctrl is NumericUpDown)
            {
                SetColorMode(ctrl as NumericUpDown, mode);
            }
            else if (ctrl is MenuStrip)
            {
                SetColorMode(ctrl as MenuStrip, mode);
            }
            else if (ctrl is RichTextBox)
            {
                SetColorMode(ctrl as RichTextBox, mode);
            }
            else if (ctrl is TextBox)
            {
                SetColorMode(ctrl as TextBox, mode);
            }
        }

        /// <summary>
        /// Each overload has cases only for Default and NightMode. Any other mode value falls
        /// through its switch and changes nothing.
        /// </summary>
        static void SetColorMode(Button btn, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    btn.BackColor = Control.DefaultBackColor;
                    btn.ForeColor = Control.DefaultForeColor;
                    // System style gives back the operating system's native drawing and removes
                    // the flat look that night mode sets.
                    btn.FlatStyle = FlatStyle.System;
                    break;

                case ColorModes.NightMode:
                    btn.BackColor = NightBackColor;
                    btn.ForeColor = Color.LightGray;
                    // Flat style is needed for FlatAppearance.BorderColor to take effect.
                    btn.FlatStyle = FlatStyle.Flat;
                    btn.FlatAppearance.BorderColor = Color.DimGray;
                    break;
            }
        }

        static void SetColorMode(Panel pnl, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    pnl.BackColor = Control.DefaultBackColor;
                    pnl.ForeColor = Control.DefaultForeColor;

                    break;

                // Night mode sets only the background, so the panel's ForeColor keeps whatever
                // value it had before.
                case ColorModes.NightMode:
                    pnl.BackColor = Color.Black;
                    break;
            }
        }

        static void SetColorMode(Label lbl, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    lbl.BackColor = Control.DefaultBackColor;
                    lbl.ForeColor = Control.DefaultForeColor;
                    break;

                case ColorModes.NightMode:
                    lbl.BackColor = Color.Black;
                    lbl.ForeColor = Color.DarkRed;
                    break;
            }
        }

        static void SetColorMode(RadioButton rbtn, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    rbtn.BackColor = Control.DefaultBackColor;
                    rbtn.ForeColor = Control.DefaultForeColor;
                    rbtn.FlatStyle = FlatStyle.System;
                    break;

                case ColorModes.NightMode:
                    rbtn.BackColor = Color.Black;
                    rbtn.ForeColor = Color.DarkRed;
                    rbtn.FlatStyle = FlatStyle.Flat;        //  so we can get a flat appearance

                    rbtn.FlatAppearance.BorderColor = Color.DimGray;
                    break;
            }
        }

        static void SetColorMode(StatusStrip ss, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    ss.BackColor = Control.DefaultBackColor;
                    ss.ForeColor = Control.DefaultForeColor;
                    break;

                case ColorModes.NightMode:
                    ss.BackColor = Color.Black;
                    ss.ForeColor = Color.Red;
                    break;
            }
        }

        static void SetColorMode(NumericUpDown nud, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    nud.BackColor = Control.DefaultBackColor;
                    nud.ForeColor = Control.DefaultForeColor;
                    break;

                case ColorModes.NightMode:
                    nud.BackColor = Color.Black;
                    nud.ForeColor = Color.Red;
                    break;
            }
        }

        static void SetColorMode(MenuStrip ms, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    ms.BackColor = Control.DefaultBackColor;
                    ms.ForeColor = Control.DefaultForeColor;
                    break;

                case ColorModes.NightMode:
                    ms.BackColor = Color.Black;
                    ms.ForeColor = Color.DarkRed;
                    break;
            }

            // The loop casts each top-level item to ToolStripMenuItem, so the strip's top level is
            // expected to hold only menu items. Only one level of drop-down items is recoloured,
            // and items in deeper submenus keep their colours.
            foreach (ToolStripMenuItem msItem in ms.Items)
            {
                // Drop-down entries are typed as ToolStripItem, so separators and other kinds of
                // item are recoloured too. An ExtendedToolStripSeparator paints itself with
                // exactly these BackColor and ForeColor values.
                foreach (ToolStripItem Item in msItem.DropDownItems)
                {
                    switch (mode)
                    {
                        case ColorModes.Default:
                            Item.BackColor = Control.DefaultBackColor;
                            Item.ForeColor = Control.DefaultForeColor;
                            break;

                        case ColorModes.NightMode:
                            Item.BackColor = Color.Black;
                            Item.ForeColor = Color.Red;
                            break;
                    }
                }

                switch (mode)
                {
                    case ColorModes.Default:
                        msItem.BackColor = Control.DefaultBackColor;
                        msItem.ForeColor = Control.DefaultForeColor;
                        break;

                    case ColorModes.NightMode:
                        msItem.BackColor = Color.Black;
                        msItem.ForeColor = Color.Red;
                        break;
                }
            }
        }

        static void SetColorMode(RichTextBox rtb, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    rtb.BackColor = Control.DefaultBackColor;
                    rtb.ForeColor = Control.DefaultForeColor;
                    rtb.BorderStyle = BorderStyle.Fixed3D;
                    break;

                case ColorModes.NightMode:
                    rtb.BackColor = Color.Gray;
                    rtb.ForeColor = Color.DarkRed;
                    // Night mode removes the 3D border along with the gray background. Default
                    // sets Fixed3D again, so switching back gives a bordered box.
                    rtb.BorderStyle = BorderStyle.None;
                    break;
            }
        }

        static void SetColorMode(TextBox tb, ColorModes mode)
        {
            switch (mode)
            {
                case ColorModes.Default:
                    tb.BackColor = Control.DefaultBackColor;
                    tb.ForeColor = Control.DefaultForeColor;
                    tb.BorderStyle = BorderStyle.Fixed3D;
                    break;

                case ColorModes.NightMode:
                    tb.BackColor = Color.Gray;
                    tb.ForeColor = Color.DarkRed;
                    tb.BorderStyle = BorderStyle.None;
                    break;
            }
        }

        /// <summary>
        /// This extension method walks the tree depth first in pre-order: each child gets the
        /// action before its own children are visited. For example, with a form holding a panel
        /// that holds a button, the action runs on the panel and then on the button. The parent
        /// itself is never passed to the action, so a caller who wants it changed must handle it
        /// separately. The recursion goes as deep as the controls are nested.
        /// </summary>
        public static void ForAllControls(this Control parent, Action<Control> action)
        {
            foreach (Control control in parent.Controls)
            {
                action(control);
                control.ForAllControls(action);
            }
        }
    }
}
