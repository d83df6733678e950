/*
 * Checks the main form's layout and notes box through a Window helper: each test creates one,
 * calls Start before looking up controls by name, and disposes it at the end of its using block.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace USB_Image_Tool_Custom.Tests
{
    public class WindowTests
    {
        [Fact]
        public void Opens_laid_out_from_its_resources_with_the_header()
        {
            using (Window window = new Window())
            {
                window.Start();

                Button write = window.Control<Button>("buttonWriteStart");
                Assert.Equal(new Point(12, 430), write.Location);
                Assert.Equal("Write", write.Text);
                // The cancel button is expected to sit exactly on the write button's bounds.
                Assert.Equal(window.On(() => write.Bounds), window.Control<Button>("buttonWriteCancel").Bounds);
                Assert.Equal("Size", window.Control<ListView>("listViewDev").Columns[3].Text);
                Assert.NotNull(window.Control<PictureBox>("pictureBoxHeader").Image);
                // With no image.txt beside the executable, the notes box should show text starting
                // with "No notes".
                Assert.StartsWith("No notes", window.Control<RichTextBox>("richTextBoxImage").Text);
            }
        }

        [Fact]
        public void Shows_the_image_txt_beside_the_program()
        {
            // The finally block deletes this file even if Start or an assertion throws, so it
            // cannot leak into the first test, which expects no notes file.
            string notes = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "image.txt");
            File.WriteAllText(notes, "Write this image to a 4 GB stick.");
            try
            {
                using (Window window = new Window())
                {
                    window.Start();

                    Assert.Equal("Write this image to a 4 GB stick.", window.Control<RichTextBox>("richTextBoxImage").Text);
                }
            }
            finally
            {
                File.Delete(notes);
            }
        }
    }
}
