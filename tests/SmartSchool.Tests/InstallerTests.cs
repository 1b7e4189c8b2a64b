/*
 * Drives the installer's private DoInstallation through reflection and checks where files land,
 * what it returns and how it fails. Each test stages a payload in the test assembly's folder,
 * either as app.zip or as loose files, then calls Install with a target, and removes what it made
 * in a finally block. The payload folder and XDG_DATA_HOME are shared state, so the tests run one
 * at a time, and anything left behind would change what the next Install finds.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

// The installer's tests share the folder beside this assembly, the installer's own folder here.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartSchool.Tests
{
    public class InstallerTests
    {
        /// <summary>
        /// Every payload is written here and deleted here again.
        /// </summary>
        static readonly string OwnFolder = AppDomain.CurrentDomain.BaseDirectory;

        static string NewTempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        static void WriteAppZip(params string[] entryNames)
        {
            // ZipArchiveMode.Create opens the file as new, so this throws if an earlier test left
            // app.zip behind; each entry holds its own name as text.
            using (var zip = ZipFile.Open(Path.Combine(OwnFolder, "app.zip"), ZipArchiveMode.Create))
                foreach (string name in entryNames)
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write(name);
        }

        // Runs the installer's own DoInstallation on the thread that made the form's handle, so
        // its Invoke calls run in place.
        static string Install(string target)
        {
            using (var form = new InstallerForm())
            {
                // Reading Handle creates the window handle on this thread, so the installer's
                // Invoke calls run synchronously here.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                MethodInfo doInstallation = typeof(InstallerForm).GetMethod("DoInstallation", BindingFlags.Instance | BindingFlags.NonPublic);
                try
                {
                    return (string)doInstallation.Invoke(form, new object[] { target });
                }
                catch (TargetInvocationException e)
                {
                    // Unwraps the reflection wrapper so tests see the installer's own exception
                    // type and message.
                    throw e.InnerException;
                }
            }
        }

        [Fact]
        public void AppZipEntriesLandCleanedUnderTheTarget()
        {
            string target = Path.Combine(NewTempFolder(), "SmartSchool");
            // The names mix a top SmartSchool_Portable folder, a ./ prefix, backslashes and a
            // trailing dot; the asserts expect, for example, SmartSchool_Portable\data\.notes. to
            // end up as data\.notes under the target.
            WriteAppZip("SmartSchool_Portable/SmartSchool.exe", "./server.js", "SmartSchool_Portable\\data\\.notes.");
            try
            {
                Assert.Equal(target, Install(target));
                Assert.True(File.Exists(Path.Combine(target, "SmartSchool.exe")));
                Assert.True(File.Exists(Path.Combine(target, "server.js")));
                Assert.True(File.Exists(Path.Combine(target, "data", ".notes")));
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\SmartSchool"))
                    Assert.Equal(target, key.GetValue("InstallLocation"));
            }
            finally
            {
                File.Delete(Path.Combine(OwnFolder, "app.zip"));
                // The test never created target, so deleting its parent removes the temp folder
                // and all the installer wrote.
                Directory.Delete(Path.GetDirectoryName(target), true);
            }
        }

        [Fact]
        public void LooseFilesInTheListAreCopied()
        {
            // SmartSchool.exe lies beside this assembly already: the build copies the launcher here.
            string target = NewTempFolder();
            // No app.zip is present, so these loose files are the payload; notes.txt must not be
            // copied.
            File.WriteAllText(Path.Combine(OwnFolder, "server.js"), "");
            Directory.CreateDirectory(Path.Combine(OwnFolder, "data", "db"));
            File.WriteAllText(Path.Combine(OwnFolder, "data", "db", "school.db"), "");
            File.WriteAllText(Path.Combine(OwnFolder, "notes.txt"), "");
            try
            {
                Assert.Equal(target, Install(target));
                Assert.True(File.Exists(Path.Combine(target, "SmartSchool.exe")));
                Assert.True(File.Exists(Path.Combine(target, "server.js")));
                Assert.True(File.Exists(Path.Combine(target, "data", "db", "school.db")));
                Assert.False(File.Exists(Path.Combine(target, "notes.txt")));
            }
            finally
            {
                File.Delete(Path.Combine(OwnFolder, "server.js"));
                File.Delete(Path.Combine(OwnFolder, "notes.txt"));
                Directory.Delete(Path.Combine(OwnFolder, "data"), true);
                Directory.Delete(target, true);
            }
        }

        [Fact]
        public void ATargetThatCannotBeCreatedFallsBackToThePerUserFolder()
        {
            string dataHome = NewTempFolder();
            string plainFile = Path.Combine(dataHome, "file");
            File.WriteAllText(plainFile, "");
            string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            WriteAppZip("SmartSchool.exe", "server.js");
            try
            {
                // With XDG_DATA_HOME at, say, C:\Temp\abc, the expected fallback is
                // C:\Temp\abc\Programs\SmartSchool.
                string fallback = Path.Combine(dataHome, "Programs\\SmartSchool");
                // The target lies under an ordinary file, so no folder can be made there.
                Assert.Equal(fallback, Install(Path.Combine(plainFile, "SmartSchool")));
                Assert.True(File.Exists(Path.Combine(fallback, "server.js")));
            }
            finally
            {
                // Setting a null value removes the variable again if it was unset before.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
                File.Delete(Path.Combine(OwnFolder, "app.zip"));
                Directory.Delete(dataHome, true);
            }
        }

        [Fact]
        public void WithoutAPayloadTheErrorNamesTheTarget()
        {
            string target = NewTempFolder();
            try
            {
                // Assert.Throws matches the exact type, so a plain Exception is expected, not a
                // subclass.
                var error = Assert.Throws<Exception>(() => Install(target));
                Assert.Contains(target, error.Message);
            }
            finally
            {
                Directory.Delete(target, true);
            }
        }
    }
}
