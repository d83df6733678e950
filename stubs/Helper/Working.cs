// Stand-in for the helper library's device operations, writing to the device files of Usbit32.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace USB_Image_Tool_Helper
{
    /// <summary>
    /// One operation on a device, set up through its fields and run on the caller's thread.
    /// </summary>
    public class Working
    {
        /// <summary>
        /// Block size; the stand-in device takes one block each tenth of a second (10 MiB/s).
        /// </summary>
        private const int Block = 1 << 20;

        public uint device;
        public uint volume;
        public string filename;
        // The stand-in handles the values FormRestore passes: compression 0, devmode true,
        // checksum false, truncate false, and sizeignore either way.
        public uint compression;
        public bool devmode;
        public bool sizeignore;
        public bool checksum;
        public bool truncate;
        // Show a message box when done, cancelled or failed.
        public bool completionmsg;

        /// <summary>
        /// Write the image file onto the device from its first byte.
        /// </summary>
        public void Restore()
        {
            Run(filename, Strings.MSG_WRITE_IMAGE_TITLE);
        }

        /// <summary>
        /// Write zeros over the whole device.
        /// </summary>
        public void Reset()
        {
            Run(null, Strings.MSG_RESET_DEVICE_TITLE);
        }

        /// <summary>
        /// Copy the image, or zeros when there is none, onto the device until done or cancelled.
        /// </summary>
        private void Run(string image, string title)
        {
            Usbit32.Operation op = Usbit32.Start(device);
            string text = Strings.MSG_DONE_TEXT;
            try
            {
                using (FileStream target = new FileStream(Usbit32.DevicePath(device), FileMode.Open, FileAccess.Write))
                using (FileStream source = image == null ? null : File.OpenRead(image))
                {
                    long total = source == null ? target.Length : source.Length;
                    if (total > target.Length)
                    {
                        title = Strings.ERR_TITLE;
                        text = Strings.ERR_IMAGE_TOO_LARGE_TEXT;
                    }
                    else
                    {
                        op.Step = 2;
                        byte[] block = new byte[Block];
                        for (long done = 0; done < total; done += Block)
                        {
                            if (op.Cancel)
                            {
                                title = Strings.MSG_CANCEL_TITLE;
                                text = Strings.MSG_CANCELLED_TEXT;
                                break;
                            }
                            int count = (int)Math.Min(Block, total - done);
                            if (source != null)
                            {
                                source.Read(block, 0, count);
                            }
                            target.Write(block, 0, count);
                            op.Progress = (uint)((done + count) * 100 / total);
                            Thread.Sleep(100 * count / Block);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                title = Strings.ERR_TITLE;
                text = String.Format(Strings.ERR_OPERATION_TEXT, e.Message);
            }
            finally
            {
                Usbit32.Stop(device);
            }

            if (completionmsg)
            {
                MessageBox.Show(text, title);
            }
        }
    }
}
