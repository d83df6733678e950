using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One window and one USB_DEVICES at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace USB_Image_Tool_Custom.Tests
{
    /// <summary>
    /// A FormRestore run as Program.Main runs it, on its own UI thread, over a folder of device
    /// files; the test drives it from its own thread and answers its message boxes.
    /// </summary>
    sealed class Window : IDisposable
    {
        public readonly string Devices = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public FormRestore Form;

        private Thread ui;

        public Window()
        {
            Directory.CreateDirectory(Devices);
        }

        /// <summary>
        /// Open the window over the device folder, or over none.
        /// </summary>
        public void Start(bool withFolder = true)
        {
            Environment.SetEnvironmentVariable("USB_DEVICES", withFolder ? Devices : null);
            bool loaded = false;
            ui = new Thread(() =>
            {
                Form = new FormRestore();
                Form.Load += delegate { loaded = true; };
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.CurrentCulture = CultureInfo.InvariantCulture;
            ui.Start();
            // Loaded, or held in Load by a message box.
            Wait(() => loaded || MessageBoxShown() != null || !ui.IsAlive);
        }

        /// <summary>
        /// Make a device file, its bytes set by fill.
        /// </summary>
        public string Device(string name, int size, Func<int, byte> fill = null)
        {
            byte[] bytes = new byte[size];
            for (int i = 0; fill != null && i < size; i++)
            {
                bytes[i] = fill(i);
            }
            string path = Path.Combine(Devices, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        public T Control<T>(string name) where T : Control
        {
            return On(() => (T)Form.Controls[name]);
        }

        public T On<T>(Func<T> get)
        {
            return (T)Form.Invoke(get);
        }

        /// <summary>
        /// Select the device of that file, as a click on its row does.
        /// </summary>
        public void Select(string name)
        {
            On(() => Find(name).Selected = true);
        }

        /// <summary>
        /// The row of the device of that file, or null.
        /// </summary>
        public ListViewItem Find(string name)
        {
            ListView list = Control<ListView>("listViewDev");
            foreach (ListViewItem item in list.Items)
            {
                if (item.SubItems[2].Text == name)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Run on the UI thread without waiting, as a click does; a message box may hold it.
        /// </summary>
        public void Post(MethodInvoker action)
        {
            Form.BeginInvoke(action);
        }

        public void Click(string button)
        {
            Post(() => ((Button)Form.Controls[button]).PerformClick());
        }

        /// <summary>
        /// Wait for a message box, press its button, and give back its text.
        /// </summary>
        public static string Answer(string button)
        {
            Form box = null;
            Wait(() => (box = MessageBoxShown()) != null);
            Assert.NotNull(box);
            string text = (string)Field(box, "msgbox_text");
            foreach (Button b in (Button[])Field(box, "buttons"))
            {
                if (b != null && b.Text == button)
                {
                    box.Invoke(new MethodInvoker(b.PerformClick));
                }
            }
            // Its modal loop ends before the code that showed it goes on.
            Wait(() => !box.Modal);
            return text;
        }

        public static Form MessageBoxShown()
        {
            try
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.Modal)
                    {
                        return form;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // The list changed under the loop; the next poll reads it again.
            }
            return null;
        }

        public bool Closed
        {
            get { return !ui.IsAlive; }
        }

        public static bool Wait(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Thread.Sleep(20);
            }
            return true;
        }

        private static object Field(Form box, string name)
        {
            return box.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        public void Dispose()
        {
            if (ui != null && ui.IsAlive && Form.IsHandleCreated)
            {
                Post(Form.Close);
                ui.Join(5000);
            }
            if (Directory.Exists(Devices))
            {
                Directory.Delete(Devices, true);
            }
        }
    }
}
