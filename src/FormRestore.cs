using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using USB_Image_Tool_Helper;

namespace USB_Image_Tool_Custom
{
    /// <summary>
    /// This is the restore window.  Writes an image to a disk.
    /// </summary>
    public class FormRestore : Form
    {
        private ImageList imageListIcons;
        private ListView listViewDev;
        private ColumnHeader columnDevIcon;
        private ColumnHeader columnDevNumber;
        private ColumnHeader columnDevName;
        private ColumnHeader columnDevSize;
        private ColumnHeader columnVolName;
        private ColumnHeader columnVolPath;
        private Button buttonWriteStart;
        private TextBox textBoxFile;
        private ProgressBar progressBarWrite;
        private ImageList imageListLarge;
        private Button buttonWriteCancel;
        private System.Windows.Forms.Timer timerProgress;
        private TextBox textBoxProgress;
        private Button buttonReset;
        private RichTextBox richTextBoxImage;
        private PictureBox pictureBoxHeader;
        private Button buttonImage;
        private OpenFileDialog openFileDialogImage;

        /// <summary>
        /// Need to process hardware change events.
        /// </summary>
        /// <param name="msg"></param>
        protected override void WndProc(ref Message msg)
        {
            // Device arrival and removal arrive here as WM_DEVICECHANGE. The shell change
            // registration made in Load is matched by the WM_USER + 1 value.
            const int WM_DEVICECHANGE = 537;        // 0x219
            const int WM_SHELLNOTIFY = 0x0400 + 1;  // WM_USER + 1

            // Every matching message rebuilds the whole list before default handling, so one
            // hardware change can trigger several rescans.
            if ((msg.Msg == WM_DEVICECHANGE) || (msg.Msg == WM_SHELLNOTIFY))
            {
                DevicesScan();
            }

            base.WndProc(ref msg);
        }

        /// <summary>
        /// This watches for device hardware change events.
        /// </summary>
        private ShellNotifications Notifications = new ShellNotifications();

        /// <summary>
        /// Constructor for the write window.
        /// </summary>
        public FormRestore()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Run the startup checks.
        /// Scan devices, listing found devices.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void FormRestore_Load(object sender, EventArgs e)
        {
            if (UserInterface.InitCheck())
            {
                DevicesScan();
                // Registered only after the first scan and from Load, where the window handle
                // already exists.
                Notifications.RegisterChangeNotify(this.Handle, 0, true);
                GetImage();
            }
            else
            {
                // Closing from Load ends the program before any scan or notification registration
                // happens.
                this.Close();
            }
        }

        /// <summary>
        /// Just before the form closes, ask before aborting an active read.
        /// If close anyway, cancel all runing threads high cpu care.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Closing event.</param>
        private void FormRestore_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only while some listed device still reports a running operation.
            // Otherwise the form closes without asking.
            if (DevicesCheckAll())
            {
                if (MessageBox.Show(Strings.MSG_IO_PENDING_TEXT,
                    Strings.WARNING_TITLE,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    DevicesCancelAll();
                    // Cancel requests are not awaited, so this blocks the UI thread for one second
                    // to give them time before notifications are dropped.
                    Thread.Sleep(1000); // high cpu care
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// If 32-bit USB function lib, call close. 
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void FormRestore_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Release the change notifications registered in Load, whether or not a device ran.
            Notifications.UnregisterChangeNotify();

            // Cleanup 32-bit function lib
            if (Usbit32.Version == 1810u)
            {
                // Device cleanup at exit is tied to this exact library version value.
                Usbit32.ClearDevices();
            }
        }

        /// <summary>
        /// Selected or Unselected a device in the device list.
        /// Change button state.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Event.</param>
        private void listViewDev_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                ButtonsSelected();
            }
            else
            {
                ButtonsUnSelected();
            }
        }

        /// <summary>
        /// Open file dialog for image file.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void buttonImage_Click(object sender, EventArgs e)
        {
            openFileDialogImage.Filter = Strings.DLG_FILTER_OPEN;
            if (openFileDialogImage.ShowDialog() == DialogResult.OK)
            {
                textBoxFile.Text = openFileDialogImage.FileName;
            }
        }

        /// <summary>
        /// Start writing code.
        /// Confirm overwrite warning.
        /// Setup and start thread.
        /// Change buttons state.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void buttonWriteStart_Click(object sender, EventArgs e)
        {
            // The write starts only with a selected file and a Yes answer. An empty path shows an
            // error instead.
            bool go = false;

            // Check is file selected
            if (textBoxFile.Text.Length > 0)
            {
                if (MessageBox.Show(Strings.MSG_WRITE_IMAGE_TEXT,
                    Strings.MSG_WRITE_IMAGE_TITLE,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    go = true;
                }
            }
            else
            {
                MessageBox.Show(Strings.MSG_NO_FILE_SELECTED, Strings.ERR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (go)
            {
                ButtonsRunning();

                // SelectedItems[0] is safe here because the start button is enabled only by
                // ButtonsSelected, which runs when an item is selected.
                Working w = new Working();

                // Setup write parameters with defaults.
                w.device = Convert.ToUInt32(listViewDev.SelectedItems[0].Name);
                // Tag holds the boxed uint volume set in DevicesScan. Unboxing to uint throws
                // InvalidCastException if any other type is stored there.
                w.volume = (uint)listViewDev.SelectedItems[0].Tag;
                w.filename = textBoxFile.Text;
                w.compression = 0u;
                //
                // Force re-partition device
                w.devmode = true;
                //
                // Do not check that drive is the same size as image
                w.sizeignore = true;
                //
                // Verify image after write (not data, just match)
                w.checksum = false;
                //
                // If the input image would require the 
                // target drive to be smaller than its current size, include 
                // this option to truncate requirement of target drive size.
                w.truncate = false;
                // confirm with message box when done
                w.completionmsg = true;

                // No parameter passing in thread so start parameters method
                Thread restoreThread = new Thread(w.Restore);
                // The thread handle is not kept. The timer follows progress through GetRunning,
                // and as a foreground thread it keeps the process alive until it finishes.
                restoreThread.Start();
            }
        }

        /// <summary>
        /// Start reset code.
        /// Confirm overwrite warning.
        /// Setup and start thread.
        /// Change buttons state.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Unlike writing, reset needs no selected file, only confirmation.
            bool go = false;

            if (MessageBox.Show(Strings.MSG_RESET_DEVICE_TEXT,
                Strings.MSG_RESET_DEVICE_TITLE,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                go = true;
            }

            if (go)
            {
                // The list is locked before the thread starts, so the selection cannot move off
                // the device being reset.
                ButtonsRunning();

                Working r = new Working();

                // Setup reset parameters.
                r.device = Convert.ToUInt32(listViewDev.SelectedItems[0].Name);
                r.volume = (uint)listViewDev.SelectedItems[0].Tag;
                r.filename = "";
                r.compression = 0u;
                r.devmode = true;
                r.sizeignore = false;
                r.checksum = false;
                r.truncate = false;
                r.completionmsg = true;

                // No parameter passing in thread so start parameters method
                Thread resetThread = new Thread(r.Reset);
                resetThread.Start();
            }
        }

        /// <summary>
        /// Cancel writing code.
        /// Confirm cancel warning.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void buttonWriteCancel_Click(object sender, EventArgs e)
        {
            // The value returned through ref is discarded.
            uint ignore = 0;

            // The cancel targets the selected item. While running, the list is disabled, so that
            // item is the busy device.
            if (listViewDev.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(Strings.MSG_IO_PENDING_TEXT,
                    Strings.WARNING_TITLE,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Usbit32.CancelOperation(Convert.ToUInt32(listViewDev.SelectedItems[0].Name), (uint)listViewDev.SelectedItems[0].Tag, ref ignore);
                }
            }
            else
            {
                MessageBox.Show(Strings.MSG_NO_DEVICE_SELECTED, Strings.MSG_CANCEL_TITLE, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Open a link.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Event.</param>
        private void richTextBoxImage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            UserInterface.OpenLinkFree(e.LinkText);
        }

        /// <summary>
        /// Timer trigger to refresh progress condition.
        /// Check selected device active state.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void timerProgress_Tick(object sender, EventArgs e)
        {
            // The designer enables this timer at startup, so it polls on every tick and sets the
            // button state from the current selection each time.
            if (listViewDev.SelectedItems.Count > 0)
            {
                if (Usbit32.GetRunning(Convert.ToUInt32(listViewDev.SelectedItems[0].Name), (uint)listViewDev.SelectedItems[0].Tag))
                {
                    ButtonsRunning();

                    // Refresh from selected device.
                    uint step = Usbit32.GetProgressStep(Convert.ToUInt32(listViewDev.SelectedItems[0].Name), (uint)listViewDev.SelectedItems[0].Tag);
                    uint percent = Usbit32.GetProgress(Convert.ToUInt32(listViewDev.SelectedItems[0].Name), (uint)listViewDev.SelectedItems[0].Tag);

                    // Step 0 is preparing, 1 reading, 2 writing, and any other value clears the
                    // text.
                    if (step == 0)
                    {
                        textBoxProgress.Text = Strings.MODE_PREPARING_TEXT;
                    }
                    else if (step == 1)
                    {
                        textBoxProgress.Text = String.Format(Strings.MODE_READING_TEXT, percent.ToString());
                    }
                    else if (step == 2)
                    {
                        textBoxProgress.Text = String.Format(Strings.MODE_WRITING_TEXT, percent.ToString());
                    }
                    else
                    {
                        textBoxProgress.Text = "";
                    }

                    // Sometimes counts over so stop drawing at max.
                    if (percent <= (uint)progressBarWrite.Maximum)
                    {
                        // Convert.ToInt32 cannot overflow here because percent is at most Maximum,
                        // an int.
                        progressBarWrite.Value = Convert.ToInt32(percent);
                    }
                    else
                    {
                        progressBarWrite.Value = progressBarWrite.Maximum;
                    }
                }
                else
                {
                    // Reached when the selected device stops running, whether finished or
                    // cancelled, so the idle state and a cleared progress display return.
                    ButtonsSelected();

                    // Done, clean up
                    textBoxProgress.Text = "";
                    progressBarWrite.Value = 0;
                }
            }
            else
            {
                ButtonsUnSelected();

                // Clean up user interface
                textBoxProgress.Text = "";
                progressBarWrite.Value = 0;
            }
        }

        /// <summary>
        /// Change buttons when going into active state.
        /// </summary>
        private void ButtonsRunning()
        {
            // Button status
            buttonImage.Enabled = false;            // Stop working, file ok
            buttonReset.Enabled = false;            // Stop working
            buttonReset.Visible = true;
            buttonWriteStart.Enabled = false;       // Stop working
            buttonWriteStart.Visible = false;       // Hide
            buttonWriteCancel.Enabled = true;       // Start extra
            buttonWriteCancel.Visible = true;       // Show
            // The list stays locked so the selection that the timer and cancel read stays on the
            // running device.
            listViewDev.Enabled = false;            // LockDevice
        }

        /// <summary>
        /// Change buttons when a device is selected, and inactive.
        /// </summary>
        private void ButtonsSelected()
        {
            listViewDev.Enabled = true; // UnLockDevice
            buttonImage.Enabled = true;         // Start working, file ok
            buttonReset.Enabled = true;         // Start working
            buttonReset.Visible = true;
            buttonWriteStart.Enabled = true;    // Start working
            buttonWriteStart.Visible = true;    // Show
            buttonWriteCancel.Enabled = false;  // Stop extra  
            buttonWriteCancel.Visible = false;  // Hide
        }

        /// <summary>
        /// Change buttons when no device is selected (inactive).
        /// </summary>
        private void ButtonsUnSelected()
        {
            listViewDev.Enabled = true; // UnLockDevice
            buttonImage.Enabled = true;         // Start working (file ok)
            buttonReset.Enabled = false;        // Stop working
            buttonReset.Visible = true;
            buttonWriteStart.Enabled = false;   // Stop working
            buttonWriteStart.Visible = true;    // Show
            buttonWriteCancel.Enabled = false;  // Stop extra  
            buttonWriteCancel.Visible = false;  // Hide
        }

        /// <summary>
        /// Clear old list, scan for devices, add device icons, add to the device list.
        /// </summary>
        private void DevicesScan()
        {
            // The buffers hold 300 characters, and each call below passes 300 as the limit, so
            // both must change together.
            uint dev, vol;
            string size;
            StringBuilder id = new StringBuilder(300);
            StringBuilder label = new StringBuilder(300);
            StringBuilder path = new StringBuilder(300);

            // Empty list
            listViewDev.Items.Clear();
            imageListLarge.Images.Clear();

            // Find devices and volumes
            Usbit32.ClearDevices();
            // A null debug callback is passed to both searches.
            Usbit32.DbgOut lib32dbgout = null;
            // Volumes are searched only after devices are found. If either search fails, the list
            // stays empty.
            if (Usbit32.FindDevices(lib32dbgout))
            {
                if (Usbit32.FindVolumes(lib32dbgout))
                {
                    dev = Usbit32.FirstDevice(false);
                    // Volume index is always 0, so only the first volume of each device is listed.
                    vol = 0;
                    while (dev != 0)
                    {
                        // Device information.
                        Usbit32.GetFriendlyName(dev, id, 300);
                        Usbit32.GetVolumeName(dev, vol, label, 300);
                        Usbit32.GetVolumePath(dev, vol, path, 300);
                        // N0 uses the current culture's group separator, e.g. 16000000000 becomes
                        // "16,000,000,000" with en-US.
                        size = Usbit32.GetDeviceSize(dev).ToString("N0");
                        size = size + " Bytes";

                        // Add device icons.
                        if (path.Length > 0)
                        {
                            // Icons are stored under the device number string, which the item
                            // below uses as its image key.
                            imageListLarge.Images.Add(
                                dev.ToString(),
                                ShellIcon.GetLargeIcon(path.ToString()));
                        }

                        // Add to device list.
                        ListViewItem item;
                        if (path.Length > 0)
                        {
                            // The item key is the device number string, which
                            // Convert.ToUInt32(Name) reads back elsewhere. The first column shows
                            // only the icon.
                            item = listViewDev.Items.Add(
                                dev.ToString(),
                                "",
                                dev.ToString());
                        }
                        else
                        {
                            // With no volume path there is no keyed icon, so image index -1
                            // shows none.
                            item = listViewDev.Items.Add(
                                dev.ToString(),
                                "",
                                -1);
                        }
                        // Boxed as uint, which the (uint) casts elsewhere depend on.
                        item.Tag = vol;
                        item.SubItems.Add(dev.ToString());
                        item.SubItems.Add(id.ToString());
                        item.SubItems.Add(size);
                        item.SubItems.Add(label.ToString());
                        item.SubItems.Add(path.ToString());

                        // See if another device, no volumes.
                        dev = Usbit32.NextDevice(false);
                        vol = 0;
                    }
                }
            }

            // Reselect devices that are still running
            foreach (ListViewItem item in listViewDev.Items)
            {
                // Selecting a still-running device raises ItemSelectionChanged, and the next tick
                // then switches the buttons to the running state. MultiSelect is off, so only one
                // stays selected.
                if (Usbit32.GetRunning(Convert.ToUInt32(item.Name), (uint)item.Tag))
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// Search all devices and see if any are active.
        /// </summary>
        /// <returns>True if any device is active.</returns>
        private bool DevicesCheckAll()
        {
            // Every listed device is checked, and a single running one makes the result true.
            bool busy = false;

            foreach (ListViewItem item in listViewDev.Items)
            {
                if (Usbit32.GetRunning(Convert.ToUInt32(item.Name), (uint)item.Tag))
                {
                    busy = true;
                }
            }

            return busy;
        }

        /// <summary>
        /// Request a cancel of all devices.
        /// </summary>
        private void DevicesCancelAll()
        {
            uint ignore = 0;

            foreach (ListViewItem item in listViewDev.Items)
            {
                // The cancel is sent to every listed device, whether running or not.
                Usbit32.CancelOperation(Convert.ToUInt32(item.Name), (uint)item.Tag, ref ignore);
            }
        }

        /// <summary>
        /// Load restore image notes.
        /// </summary>
        private void GetImage()
        {
            string folder, txt;

            // The program folder: the executable's path without its file name, e.g. a\b\tool.exe
            // gives a\b.
            folder = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            txt = System.IO.Path.Combine(folder, "image.txt");
            if (System.IO.File.Exists(txt))
            {
                // If the file is absent, the box keeps its designer text.
                richTextBoxImage.Text = System.IO.File.ReadAllText(txt);
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRestore));
            this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.listViewDev = new System.Windows.Forms.ListView();
            this.columnDevIcon = new System.Windows.Forms.ColumnHeader();
            this.columnDevNumber = new System.Windows.Forms.ColumnHeader();
            this.columnDevName = new System.Windows.Forms.ColumnHeader();
            this.columnDevSize = new System.Windows.Forms.ColumnHeader();
            this.columnVolName = new System.Windows.Forms.ColumnHeader();
            this.columnVolPath = new System.Windows.Forms.ColumnHeader();
            this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.progressBarWrite = new System.Windows.Forms.ProgressBar();
            this.timerProgress = new System.Windows.Forms.Timer(this.components);
            this.textBoxProgress = new System.Windows.Forms.TextBox();
            this.richTextBoxImage = new System.Windows.Forms.RichTextBox();
            this.openFileDialogImage = new System.Windows.Forms.OpenFileDialog();
            this.buttonImage = new System.Windows.Forms.Button();
            this.pictureBoxHeader = new System.Windows.Forms.PictureBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonWriteCancel = new System.Windows.Forms.Button();
            this.buttonWriteStart = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // imageListIcons
            // 
            this.imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcons.ImageStream")));
            this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListIcons.Images.SetKeyName(0, "");
            this.imageListIcons.Images.SetKeyName(1, "");
            this.imageListIcons.Images.SetKeyName(2, "");
            this.imageListIcons.Images.SetKeyName(3, "undo_24.gif");
            this.imageListIcons.Images.SetKeyName(4, "documents_24.ico");
            // 
            // listViewDev
            // 
            this.listViewDev.Activation = System.Windows.Forms.ItemActivation.OneClick;
            resources.ApplyResources(this.listViewDev, "listViewDev");
            this.listViewDev.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDevIcon,
            this.columnDevNumber,
            this.columnDevName,
            this.columnDevSize,
            this.columnVolName,
            this.columnVolPath});
            this.listViewDev.FullRowSelect = true;
            this.listViewDev.LargeImageList = this.imageListLarge;
            this.listViewDev.MultiSelect = false;
            this.listViewDev.Name = "listViewDev";
            this.listViewDev.ShowGroups = false;
            this.listViewDev.SmallImageList = this.imageListLarge;
            this.listViewDev.UseCompatibleStateImageBehavior = false;
            this.listViewDev.View = System.Windows.Forms.View.Details;
            this.listViewDev.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewDev_ItemSelectionChanged);
            // 
            // columnDevIcon
            // 
            resources.ApplyResources(this.columnDevIcon, "columnDevIcon");
            // 
            // columnDevNumber
            // 
            resources.ApplyResources(this.columnDevNumber, "columnDevNumber");
            // 
            // columnDevName
            // 
            resources.ApplyResources(this.columnDevName, "columnDevName");
            // 
            // columnDevSize
            // 
            resources.ApplyResources(this.columnDevSize, "columnDevSize");
            // 
            // columnVolName
            // 
            resources.ApplyResources(this.columnVolName, "columnVolName");
            // 
            // columnVolPath
            // 
            resources.ApplyResources(this.columnVolPath, "columnVolPath");
            // 
            // imageListLarge
            // 
            this.imageListLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageListLarge, "imageListLarge");
            this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // textBoxFile
            // 
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.ReadOnly = true;
            // 
            // progressBarWrite
            // 
            resources.ApplyResources(this.progressBarWrite, "progressBarWrite");
            this.progressBarWrite.BackColor = System.Drawing.SystemColors.Control;
            this.progressBarWrite.Name = "progressBarWrite";
            // 
            // timerProgress
            // 
            this.timerProgress.Enabled = true;
            this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // textBoxProgress
            // 
            resources.ApplyResources(this.textBoxProgress, "textBoxProgress");
            this.textBoxProgress.Name = "textBoxProgress";
            // 
            // richTextBoxImage
            // 
            resources.ApplyResources(this.richTextBoxImage, "richTextBoxImage");
            this.richTextBoxImage.BackColor = System.Drawing.Color.White;
            this.richTextBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxImage.Name = "richTextBoxImage";
            this.richTextBoxImage.ReadOnly = true;
            this.richTextBoxImage.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBoxImage_LinkClicked);
            // 
            // buttonImage
            // 
            resources.ApplyResources(this.buttonImage, "buttonImage");
            this.buttonImage.Name = "buttonImage";
            this.buttonImage.UseVisualStyleBackColor = true;
            this.buttonImage.Click += new System.EventHandler(this.buttonImage_Click);
            // 
            // pictureBoxHeader
            // 
            resources.ApplyResources(this.pictureBoxHeader, "pictureBoxHeader");
            this.pictureBoxHeader.Image = global::USB_Image_Tool_Custom.Properties.Resources.header;
            this.pictureBoxHeader.Name = "pictureBoxHeader";
            this.pictureBoxHeader.TabStop = false;
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.ImageList = this.imageListIcons;
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonWriteCancel
            // 
            resources.ApplyResources(this.buttonWriteCancel, "buttonWriteCancel");
            this.buttonWriteCancel.ImageList = this.imageListIcons;
            this.buttonWriteCancel.Name = "buttonWriteCancel";
            this.buttonWriteCancel.UseVisualStyleBackColor = true;
            this.buttonWriteCancel.Click += new System.EventHandler(this.buttonWriteCancel_Click);
            // 
            // buttonWriteStart
            // 
            resources.ApplyResources(this.buttonWriteStart, "buttonWriteStart");
            this.buttonWriteStart.ImageList = this.imageListIcons;
            this.buttonWriteStart.Name = "buttonWriteStart";
            this.buttonWriteStart.UseVisualStyleBackColor = true;
            this.buttonWriteStart.Click += new System.EventHandler(this.buttonWriteStart_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonImage);
            this.Controls.Add(this.listViewDev);
            this.Controls.Add(this.pictureBoxHeader);
            this.Controls.Add(this.richTextBoxImage);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.textBoxProgress);
            this.Controls.Add(this.buttonWriteCancel);
            this.Controls.Add(this.progressBarWrite);
            this.Controls.Add(this.textBoxFile);
            this.Controls.Add(this.buttonWriteStart);
            this.Name = "FormRestore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRestore_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormRestore_FormClosed);
            this.Load += new System.EventHandler(this.FormRestore_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
