using System;
using System.Net;

namespace Update
{
    public static class GlobalVariables //Global Variables
    {
        public static WebClient FileDownloader = new WebClient();

        /// <summary>
        /// File names are appended straight onto it, so it must end with "/".
        /// </summary>
        public static readonly string RepoUrl = Environment.GetEnvironmentVariable("UPDATE_REPO_URL") ?? "https://repo.example/app/raw/main/"; //The URL to the Repository, UPDATE_REPO_URL replaces it when set
        /// <summary>
        /// Static fields initialize in text order, so this must stay above AppFolderMain.
        /// </summary>
        public static readonly string AppFolderBase = CrossPlatformFileSystem.GetPath("EvdaRo LLC") + "/"; //The AppFolder
        public static readonly string AppFolderMain = AppFolderBase + "BelrerelHUB/"; //The BelrerelHUB AppFolder

    }
}
