/*
 * Checks how FormRestore fills its device list from the device files in USB_DEVICES, driving it
 * through the Window harness. The tests cover the columns of each row, a file added while the
 * window is open, and the error and close when the folder is missing. Each test makes its files
 * before or after Start and reads the list on the UI thread through On.
 */
using System.Windows.Forms;
using USB_Image_Tool_Helper;
using Xunit;

namespace USB_Image_Tool_Custom.Tests
{
    public class DeviceListTests
    {
        [Fact]
        public void Lists_each_device_with_its_number_name_size_and_volume()
        {
            using (Window window = new Window())
            {
                // A 1 MiB file with 55 AA at bytes 510 and 511 gets volume 0 in the stub;
                // plain.bin has no fill, so it stays all zeros and has no volume.
                string boot = window.Device("boot.img", 1 << 20, BootSignature);
                window.Device("plain.bin", 3000);
                window.Start();

                // Find matches the file name in subitem 2, and On reads the rows on the UI thread.
                ListViewItem volume = window.On(() => window.Find("boot.img"));
                ListViewItem none = window.On(() => window.Find("plain.bin"));
                // Texts skips subitem 0, so the first expected value is column 1, which must equal
                // the row's Name. The size reads 1,048,576 because the harness gives the UI thread
                // the invariant culture.
                Assert.Equal(new[] { volume.Name, "boot.img", "1,048,576 Bytes", "boot", boot },
                    window.On(() => Texts(volume)));
                // With no boot signature, the stub gives empty volume name and path, so those two
                // columns are empty.
                Assert.Equal(new[] { none.Name, "plain.bin", "3,000 Bytes", "", "" },
                    window.On(() => Texts(none)));
                // The stub numbers devices from 1, and FirstDevice and NextDevice return 0 when no
                // device is left.
                Assert.NotEqual("0", volume.Name);
                Assert.NotEqual(volume.Name, none.Name);
                // Only the device with a volume shows an icon.
                Assert.Equal(volume.Name, window.On(() => volume.ImageKey));
                Assert.Equal(-1, window.On(() => none.ImageIndex));
            }
        }

        [Fact]
        public void A_device_added_while_open_joins_the_list()
        {
            using (Window window = new Window())
            {
                window.Device("first.img", 4096, BootSignature);
                window.Start();
                Assert.Null(window.On(() => window.Find("second.img")));

                // The folder watcher of ShellNotifications is the only way this file is seen; it
                // sends WM_USER + 1 to the window, and Wait allows 5 seconds.
                window.Device("second.img", 4096);

                Assert.True(Window.Wait(() => window.On(() => window.Find("second.img")) != null, 5000));
                Assert.NotNull(window.On(() => window.Find("first.img")));
                // The rescan holds one icon for the one device with a volume, not one per scan.
                ListView list = window.Control<ListView>("listViewDev");
                Assert.Equal(1, window.On(() => list.LargeImageList.Images.Count));
            }
        }

        [Fact]
        public void Without_the_device_folder_the_error_shows_and_the_window_closes()
        {
            using (Window window = new Window())
            {
                // USB_DEVICES is cleared, so InitCheck finds no folder and shows its error from
                // Load; Start returns once that box is up.
                window.Start(false);

                Assert.Equal(Strings.ERR_NO_DEVICE_FOLDER_TEXT, Window.Answer("OK"));
                // Closed turns true when the UI thread ends, that is, when Application.Run has
                // returned.
                Assert.True(Window.Wait(() => window.Closed));
            }
        }

        /// <summary>
        /// The bytes of a device whose first sector ends with 55 AA, which gives it a volume.
        /// </summary>
        private static byte BootSignature(int i)
        {
            // FindVolumes reads the first 512 bytes and checks only these two; every other byte is
            // 0.
            return (byte)(i == 510 ? 0x55 : i == 511 ? 0xAA : 0);
        }

        private static string[] Texts(ListViewItem item)
        {
            // SubItems[0] is the row's own text and is left out, so the array holds one entry per
            // further column.
            string[] texts = new string[item.SubItems.Count - 1];
            for (int i = 1; i < item.SubItems.Count; i++)
            {
                texts[i - 1] = item.SubItems[i].Text;
            }
            return texts;
        }
    }
}
