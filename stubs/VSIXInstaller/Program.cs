// Stand-in for Visual Studio's VSIXInstaller.exe: installs nothing; it appends the arguments of
// each call, one call a line, to VSIXInstaller.calls.txt beside itself.
using System;
using System.IO;

namespace VSIXInstaller
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string line = string.Join(" ", args);
            Console.WriteLine("VSIXInstaller " + line);
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VSIXInstaller.calls.txt"), line + Environment.NewLine);
        }
    }
}
