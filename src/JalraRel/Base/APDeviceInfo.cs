namespace JalraRel.Base
{
    /// <summary>
    /// A device in application mode; VID and PID are hex strings.
    /// </summary>
    public class APDeviceInfo
    {
        public int DeviceNo { get; set; }
        public string VID { get; set; }
        public string PID { get; set; }
    }
}
