// Tests of the update client, run as the program is run: Update.exe under mono, in a process of its own.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Update.Tests
{
    public class MainClassTests
    {
        private static readonly string BaseFolder = AppDomain.CurrentDomain.BaseDirectory; //Where Update.exe and the stand-in BelrerelHUB.exe were built
        private static readonly string RepoFolder = Path.Combine(Path.GetTempPath(), "UpdateTests" + Guid.NewGuid()); //The folder that the test server serves
        private static readonly string DataContent = Guid.NewGuid().ToString(); //The content of the listed data file
        /// <summary>
        /// Static fields are set in textual order, so this must stay below RepoFolder and
        /// DataContent, which StartServer uses.
        /// </summary>
        private static readonly string RepoUrl = StartServer(); //The URL of the test server

        private static string StartServer() //Makes the repository folder and serves it on 127.0.0.1
        {
            Directory.CreateDirectory(RepoFolder);
            File.Copy(Path.Combine(BaseFolder, "BelrerelHUB.exe"), Path.Combine(RepoFolder, "BelrerelHUB.exe"));
            // The list mixes a CRLF ending, an empty line and a ../ entry; the first test expects
            // the data file written and nothing written to AppFolderBase.
            File.WriteAllText(Path.Combine(RepoFolder, "Files.list"), "BelrerelHUB.exe\nUpdateTestData.txt\r\n\n../UpdateTestOutside.txt\n");
            File.WriteAllText(Path.Combine(RepoFolder, "UpdateTestData.txt"), DataContent);
            File.WriteAllText(Path.Combine(RepoFolder, "UpdateTestOutside.txt"), DataContent);

            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0); //Finds a free port
            Probe.Start();
            string Url = "http://127.0.0.1:" + ((IPEndPoint)Probe.LocalEndpoint).Port + "/";
            // Port 0 lets the system pick a free port, which is released here so HttpListener can
            // bind it.
            Probe.Stop();

            HttpListener Listener = new HttpListener();
            Listener.Prefixes.Add(Url);
            Listener.Start();
            new Thread(() =>
            {
                while (true) //Answers each request with the file of that name, or 404
                {
                    HttpListenerContext Context = Listener.GetContext();
                    string FilePath = Path.Combine(RepoFolder, Context.Request.Url.AbsolutePath.TrimStart('/'));
                    if (File.Exists(FilePath))
                    {
                        byte[] Bytes = File.ReadAllBytes(FilePath);
                        Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
                    }
                    else
                    {
                        Context.Response.StatusCode = 404;
                    }
                    // Closing ends the response; without it the client would wait for more data.
                    Context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return Url;
        }

        private static Process StartUpdate() //Starts Update.exe under mono, pointed at the test server
        {
            ProcessStartInfo Info = new ProcessStartInfo("mono", "\"" + Path.Combine(BaseFolder, "Update.exe") + "\"") { UseShellExecute = false };
            Info.EnvironmentVariables["UPDATE_REPO_URL"] = RepoUrl;
            return Process.Start(Info);
        }

        [Fact]
        public void DownloadsListedFilesIntoAppFolderAndStartsBelrerelHUB()
        {
            string StartedPath = GlobalVariables.AppFolderMain + "Started.txt";
            // File.Delete throws when the folder is missing but not when only the file is, so the
            // folder is made first.
            Directory.CreateDirectory(GlobalVariables.AppFolderMain);
            File.Delete(StartedPath);
            File.Delete(GlobalVariables.AppFolderBase + "UpdateTestOutside.txt");

            Process Update = StartUpdate();
            Assert.True(Update.WaitForExit(60000));
            Assert.Equal(0, Update.ExitCode);
            // Polls at most 300 × 100 ms = 30 s, since BelrerelHUB may write its file after Update
            // has exited.
            for (int i = 0; i < 300 && !File.Exists(StartedPath); i++) //Waits for the started BelrerelHUB to write Started.txt
            {
                Thread.Sleep(100);
            }

            Assert.Equal(DataContent, File.ReadAllText(GlobalVariables.AppFolderMain + "UpdateTestData.txt"));
            Assert.False(File.Exists(GlobalVariables.AppFolderBase + "UpdateTestOutside.txt"));
            Assert.True(File.Exists(StartedPath));
        }

        [Fact]
        public void WaitsWhileBelrerelHUBRuns()
        {
            string SleepCopy = Path.Combine(RepoFolder, "Sleep", "BelrerelHUB"); //A copy of sleep named BelrerelHUB
            Directory.CreateDirectory(Path.GetDirectoryName(SleepCopy));
            File.Copy("/bin/sleep", SleepCopy, true);
            Process Running = Process.Start(SleepCopy, "60");

            Process Update = StartUpdate();
            // Update still running after 3 s shows it waits while a process named BelrerelHUB
            // runs; once that is killed it must exit with 0.
            Assert.False(Update.WaitForExit(3000));
            Running.Kill();
            Assert.True(Update.WaitForExit(60000));
            Assert.Equal(0, Update.ExitCode);
        }
    }
}
