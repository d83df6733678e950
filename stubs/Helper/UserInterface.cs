// Stand-in for the helper library's user interface calls.
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace USB_Image_Tool_Helper
{
    /// <summary>
    /// Startup check and links.
    /// </summary>
    public static class UserInterface
    {
        /// <summary>
        /// Check that the device stand-in can be used, telling the user when it can't.
        /// </summary>
        /// <returns>True when USB_DEVICES names a folder.</returns>
        public static bool InitCheck()
        {
            if (Directory.Exists(Usbit32.Folder))
            {
                return true;
            }
            MessageBox.Show(Strings.ERR_NO_DEVICE_FOLDER_TEXT, Strings.ERR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Open a link with the desktop's default handler, xdg-open, without waiting for it.
        /// </summary>
        public static void OpenLinkFree(string link)
        {
            Process.Start("xdg-open", link);
        }
    }
}
