/*
 * Builds a device-interface broadcast filter in unmanaged memory and hands it to user32's
 * RegisterDeviceNotification, so the given window handle receives device-change messages. The
 * filter is marshalled, used for that one call, and then freed.
 */
using System;
using System.Runtime.InteropServices;

namespace GlobalClass
{
    internal static class GlobalClass
    {
        const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        /// <summary>
        /// With this flag set, the class GUID in the filter is ignored, so dbcc_classguid is left
        /// unset.
        /// </summary>
        const int DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 4;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            /// <summary>
            /// Stands for the start of the variable-length name; a filter leaves it zero, so one
            /// character is enough.
            /// </summary>
            public short dbcc_name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr notificationFilter, int flags);

        /// <summary>
        /// Registers the window for device-interface events of all interface classes, so that it
        /// gets WM_DEVICECHANGE with DBT_DEVICEREMOVECOMPLETE when a device is unplugged.
        /// </summary>
        public static void RegisterUsbDeviceNotification(IntPtr windowHandle)
        {
            var filter = new DEV_BROADCAST_DEVICEINTERFACE() { dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE };
            // The size has to be the marshalled size of the whole struct, padding included, which
            // Marshal.SizeOf gives.
            filter.dbcc_size = Marshal.SizeOf(filter);

            IntPtr buffer = Marshal.AllocHGlobal(filter.dbcc_size);
            Marshal.StructureToPtr(filter, buffer, false);
            RegisterDeviceNotification(windowHandle, buffer, DEVICE_NOTIFY_WINDOW_HANDLE | DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
            Marshal.FreeHGlobal(buffer);
        }
    }
}
