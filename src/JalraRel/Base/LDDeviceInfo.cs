namespace JalraRel.Base
{
    /// <summary>
    /// A device in loader mode; VID and PID are hex strings.
    /// </summary>
    public class LDDeviceInfo
    {
        public string VID { get; set; }
        public string PID { get; set; }
    }
}
