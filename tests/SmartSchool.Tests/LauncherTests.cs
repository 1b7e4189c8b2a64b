/*
 * Checks that the built SmartSchool.exe launcher finds Electron relative to its own folder. It
 * copies the launcher into a temp root and the electron stub into root\node_modules\electron\dist.
 * It then starts the launcher from a different working folder and expects the stub's printed path
 * to be root.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SmartSchool.Tests
{
    public class LauncherTests
    {
        [Fact]
        public void StartsElectronOnItsOwnFolderFromAnyWorkingFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string dist = Path.Combine(root, "node_modules", "electron", "dist");
            Directory.CreateDirectory(dist);
            try
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                File.Copy(Path.Combine(bin, "SmartSchool.exe"), Path.Combine(root, "SmartSchool.exe"));
                File.Copy(Path.Combine(bin, "electron.exe"), Path.Combine(dist, "electron.exe"));

                var psi = new ProcessStartInfo(Path.Combine(root, "SmartSchool.exe"))
                {
                    WorkingDirectory = Path.GetTempPath(),
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                using (var launcher = Process.Start(psi))
                {
                    // Reading all output before WaitForExit keeps a full pipe from stalling; Trim
                    // drops the newline that WriteLine adds.
                    string printed = launcher.StandardOutput.ReadToEnd().Trim();
                    launcher.WaitForExit();
                    // The working folder is the temp path, not root, so a match shows the path
                    // passed on did not come from the working folder.
                    Assert.Equal(root, printed);
                    Assert.Equal(0, launcher.ExitCode);
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
