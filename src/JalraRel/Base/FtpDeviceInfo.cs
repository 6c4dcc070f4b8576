namespace JalraRel.Base
{
    /// <summary>
    /// One package folder: its name is the part number, and it holds the package descriptions.
    /// </summary>
    public class FtpDeviceInfo
    {
        public string PartNumber { get; set; }
        public string FtpRoot { get; set; }
        public string FtpFile { get; set; }
        public string FtpBetaFile { get; set; }
    }
}
