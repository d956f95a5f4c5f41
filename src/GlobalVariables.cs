using System.Net;

namespace Update
{
    public static class GlobalVariables //Global Variables
    {
        public static WebClient FileDownloader = new WebClient();

        public static readonly string RepoUrl = "https://repo.example/app/raw/main/"; //The URL to the Repository
        public static readonly string AppFolderBase = CrossPlatformFileSystem.GetPath("EvdaRo LLC") + "/"; //The AppFolder
        public static readonly string AppFolderMain = AppFolderBase + "BelrerelHUB/"; //The BelrerelHUB AppFolder

    }
}
