/*
 * Downloads one file from a URL into a local folder with WebClient, and turns a WebException into
 * false instead of letting it escape.
 */
using System.IO;
using System.Net;

namespace NorsatiaLib
{
    public class NorsatiaFTP
    {
        /// <summary>
        /// Downloads url + "/" + fileName into localFolder, and says whether it did.
        /// </summary>
        public bool GetFile(string localFolder, string url, string fileName)
        {
            try
            {
                using (var client = new WebClient())
                {
                    // The local copy keeps the remote file name.
                    client.DownloadFile(url + "/" + fileName, Path.Combine(localFolder, fileName));
                }
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }
    }
}
