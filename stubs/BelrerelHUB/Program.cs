// Stand-in for the BelrerelHUB program: it only tells which copy of it was started.
using System;
using System.IO;
using System.Reflection;

namespace BelrerelHUB
{
    public static class Program
    {
        public static void Main()
        {
            string ExePath = Assembly.GetExecutingAssembly().Location; //The path of this copy of BelrerelHUB.exe
            string Line = "BelrerelHUB started from " + ExePath; //The line that tells which copy was started
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(ExePath), "Started.txt"), Line + "\n"); //Writes the line into Started.txt beside the exe
            Console.WriteLine(Line); //Prints the line
        }
    }
}
