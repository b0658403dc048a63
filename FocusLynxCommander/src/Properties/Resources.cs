/*
 * Gives typed access to the images and icon embedded in the Commander's resources. One
 * ResourceManager is created on first use and reused; each property looks its object up by name
 * and casts it, so a missing resource yields null and a resource of another type throws
 * InvalidCastException where it is read.
 */
namespace FocusLynx_Commander.Properties
{
    /// <summary>
    /// The Commander's images and icon, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first access from the assembly's embedded resources under that base
                // name, then kept for later lookups.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("FocusLynx_Commander.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The red and grey images are looked up by name on every access; the name must match the
        /// resource entry exactly.
        /// </summary>
        internal static global::System.Drawing.Bitmap RedLight { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RedLight"); } }
        internal static global::System.Drawing.Bitmap GreyLight { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("GreyLight"); } }
        internal static global::System.Drawing.Bitmap ASCOM { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ASCOM"); } }
        internal static global::System.Drawing.Bitmap Optec_Logo_medium_png { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Optec_Logo_medium_png"); } }
        internal static global::System.Drawing.Bitmap Optec_Logo_medium_png___Red { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Optec_Logo_medium_png___Red"); } }
        /// <summary>
        /// The icon is cast to Icon rather than Bitmap, so it must be stored as an icon resource.
        /// </summary>
        internal static global::System.Drawing.Icon FocusLynx { get { return (global::System.Drawing.Icon)ResourceManager.GetObject("FocusLynx"); } }
    }
}
