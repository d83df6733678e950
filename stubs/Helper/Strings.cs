// Stand-in for the helper library's texts, in plain English.
namespace USB_Image_Tool_Helper
{
    /// <summary>
    /// Texts shown by the window and by the operations.
    /// </summary>
    public static class Strings
    {
        public const string ERR_TITLE = "Error";
        public const string WARNING_TITLE = "Warning";
        public const string ERR_NO_DEVICE_FOLDER_TEXT = "No devices: the environment variable USB_DEVICES is unset or names no folder.";
        public const string ERR_IMAGE_TOO_LARGE_TEXT = "The image is larger than the device.";
        public const string ERR_OPERATION_TEXT = "The operation failed: {0}";
        public const string DLG_FILTER_OPEN = "Image files (*.img;*.bin)|*.img;*.bin|All files (*.*)|*.*";
        public const string MSG_IO_PENDING_TEXT = "A device is still being written. Cancel it?";
        public const string MSG_WRITE_IMAGE_TITLE = "Write image";
        public const string MSG_WRITE_IMAGE_TEXT = "Everything on the selected device will be overwritten. Write the image?";
        public const string MSG_NO_FILE_SELECTED = "No image file selected.";
        public const string MSG_RESET_DEVICE_TITLE = "Reset device";
        public const string MSG_RESET_DEVICE_TEXT = "Everything on the selected device will be erased. Reset it?";
        public const string MSG_NO_DEVICE_SELECTED = "No device selected.";
        public const string MSG_CANCEL_TITLE = "Cancel";
        public const string MSG_CANCELLED_TEXT = "The operation was cancelled.";
        public const string MSG_DONE_TEXT = "The operation is done.";
        public const string MODE_PREPARING_TEXT = "Preparing...";
        public const string MODE_READING_TEXT = "Reading: {0}%";
        public const string MODE_WRITING_TEXT = "Writing: {0}%";
    }
}
