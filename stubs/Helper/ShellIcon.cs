// Stand-in for the helper library's shell icons.
using System.Drawing;

namespace USB_Image_Tool_Helper
{
    /// <summary>
    /// Icons of paths.
    /// </summary>
    public static class ShellIcon
    {
        /// <summary>
        /// The 32x32 icon of a path.
        /// </summary>
        public static Icon GetLargeIcon(string path)
        {
            return Icon.ExtractAssociatedIcon(path);
        }
    }
}
