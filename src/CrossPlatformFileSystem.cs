using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Update
{
    public static class CrossPlatformFileSystem
    {
        /// <summary>
        /// Each root is built from the current user name and a fixed home layout, not asked of the
        /// OS.
        /// </summary>
        internal static readonly CrossPlatformFolder Folder = new CrossPlatformFolder() //Sets the folder variables
        {
            Windows = "C:/Users/" + Environment.UserName + "/Documents",
            MacOS = "/Users/" + Environment.UserName + "/Documents",
            Linux= "/home/" + Environment.UserName + "/Documents"
        };

        /// <summary>
        /// Path.Combine returns AppendPath unchanged when it is rooted, so callers pass a relative
        /// name. On any other OS this returns null.
        /// </summary>
        public static string GetPath(string AppendPath) //Gets the paths for you
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) //Checks if Windows
            {
                return Path.Combine(Folder.Windows, AppendPath); //Gets the windows path and combines it with the appended path
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) //Checks if MacOS
            {
                return Path.Combine(Folder.MacOS, AppendPath); //Gets the macos path and combines it with the appended path
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux)) //Checks if Linux
            {
                return Path.Combine(Folder.Linux, AppendPath); //Gets the linux path and combines it with the appended path
            }
            return null; //Returns Nothing, this should never actually be reached because windows, mac and linux os's should be the only compatible os's
        }
    }

    public sealed class CrossPlatformFolder
    {
        public string Windows;
        public string MacOS;
        public string Linux;
    }
}
