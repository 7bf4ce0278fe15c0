using System;

namespace BraviVel
{
    public class ShellNotifications
    {
        /// <summary>
        /// The shell's change-notification events.
        /// </summary>
        [Flags]
        public enum SHCNE : uint
        {
            SHCNE_RENAMEITEM = 0x00000001,
            SHCNE_CREATE = 0x00000002,
            SHCNE_DELETE = 0x00000004,
            SHCNE_MKDIR = 0x00000008,
            SHCNE_RMDIR = 0x00000010,
            SHCNE_UPDATEDIR = 0x00001000,
            SHCNE_UPDATEITEM = 0x00002000,
            SHCNE_RENAMEFOLDER = 0x00020000
        }
    }

    /// <summary>
    /// One shell change notification.
    /// </summary>
    public class NotifyInfos
    {
        public ShellNotifications.SHCNE Notification;

        public NotifyInfos(ShellNotifications.SHCNE notification)
        {
            Notification = notification;
        }
    }
}
