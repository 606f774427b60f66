/*
 * Fetches a published version string to a local file and compares it with the caller's; on request
 * it fetches a zip archive and extracts it over the working directory. The version file stays on
 * disk unless downloadUpdate runs, since only cleanUp removes it.
 */
using System.IO;
using System.Net;
using Ionic.Zip;

namespace LSPLayerUpdater
{
    public class UpdateChecker
    {
        private string url_version = "http://updates.example/xmltv/update/version.txt";
        private string url_update = "http://updates.example/xmltv/update/update.zip";

        public bool hasNewUpdate(string strVersion)
        {
            bool hasNewUpdate = false;
            
            WebClient webClient = new WebClient();
            webClient.DownloadFile(url_version, "version.txt");

            string latestVersion = getVersion();


            if (latestVersion != strVersion)
            {
                hasNewUpdate = true;                
            }            

            return hasNewUpdate;
        }

        private string getVersion()
        {
            string latestVersion = "";
            System.IO.StreamReader file = new System.IO.StreamReader("version.txt");

            // Only the last line survives; an empty file yields an empty string.
            while (file.Peek() != -1)
            {
                latestVersion = file.ReadLine();
            }

            file.Close();            
            
            return latestVersion;
        }

        public void downloadUpdate()
        {
            Directory.CreateDirectory("./update");
            WebClient webClient = new WebClient();
            webClient.DownloadFile(url_update, "./update/update.zip");

            using (ZipFile zip = ZipFile.Read("./update/update.zip"))
            {
                foreach (ZipEntry entry in zip)
                {
                    // Entry paths resolve against the working directory, and existing files are
                    // replaced without prompting.
                    entry.Extract("./", ExtractExistingFileAction.OverwriteSilently);
                }
            }

            cleanUp();
        }

        ///<summary>
        ///cleanup all the files that are not needed anymore
        ///</summary>
        private void cleanUp()
        {            
            File.Delete("./update/update.zip");
            File.Delete("version.txt");
        }
    }
}
