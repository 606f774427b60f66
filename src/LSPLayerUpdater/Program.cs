/*
 * Reads the file version of the player executable in the working directory and downloads and
 * unpacks an update when the published version differs.
 */
using Ionic.Zip;
using System.Diagnostics;


namespace LSPLayerUpdater
{
    class Program
    {
        static void Main(string[] args)
        {
            UpdateChecker checker = new UpdateChecker();

            FileVersionInfo reader_version = FileVersionInfo.GetVersionInfo("LSPlayer.exe");
            string reader_loaded_version = reader_version.FileVersion;

            // Any mismatch counts as new, not only a higher version.
            if (checker.hasNewUpdate(reader_loaded_version))
            {
                checker.downloadUpdate();
            }
        }
    }
}
