using System.Collections.Generic;
using System.IO;

namespace PcGameConsole
{
    /// <summary>
    /// Finds the executables on the computer's drives.
    /// </summary>
    public class GameFinder
    {
        /// <summary>
        /// Every *.exe file on the ready fixed drives, walked folder by folder. Folders that cannot
        /// be read and links (reparse points) are skipped.
        /// </summary>
        public List<FileInfo> GetExeFiles()
        {
            List<FileInfo> exeFiles = new List<FileInfo>();
            // A drive mounted inside another one is walked once only.
            HashSet<string> seen = new HashSet<string>();
            Stack<DirectoryInfo> folders = new Stack<DirectoryInfo>();

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady && drive.DriveType == DriveType.Fixed)
                {
                    folders.Push(drive.RootDirectory);
                }
            }

            while (folders.Count > 0)
            {
                DirectoryInfo folder = folders.Pop();
                if (!seen.Add(folder.FullName))
                {
                    continue;
                }
                try
                {
                    exeFiles.AddRange(folder.GetFiles("*.exe"));
                    foreach (DirectoryInfo subFolder in folder.GetDirectories())
                    {
                        if ((subFolder.Attributes & FileAttributes.ReparsePoint) == 0)
                        {
                            folders.Push(subFolder);
                        }
                    }
                }
                catch
                {
                }
            }

            return exeFiles;
        }
    }
}
