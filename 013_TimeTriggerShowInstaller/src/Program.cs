/*
 * Copies show files from a Shows folder under the working directory into a per-user show folder,
 * creating that folder when it is missing. Installer files replace same-named ones;
 * shared-documents files are then added only under names not yet taken, so installer versions win.
 */
using System;
using System.IO;

namespace TimeTriggerShowInstaller
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var pathToMyInstallerShows = Path.Combine(Environment.CurrentDirectory, "Shows");

            var pathToPCommonShowFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Oblania Time Trigger Shows");
            var pathToPUserShowFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", "Time Trigger Shows");

            if ((pathToPUserShowFolder != "") && (pathToMyInstallerShows != ""))
            {
                //check if the show folder exists

                if (!Directory.Exists(pathToPUserShowFolder))
                {
                    Directory.CreateDirectory(pathToPUserShowFolder);
                }

                var myInstallerShows = GetShowsFromDirectory(pathToMyInstallerShows);

                // Overwriting here, before the shared copy, lets installer shows replace stale
                // copies.
                CopyFiles(myInstallerShows, pathToPUserShowFolder, true);

                if (Directory.Exists(pathToPCommonShowFolder))
                {
                    var commonShows = GetShowsFromDirectory(pathToPCommonShowFolder);

                    // Without overwrite, a shared show named like an installer show is skipped.
                    CopyFiles(commonShows, pathToPUserShowFolder);

                }

            }
        }
        private static string[] GetShowsFromDirectory(string directory)
        {
            // Returns top-level files of any name; a missing directory throws.
            return Directory.GetFiles(directory, "*.*", SearchOption.TopDirectoryOnly);
        }

        private static void CopyFiles(string[] files, string destinationFolder, bool overwrite = false)
        {


            foreach (var file in files)
            {
                var filename = Path.Combine(destinationFolder, Path.GetFileName(file));
                // Existing targets are skipped so File.Copy does not throw when not overwriting.
                if (overwrite || !File.Exists(filename))
                {
                    File.Copy(file, filename, overwrite);
                }

            }


        }

    }
}
