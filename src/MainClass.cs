using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Update
{
    public static class MainClass
    {
        public static void Main()
        {
            if (!Directory.Exists(GlobalVariables.AppFolderBase)) //If there is not an app folder for the application to store files in
            {
                Directory.CreateDirectory(GlobalVariables.AppFolderBase); //Create a folder named EvdaRo LLC for the program in the documents folder
            }

            if (!Directory.Exists(GlobalVariables.AppFolderMain)) //If there is not an app folder for the application to store files in
            {
                Directory.CreateDirectory(GlobalVariables.AppFolderMain); //Create a folder named BelrerelHUB inside the EvdaRo LLC folder
            }

            // Polls every millisecond with no timeout; the update blocks until no process of that
            // name remains.
            while (Process.GetProcessesByName("BelrerelHUB").Length > 0) //While Previous instance of BelrerelHUB is still Active
            {
                Thread.Sleep(1); //Wait to let the other process finish
            }

            // CRLF endings leave an empty entry between \r and \n; Trim keeps blank entries off
            // both ends.
            string[] FileList = GlobalVariables.FileDownloader.DownloadString(GlobalVariables.RepoUrl + "Files.list").Trim().Split('\r', '\n'); //Downloads the file list from the repository and splits it into an array of file names at each line end, LF or CRLF

            for (long i = 0; i < FileList.Length; i++) //Runs a for loop that executes for every file in the FileList variable
            {
                // An empty entry resolves to the folder itself and fails the length check, so it
                // is skipped.
                if (!IsInsideAppFolder(GlobalVariables.AppFolderMain + FileList[i])) //Skips entries that would land outside the BelrerelHUB folder
                {
                    continue;
                }
                GlobalVariables.FileDownloader.DownloadFile(GlobalVariables.RepoUrl + FileList[i], GlobalVariables.AppFolderMain + FileList[i]);//This for loop runs through the array of files and downloads them 1 by 1 until it is done
            }

            Process.Start(GlobalVariables.AppFolderMain + "BelrerelHUB.exe"); //This command runs the BelrerelHUB executable AFTER all the files are finished downloading

            Environment.Exit(0); //This command exits the update client code. AFTER the executible is launched.
        }

        private static bool IsInsideAppFolder(string TargetPath) //Checks that a path resolves to a location inside the BelrerelHUB folder
        {
            string BaseFull = Path.GetFullPath(GlobalVariables.AppFolderMain);
            // The trailing separator stops a sibling such as "BelrerelHUB2" from passing the
            // prefix test.
            if (!BaseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) && !BaseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                BaseFull += Path.DirectorySeparatorChar;
            }
            string TargetFull = Path.GetFullPath(TargetPath);
            // The comparison is ordinal and case-sensitive; an entry like "../x" resolves outside
            // and returns false.
            return TargetFull.Length > BaseFull.Length && TargetFull.StartsWith(BaseFull, StringComparison.Ordinal);
        }
    }
}
