// Stand-in for the helper library's shell change notifications: it watches the device folder.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace USB_Image_Tool_Helper
{
    /// <summary>
    /// Tells a window when a device comes or goes.
    /// </summary>
    public class ShellNotifications : IMessageFilter
    {
        private const int WM_SHELLNOTIFY = 0x0400 + 1;  // WM_USER + 1

        private FileSystemWatcher watcher;
        private IntPtr window;

        /// <summary>
        /// Send WM_USER + 1 to the window each time a device file is added, removed or renamed.
        /// </summary>
        /// <param name="hWnd">The window.</param>
        /// <param name="folder">Not used: the device folder is watched.</param>
        /// <param name="recursive">Not used: devices are the folder's own files.</param>
        public void RegisterChangeNotify(IntPtr hWnd, int folder, bool recursive)
        {
            window = hWnd;
            watcher = new FileSystemWatcher(Usbit32.Folder);
            watcher.Created += Changed;
            watcher.Deleted += Changed;
            watcher.Renamed += Changed;
            watcher.EnableRaisingEvents = true;
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Stop watching, if RegisterChangeNotify started it.
        /// </summary>
        public void UnregisterChangeNotify()
        {
            watcher?.Dispose();
            Application.RemoveMessageFilter(this);
        }

        /// <summary>
        /// Mono also sends WM_USER + 1 to a window when the mouse enters it; that one is dropped,
        /// so that only device changes reach the window under this message.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            return m.Msg == WM_SHELLNOTIFY && m.HWnd == window;
        }

        /// <summary>
        /// Deliver the message to the window's WndProc on its own thread, as Windows would; once
        /// the window is gone, the change is dropped.
        /// </summary>
        private void Changed(object sender, FileSystemEventArgs e)
        {
            Control control = Control.FromHandle(window);
            if (control != null)
            {
                control.BeginInvoke(new MethodInvoker(delegate
                {
                    object[] args = { Message.Create(window, WM_SHELLNOTIFY, IntPtr.Zero, IntPtr.Zero) };
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
                }));
            }
        }
    }
}
