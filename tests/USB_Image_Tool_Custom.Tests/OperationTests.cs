/*
 * Drives writes and resets of FormRestore through the Window harness against the stub's device
 * files. The stub copies one 1 MiB block each tenth of a second. Each test opens the window,
 * selects a device and clicks a button. It then answers the confirmation and result message boxes
 * in the order they appear. Finally it checks the device file's bytes, or the buttons and progress
 * text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using USB_Image_Tool_Helper;
using Xunit;

namespace USB_Image_Tool_Custom.Tests
{
    public class OperationTests
    {
        /// <summary>
        /// Equals the stub's block size, so a size in MiB is also the number of blocks and of
        /// tenths of a second an operation takes: 64 MiB takes about 6.4 seconds.
        /// </summary>
        private const int MiB = 1 << 20;

        [Fact]
        public void Write_puts_the_image_at_the_start_of_the_device()
        {
            using (Window window = new Window())
            {
                // The 0xEE fill tells untouched bytes apart from written ones.
                string device = window.Device("stick.img", 4 * MiB, i => 0xEE);
                // The image lies in the parent of the device folder, so FindDevices and the
                // watcher never list it; the finally block deletes it, since Dispose removes only
                // the device folder.
                string image = Path.Combine(window.Devices, "..", Path.GetRandomFileName());
                // 2 MiB + 100 bytes go as blocks of 1,048,576, 1,048,576 and 100 bytes, so
                // progress reads 49, 99 and 100 percent (104,857,600 / 2,097,252 rounds down to
                // 49).
                byte[] bytes = new byte[2 * MiB + 100];
                new Random(7).NextBytes(bytes);
                File.WriteAllBytes(image, bytes);
                try
                {
                    window.Start();
                    window.Select("stick.img");
                    window.On(() => window.Control<TextBox>("textBoxFile").Text = image);

                    window.Click("buttonWriteStart");

                    Assert.Equal(Strings.MSG_WRITE_IMAGE_TEXT, Window.Answer("Yes"));
                    Assert.Equal(Strings.MSG_DONE_TEXT, Window.Answer("OK"));
                    byte[] written = File.ReadAllBytes(device);
                    // The stub opens the device with FileMode.Open and writes only the image's
                    // length, so the file keeps its 4 MiB and the bytes past the image stay 0xEE.
                    Assert.Equal(4 * MiB, written.Length);
                    Assert.Equal(bytes, new ArraySegment<byte>(written, 0, bytes.Length));
                    Assert.All(new ArraySegment<byte>(written, bytes.Length, written.Length - bytes.Length), b => Assert.Equal(0xEE, b));
                }
                finally
                {
                    File.Delete(image);
                }
            }
        }

        [Fact]
        public void Write_without_an_image_shows_the_error_and_writes_nothing()
        {
            using (Window window = new Window())
            {
                string device = window.Device("stick.img", MiB, i => 0xEE);
                window.Start();
                window.Select("stick.img");

                window.Click("buttonWriteStart");

                // With the file box empty, this box comes instead of the write confirmation.
                Assert.Equal(Strings.MSG_NO_FILE_SELECTED, Window.Answer("OK"));
                // A visible Write button and bytes still all 0xEE show that no operation started.
                Assert.True(window.Control<Button>("buttonWriteStart").Visible);
                Assert.All(File.ReadAllBytes(device), b => Assert.Equal(0xEE, b));
            }
        }

        [Fact]
        public void Reset_leaves_the_device_all_zeros()
        {
            using (Window window = new Window())
            {
                // 2 MiB + 1 bytes make two full blocks and a last block of one byte; with no
                // image, the stub writes its zeroed buffer, and the length is kept.
                string device = StartReset(window, 2 * MiB + 1);

                Assert.Equal(Strings.MSG_DONE_TEXT, Window.Answer("OK"));
                byte[] written = File.ReadAllBytes(device);
                Assert.Equal(2 * MiB + 1, written.Length);
                Assert.All(written, b => Assert.Equal(0, b));
            }
        }

        [Fact]
        public void Progress_shows_the_running_state_until_the_operation_ends()
        {
            using (Window window = new Window())
            {
                // 8 MiB takes about 0.8 seconds in the stub, long enough to see the running state.
                StartReset(window, 8 * MiB);
                Button write = window.Control<Button>("buttonWriteStart");
                Button cancel = window.Control<Button>("buttonWriteCancel");

                Assert.True(Writing(window));
                // While the operation runs, Cancel replaces Write and the device list is disabled.
                Assert.True(window.On(() => cancel.Visible && !write.Visible && !window.Form.Controls["listViewDev"].Enabled));
                Assert.Equal(Strings.MSG_DONE_TEXT, Window.Answer("OK"));
                // Wait polls, since the controls may change back some time after the box is
                // answered.
                Assert.True(Window.Wait(() => window.On(() => write.Visible && write.Enabled && !cancel.Visible)));
                Assert.Equal("", window.Control<TextBox>("textBoxProgress").Text);
            }
        }

        [Fact]
        public void Cancel_stops_the_operation_before_its_end()
        {
            using (Window window = new Window())
            {
                // 64 MiB takes about 6.4 seconds, leaving time to cancel well before the end.
                string device = StartReset(window, 64 * MiB);
                Assert.True(Writing(window));

                window.Click("buttonWriteCancel");

                // Cancel asks first; the cancelled text can only come from the stub's Run once its
                // Cancel flag is set, which Run checks before each block.
                Assert.Equal(Strings.MSG_IO_PENDING_TEXT, Window.Answer("Yes"));
                Assert.Equal(Strings.MSG_CANCELLED_TEXT, Window.Answer("OK"));
                byte[] written = File.ReadAllBytes(device);
                // Byte 0 lies in the first block, written before the cancel, and the last byte
                // lies in a block never reached.
                Assert.Equal(0, written[0]);
                Assert.Equal(0xEE, written[written.Length - 1]);
            }
        }

        [Fact]
        public void Closing_while_running_asks_and_No_keeps_the_window()
        {
            using (Window window = new Window())
            {
                string device = StartReset(window, 64 * MiB);
                Assert.True(Writing(window));

                // Close is posted, not invoked, because the confirmation box holds the UI thread
                // until it is answered.
                window.Post(window.Form.Close);
                Assert.Equal(Strings.MSG_IO_PENDING_TEXT, Window.Answer("No"));
                // No keeps both the window and the operation, so a second Close asks again.
                Assert.False(window.Closed);

                window.Post(window.Form.Close);
                Assert.Equal(Strings.MSG_IO_PENDING_TEXT, Window.Answer("Yes"));
                Assert.True(Window.Wait(() => window.Closed));
                // The window's thread has ended before this box is answered, so the cancelled
                // message waits on another thread, the one running the operation.
                Assert.Equal(Strings.MSG_CANCELLED_TEXT, Window.Answer("OK"));
                // The last byte is untouched, so closing stopped the reset partway.
                Assert.Equal(0xEE, File.ReadAllBytes(device)[64 * MiB - 1]);
            }
        }

        /// <summary>
        /// Open the window over one device filled with 0xEE and start resetting it.
        /// </summary>
        private static string StartReset(Window window, int size)
        {
            // The 0xEE fill makes the zeros written by the reset visible.
            string device = window.Device("stick.img", size, i => 0xEE);
            window.Start();
            window.Select("stick.img");
            window.Click("buttonReset");
            // Yes starts the reset, so the helper returns while it runs.
            Assert.Equal(Strings.MSG_RESET_DEVICE_TEXT, Window.Answer("Yes"));
            return device;
        }

        /// <summary>
        /// Wait for the progress text to show the writing step.
        /// </summary>
        private static bool Writing(Window window)
        {
            TextBox progress = window.Control<TextBox>("textBoxProgress");
            // The text starts with "Writing: " once the stub has set step 2; Wait gives up after
            // its default 10 seconds.
            return Window.Wait(() => window.On(() => progress.Text.StartsWith("Writing: ")));
        }
    }
}
