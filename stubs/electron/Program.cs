/*
 * A plain stand-in for Electron's electron.exe, which this machine lacks: it does not open the
 * app. It prints the full path of the app folder that it was asked to open (its argument taken
 * against its working folder) and exits 0.
 */
using System;
using System.IO;
namespace Electron {
    internal static class Program {
        static int Main(string[] args) {
            Console.WriteLine(Path.GetFullPath(args[0]));
            return 0;
        }
    }
}
