using System;
using System.IO;
using System.Linq;
using HidSharp;

namespace NorsatiaLib
{
    /// <summary>
    /// One HID device at a time, opened by its path, through the HidSharp package.
    /// </summary>
    public class USBDeivce
    {
        /// <summary>
        /// ReadCheckPackNo tries 501 times, so a read gives up after 20 ms to keep that whole wait
        /// near ten seconds.
        /// </summary>
        const int ReadTimeout = 20;

        HidStream stream;

        /// <summary>
        /// Gives the path of the first HID device with this VID and PID, or null.
        /// </summary>
        public string Get_USB_Device(int vid, int pid)
        {
            return DeviceList.Local.GetHidDeviceOrNull(vid, pid)?.DevicePath;
        }

        public bool Open(string path)
        {
            HidDevice device = DeviceList.Local.GetHidDevices().FirstOrDefault(x => x.DevicePath == path);

            if (device == null || !device.TryOpen(out stream))
            {
                return false;
            }

            stream.ReadTimeout = ReadTimeout;
            return true;
        }

        /// <summary>
        /// Writes the buffer as one report, byte 0 being the report id.
        /// </summary>
        public bool WriteByte(byte[] report)
        {
            if (stream == null)
            {
                return false;
            }

            try
            {
                stream.Write(report);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gives one input report, or null when none comes within the timeout or nothing is open.
        /// </summary>
        public byte[] ReadByte()
        {
            if (stream == null)
            {
                return null;
            }

            try
            {
                return stream.Read();
            }
            catch (IOException)
            {
                return null;
            }
            catch (TimeoutException)
            {
                return null;
            }
        }

        public void Close()
        {
            stream?.Close();
            stream = null;
        }
    }
}
