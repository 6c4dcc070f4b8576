using System.Resources;

namespace JalraRel.Properties
{
    /// <summary>
    /// Reads the strings of Resources.resx. It is a file rather than a class generated from the
    /// resx, which WPF's markup pass would not see during the build.
    /// </summary>
    internal class Resources
    {
        static readonly ResourceManager resourceManager = new ResourceManager("JalraRel.Properties.Resources", typeof(Resources).Assembly);

        internal static string FTP_URL { get { return resourceManager.GetString("FTP_URL"); } }
    }
}
