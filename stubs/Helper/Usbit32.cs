// Stand-in for the helper library's device calls. Each regular file in the folder named by the
// environment variable USB_DEVICES is one removable device, and its bytes are the device's bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace USB_Image_Tool_Helper
{
    /// <summary>
    /// Finds the devices and their volumes, tells about them, and follows their operations.
    /// </summary>
    public static class Usbit32
    {
        /// <summary>
        /// Receives a line about each device or volume found.
        /// </summary>
        /// <param name="text">The line.</param>
        public delegate void DbgOut(string text);

        /// <summary>
        /// Library version.
        /// </summary>
        public static readonly uint Version = 1810u;

        /// <summary>
        /// An operation running on a device.
        /// </summary>
        internal sealed class Operation
        {
            public volatile uint Step;      // 0 preparing, 2 writing
            public volatile uint Progress;  // percent of the bytes done
            public volatile bool Cancel;
        }

        // Device numbers by file path, kept while the program runs. All state is guarded by it.
        private static readonly Dictionary<string, uint> numbers = new Dictionary<string, uint>();
        private static readonly List<uint> found = new List<uint>();
        private static readonly HashSet<uint> volumes = new HashSet<uint>();
        private static readonly Dictionary<uint, Operation> operations = new Dictionary<uint, Operation>();
        private static int next;

        /// <summary>
        /// The folder of device files.
        /// </summary>
        internal static string Folder
        {
            get { return Environment.GetEnvironmentVariable("USB_DEVICES"); }
        }

        /// <summary>
        /// Forget the found devices and volumes.
        /// </summary>
        public static void ClearDevices()
        {
            lock (numbers)
            {
                found.Clear();
                volumes.Clear();
            }
        }

        /// <summary>
        /// Find the device files, numbering the new ones.
        /// </summary>
        /// <param name="dbg">Told of each device, when given.</param>
        /// <returns>True when the folder could be read.</returns>
        public static bool FindDevices(DbgOut dbg)
        {
            string[] files;
            try
            {
                files = Directory.GetFiles(Folder);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return false;
            }
            Array.Sort(files, StringComparer.Ordinal);

            lock (numbers)
            {
                found.Clear();
                foreach (string file in files)
                {
                    uint dev;
                    if (!numbers.TryGetValue(file, out dev))
                    {
                        dev = (uint)numbers.Count + 1;
                        numbers.Add(file, dev);
                    }
                    found.Add(dev);
                    dbg?.Invoke("Device " + dev + ": " + file);
                }
            }
            return true;
        }

        /// <summary>
        /// A found device has volume 0 while its first sector ends with the boot signature.
        /// </summary>
        /// <param name="dbg">Told of each volume, when given.</param>
        /// <returns>True when every device could be read.</returns>
        public static bool FindVolumes(DbgOut dbg)
        {
            byte[] sector = new byte[512];
            lock (numbers)
            {
                volumes.Clear();
                foreach (uint dev in found)
                {
                    Array.Clear(sector, 0, sector.Length);
                    try
                    {
                        // A device stays readable while an operation writes to it.
                        using (FileStream file = new FileStream(DevicePath(dev), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            file.Read(sector, 0, sector.Length);
                        }
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        return false;
                    }
                    if (sector[510] == 0x55 && sector[511] == 0xAA)
                    {
                        volumes.Add(dev);
                        dbg?.Invoke("Volume 0 on device " + dev);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Start walking the found devices.
        /// </summary>
        /// <param name="volumesOnly">Not used: every found device is walked.</param>
        /// <returns>The first device number, or 0 when none was found.</returns>
        public static uint FirstDevice(bool volumesOnly)
        {
            lock (numbers)
            {
                next = 0;
            }
            return NextDevice(volumesOnly);
        }

        /// <summary>
        /// Walk on to the next found device.
        /// </summary>
        /// <param name="volumesOnly">Not used: every found device is walked.</param>
        /// <returns>The next device number, or 0 after the last.</returns>
        public static uint NextDevice(bool volumesOnly)
        {
            lock (numbers)
            {
                return next < found.Count ? found[next++] : 0u;
            }
        }

        /// <summary>
        /// The device's file name.
        /// </summary>
        public static void GetFriendlyName(uint dev, StringBuilder name, int size)
        {
            Put(name, Path.GetFileName(DevicePath(dev)), size);
        }

        /// <summary>
        /// The volume's name: the file name without extension, empty when there is no volume.
        /// </summary>
        public static void GetVolumeName(uint dev, uint vol, StringBuilder name, int size)
        {
            Put(name, HasVolume(dev, vol) ? Path.GetFileNameWithoutExtension(DevicePath(dev)) : "", size);
        }

        /// <summary>
        /// The volume's path: the file's full path, empty when there is no volume.
        /// </summary>
        public static void GetVolumePath(uint dev, uint vol, StringBuilder path, int size)
        {
            Put(path, HasVolume(dev, vol) ? Path.GetFullPath(DevicePath(dev)) : "", size);
        }

        /// <summary>
        /// The device's size in bytes.
        /// </summary>
        public static ulong GetDeviceSize(uint dev)
        {
            return (ulong)new FileInfo(DevicePath(dev)).Length;
        }

        /// <summary>
        /// True while an operation runs on the device.
        /// </summary>
        public static bool GetRunning(uint dev, uint vol)
        {
            return Running(dev) != null;
        }

        /// <summary>
        /// The step of the running operation: 0 preparing, 2 writing.
        /// </summary>
        public static uint GetProgressStep(uint dev, uint vol)
        {
            Operation op = Running(dev);
            return op == null ? 0u : op.Step;
        }

        /// <summary>
        /// The percent of the running operation's bytes done.
        /// </summary>
        public static uint GetProgress(uint dev, uint vol)
        {
            Operation op = Running(dev);
            return op == null ? 0u : op.Progress;
        }

        /// <summary>
        /// Ask the operation running on the device to stop; nothing happens on an idle device.
        /// </summary>
        /// <param name="error">Left as it is: asking cannot fail.</param>
        public static void CancelOperation(uint dev, uint vol, ref uint error)
        {
            Operation op = Running(dev);
            if (op != null)
            {
                op.Cancel = true;
            }
        }

        /// <summary>
        /// Mark an operation running on the device.
        /// </summary>
        internal static Operation Start(uint dev)
        {
            lock (numbers)
            {
                Operation op = new Operation();
                operations[dev] = op;
                return op;
            }
        }

        /// <summary>
        /// Mark the device idle.
        /// </summary>
        internal static void Stop(uint dev)
        {
            lock (numbers)
            {
                operations.Remove(dev);
            }
        }

        /// <summary>
        /// The file of a numbered device.
        /// </summary>
        internal static string DevicePath(uint dev)
        {
            lock (numbers)
            {
                foreach (KeyValuePair<string, uint> number in numbers)
                {
                    if (number.Value == dev)
                    {
                        return number.Key;
                    }
                }
                return null;
            }
        }

        private static Operation Running(uint dev)
        {
            lock (numbers)
            {
                Operation op;
                operations.TryGetValue(dev, out op);
                return op;
            }
        }

        private static bool HasVolume(uint dev, uint vol)
        {
            lock (numbers)
            {
                return vol == 0 && volumes.Contains(dev);
            }
        }

        /// <summary>
        /// Replace the builder's content with text kept under the size given.
        /// </summary>
        private static void Put(StringBuilder builder, string text, int size)
        {
            builder.Clear();
            builder.Append(text, 0, Math.Min(text.Length, size - 1));
        }
    }
}
