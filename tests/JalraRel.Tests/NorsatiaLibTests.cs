using NorsatiaLib;
using Xunit;

namespace JalraRel.Tests
{
    public class NorsatiaLibTests
    {
        /// <summary>
        /// The polling and ReadCheckPackNo count on null and false when the device is absent,
        /// not on a throw.
        /// </summary>
        [Fact]
        public void USBDeivceWithoutTheDeviceAnswersNullAndFalse()
        {
            var usbDeivce = new USBDeivce();

            Assert.Null(usbDeivce.Get_USB_Device(0x0410, 0x1A16));
            Assert.False(usbDeivce.Open("no such device"));
            Assert.Null(usbDeivce.ReadByte());
            Assert.False(usbDeivce.WriteByte(new byte[65]));
            usbDeivce.Close();
        }

        /// <summary>
        /// ReadHexFile turns a record's data into bytes, and StartUpgradeFW cuts packets from them.
        /// </summary>
        [Fact]
        public void HexRecordDataBecomesItsBytes()
        {
            string record = ":10010000214601360121470136007EFE09D2190140";
            string data = record.Remove(0, 9);

            byte[] bytes = data.Remove(data.Length - 2, 2).StringToByteArrayFastest();

            Assert.Equal(16, bytes.Length);
            Assert.Equal(new byte[] { 0x7E, 0xFE, 0x09, 0xD2 }, bytes.SubArray(10, 4));
            Assert.Equal(new byte[] { 0xAB, 0xCD }, "abCD".StringToByteArrayFastest());
        }
    }
}
