/*
 * Installs the application from a zip archive or from loose files, using one Windows Forms dialog
 * and a background thread. The Install handler locks the form and starts a thread that runs
 * DoInstallation. DoInstallation picks a writable folder and looks for the payload in an embedded
 * resource, then in a zip beside the installer, then in the installer's own folder. Archives go to
 * ExtractArchiveEntries and loose folders to CopyDirectory. It then throws if the core files are
 * missing, else creates shortcuts and writes a per-user uninstall entry. Every UI update from the
 * worker goes through Invoke.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.IO.Compression;
using System.Reflection;

namespace SmartSchool
{
    /// <summary>
    /// Holds all installer state in its controls. The checkbox values are read later, both by the
    /// worker thread and by the success callback.
    /// </summary>
    public class InstallerForm : Form
    {
        /// <summary>
        /// The default path here is the same per-user folder DoInstallation falls back to. If that
        /// default turns out to be unwritable, the error is rethrown instead of retried.
        /// </summary>
        private TextBox txtPath;
        private Button btnBrowse;
        private CheckBox chkDesktop;
        private CheckBox chkStartMenu;
        private CheckBox chkLaunch;
        private Button btnInstall;
        private Button btnCancel;
        private ProgressBar progressBar;
        private Label lblStatus;

        public InstallerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a fixed-size right-to-left layout in code. An app.ico next to the executable is
        /// used as the window icon if it loads; any failure leaves the default icon. The Browse
        /// handler appends a fixed subfolder to the chosen folder, so picking D:\Apps yields
        /// D:\Apps\SmartSchool.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "مثبت برنامج تسيير الحضور والغياب والرسائل - SmartSchool Setup";
            this.Size = new System.Drawing.Size(620, 520);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9.5F, FontStyle.Regular);
            this.BackColor = Color.FromArgb(248, 250, 252);

            try
            {
                string iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ico");
                if (File.Exists(iconPath)) this.Icon = new System.Drawing.Icon(iconPath);
            }
            catch { }

            // Top Banner Panel
            Panel pnlBanner = new Panel()
            {
                Dock = DockStyle.Top,
                Height = 85,
                BackColor = Color.FromArgb(30, 58, 138)
            };

            Label lblTitle = new Label()
            {
                Text = "نظام تسيير الحضور والغياب والرسائل الفورية للطلاب",
                ForeColor = Color.White,
                Font = new System.Drawing.Font("Segoe UI", 13, FontStyle.Bold),
                Location = new System.Drawing.Point(20, 15),
                AutoSize = true
            };
            Label lblSub = new Label()
            {
                Text = "معالج التثبيت الرسمي - قاعدة بيانات SQLite ومحرك خفيف مدمج",
                ForeColor = Color.FromArgb(203, 213, 225),
                Font = new System.Drawing.Font("Segoe UI", 9, FontStyle.Regular),
                Location = new System.Drawing.Point(20, 48),
                AutoSize = true
            };
            pnlBanner.Controls.Add(lblTitle);
            pnlBanner.Controls.Add(lblSub);
            this.Controls.Add(pnlBanner);

            // Description text
            Label lblDesc = new Label()
            {
                Text = "سيقوم هذا المعالج بتثبيت برنامج الحضور الذكي ومحرك قاعدة بيانات SQLite على جهازك.\r\nيرجى تحديد مجلد التثبيت وخيارات الاختصارات:",
                Location = new System.Drawing.Point(25, 105),
                Size = new System.Drawing.Size(550, 45),
                ForeColor = Color.FromArgb(51, 65, 85)
            };
            this.Controls.Add(lblDesc);

            // Target Folder Label
            Label lblFolder = new Label()
            {
                Text = "مجلد التثبيت المفضل:",
                Location = new System.Drawing.Point(25, 158),
                AutoSize = true,
                Font = new System.Drawing.Font("Segoe UI", 9.5F, FontStyle.Bold),
                ForeColor = Color.FromArgb(30, 41, 59)
            };
            this.Controls.Add(lblFolder);

            txtPath = new TextBox()
            {
                Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs\\SmartSchool"),
                Location = new System.Drawing.Point(25, 186),
                Size = new System.Drawing.Size(440, 28),
                Font = new System.Drawing.Font("Segoe UI", 9.5F)
            };
            this.Controls.Add(txtPath);

            btnBrowse = new Button()
            {
                Text = "تصفح...",
                Location = new System.Drawing.Point(475, 184),
                Size = new System.Drawing.Size(100, 30),
                BackColor = Color.White,
                FlatStyle = FlatStyle.System
            };
            btnBrowse.Click += (s, e) =>
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    fbd.Description = "اختر مجلد التثبيت لبرنامج SmartSchool";
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        txtPath.Text = Path.Combine(fbd.SelectedPath, "SmartSchool");
                    }
                }
            };
            this.Controls.Add(btnBrowse);

            // Options
            chkDesktop = new CheckBox()
            {
                Text = "إنشاء اختصار على سطح المكتب (Desktop Shortcut)",
                Checked = true,
                Location = new System.Drawing.Point(25, 230),
                Size = new System.Drawing.Size(500, 25),
                Font = new System.Drawing.Font("Segoe UI", 9.5F, FontStyle.Regular)
            };
            this.Controls.Add(chkDesktop);

            chkStartMenu = new CheckBox()
            {
                Text = "إضافة البرنامج إلى قائمة ابدأ (Start Menu)",
                Checked = true,
                Location = new System.Drawing.Point(25, 260),
                Size = new System.Drawing.Size(500, 25),
                Font = new System.Drawing.Font("Segoe UI", 9.5F, FontStyle.Regular)
            };
            this.Controls.Add(chkStartMenu);

            chkLaunch = new CheckBox()
            {
                Text = "تشغيل البرنامج فور اكتمال التثبيت مباشرة",
                Checked = true,
                Location = new System.Drawing.Point(25, 290),
                Size = new System.Drawing.Size(500, 25),
                Font = new System.Drawing.Font("Segoe UI", 9.5F, FontStyle.Bold),
                ForeColor = Color.FromArgb(22, 101, 52)
            };
            this.Controls.Add(chkLaunch);

            // Progress Bar
            progressBar = new ProgressBar()
            {
                Location = new System.Drawing.Point(25, 335),
                Size = new System.Drawing.Size(550, 20),
                Visible = false,
                Minimum = 0,
                Maximum = 100
            };
            this.Controls.Add(progressBar);

            // Status
            lblStatus = new Label()
            {
                Text = "جاهز للتثبيت. اضغط على 'تثبيت الآن' للبدء.",
                Location = new System.Drawing.Point(25, 362),
                Size = new System.Drawing.Size(550, 35),
                ForeColor = Color.FromArgb(71, 85, 105),
                Font = new System.Drawing.Font("Segoe UI", 8.5F)
            };
            this.Controls.Add(lblStatus);

            // Bottom Buttons
            Panel pnlBottom = new Panel()
            {
                Dock = DockStyle.Bottom,
                Height = 65,
                BackColor = Color.FromArgb(241, 245, 249)
            };

            btnInstall = new Button()
            {
                Text = "تثبيت الآن",
                Size = new System.Drawing.Size(130, 36),
                Location = new System.Drawing.Point(25, 15),
                BackColor = Color.FromArgb(37, 99, 235),
                ForeColor = Color.White,
                Font = new System.Drawing.Font("Segoe UI", 10, FontStyle.Bold),
                FlatStyle = FlatStyle.Flat
            };
            btnInstall.FlatAppearance.BorderSize = 0;
            btnInstall.Click += BtnInstall_Click;

            btnCancel = new Button()
            {
                Text = "إلغاء الأمر",
                Size = new System.Drawing.Size(100, 36),
                Location = new System.Drawing.Point(165, 15),
                BackColor = Color.White,
                Font = new System.Drawing.Font("Segoe UI", 9.5F),
                FlatStyle = FlatStyle.System
            };
            btnCancel.Click += (s, e) => { this.Close(); };

            pnlBottom.Controls.Add(btnInstall);
            pnlBottom.Controls.Add(btnCancel);
            this.Controls.Add(pnlBottom);
        }

        private void BtnInstall_Click(object sender, EventArgs e)
        {
            // Only whitespace is trimmed; the path is not checked further here. An unusable path
            // surfaces later as an exception from DoInstallation.
            string targetDir = txtPath.Text.Trim();
            if (string.IsNullOrEmpty(targetDir))
            {
                MessageBox.Show("يرجى تحديد مسار صالح للتثبيت", "تنبيه", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // All inputs are locked before the worker starts, so the folder and checkbox values
            // stay fixed while DoInstallation reads them.
            btnInstall.Enabled = false;
            btnCancel.Enabled = false;
            btnBrowse.Enabled = false;
            txtPath.Enabled = false;
            chkDesktop.Enabled = false;
            chkStartMenu.Enabled = false;
            chkLaunch.Enabled = false;
            progressBar.Visible = true;
            progressBar.Value = 5;
            lblStatus.Text = "جاري تحضير ملفات التثبيت واستخراج البرنامج...";

            Thread installThread = new Thread(() =>
            {
                try
                {
                    // May return a different folder than requested when the write test fails and
                    // the per-user fallback is used. That is why the message and launch path use
                    // actualDir.
                    string actualDir = DoInstallation(targetDir);

                    // Invoke runs the block on the UI thread and blocks the worker until it
                    // finishes. Closing the form here therefore happens after the message box is
                    // dismissed.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        progressBar.Value = 100;
                        lblStatus.Text = "اكتمل التثبيت بنجاح!";
                        lblStatus.ForeColor = Color.FromArgb(22, 101, 52);

                        MessageBox.Show("تم تثبيت برنامج الحضور الذكي والرسائل الفورية وقاعدة بيانات SQLite بنجاح في:\r\n" + actualDir, 
                            "اكتمل التثبيت بنجاح", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);

                        // The program is launched only if the executable exists in the folder
                        // actually used. A missing file is passed over silently here because
                        // DoInstallation already requires it.
                        if (chkLaunch.Checked)
                        {
                            string exe = Path.Combine(actualDir, "SmartSchool.exe");
                            if (File.Exists(exe))
                            {
                                Process.Start(exe);
                            }
                        }

                        this.Close();
                    }));
                }
                catch (Exception ex)
                {
                    // Any exception from DoInstallation lands here, including its missing-files
                    // check. All inputs are re-enabled so the user can retry with other settings
                    // or close the dialog. A dialog already closed has nothing left to report to.
                    if (!this.IsHandleCreated) return;
                    this.Invoke(new MethodInvoker(() =>
                    {
                        progressBar.Visible = false;
                        lblStatus.Text = "حدث خطأ أثناء التثبيت: " + ex.Message;
                        lblStatus.ForeColor = Color.Red;
                        btnInstall.Enabled = true;
                        btnCancel.Enabled = true;
                        btnBrowse.Enabled = true;
                        txtPath.Enabled = true;
                        chkDesktop.Enabled = true;
                        chkStartMenu.Enabled = true;
                        chkLaunch.Enabled = true;
                        MessageBox.Show("فشل التثبيت: " + ex.Message, "خطأ في التثبيت", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                }
            });
            // Background threads do not keep the process alive, so closing the form ends the
            // installer even if the thread is still running.
            installThread.IsBackground = true;
            installThread.Start();
        }

        /// <summary>
        /// Writes each zip entry under targetDir after normalising and sanitising its path. A
        /// failing entry is counted and skipped so the rest still extract; the count then fails
        /// the install.
        /// </summary>
        private void ExtractArchiveEntries(ZipArchive archive, string targetDir)
        {
            int total = archive.Entries.Count;
            int current = 0;
            int extractErrors = 0;

            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                current++;

                // Backslashes become slashes, then a fixed top-level folder prefix and any leading
                // "./" are removed. For example, "./data\notes." becomes "data/notes." at this
                // point.
                string rawName = entry.FullName.Replace('\\', '/');
                if (rawName.StartsWith("SmartSchool_Portable/"))
                {
                    rawName = rawName.Substring("SmartSchool_Portable/".Length);
                }
                while (rawName.StartsWith("./"))
                {
                    rawName = rawName.Substring(2);
                }
                rawName = rawName.TrimStart('/');
                if (rawName.Length == 0) continue;

                // A trailing slash marks a directory entry. The flag is taken before the slash is
                // trimmed.
                bool isDir = rawName.EndsWith("/");
                rawName = rawName.TrimEnd('/');
                if (rawName.Length == 0) continue;

                var parts = new System.Collections.Generic.List<string>();
                // Each segment has invalid file-name characters replaced by underscores and
                // trailing spaces and dots removed; segments left empty are dropped. Continuing
                // the example, "data/notes." yields the parts "data" and "notes".
                foreach (string raw in rawName.Split('/'))
                {
                    string seg = raw;
                    if (seg.Length == 0 || seg == ".") continue;
                    foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                        seg = seg.Replace(c, '_');
                    seg = seg.TrimEnd(' ', '.');
                    if (seg.Length == 0 || seg == ".") continue;
                    parts.Add(seg);
                }
                if (parts.Count == 0) continue;

                string combined = System.IO.Path.Combine(targetDir, string.Join("\\", parts.ToArray()));
                string filePath = combined;
                try
                {
                    // Paths over 240 characters are switched to the extended-length "\\?\" form of
                    // the full path. If GetFullPath throws, the plain combined path is kept.
                    if (combined.Length > 240 && !combined.StartsWith("\\\\?\\"))
                        filePath = "\\\\?\\" + System.IO.Path.GetFullPath(combined);
                }
                catch { }

                try
                {
                    if (isDir)
                    {
                        System.IO.Directory.CreateDirectory(filePath);
                    }
                    else
                    {
                        string fileDir = System.IO.Path.GetDirectoryName(filePath);
                        if (!System.IO.Directory.Exists(fileDir))
                        {
                            System.IO.Directory.CreateDirectory(fileDir);
                        }
                        // An existing read-only file causes an access error on overwrite. Its
                        // attributes are reset to Normal and extraction is retried once; a second
                        // failure falls to the outer catch.
                        try { entry.ExtractToFile(filePath, true); }
                        catch (UnauthorizedAccessException)
                        {
                            try { System.IO.File.SetAttributes(filePath, System.IO.FileAttributes.Normal); } catch { }
                            entry.ExtractToFile(filePath, true);
                        }
                    }
                }
                catch (Exception)
                {
                    extractErrors++;
                }

                // Progress is posted every 15 entries and on the last entry, and maps onto 5 to
                // 90. With 30 of 100 done: 5 + 0.3 × 85 = 30.5, truncated to 30. An empty archive
                // never enters the loop, so the division is never reached with zero.
                if (current % 15 == 0 || current == total)
                {
                    int pct = 5 + (int)((double)current / total * 85);
                    // The synchronous Invoke means current and entry still hold this iteration's
                    // values when the label is updated.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        progressBar.Value = Math.Min(pct, 95);
                        lblStatus.Text = $"جاري التثبيت ({current}/{total}): {entry.Name}";
                    }));
                }
            }

            if (extractErrors > 0)
            {
                throw new Exception("تعذر استخراج " + extractErrors + " من ملفات البرنامج في:\n" + targetDir);
            }
        }

        /// <summary>
        /// Returns the folder actually used. Throws when neither the requested folder nor the
        /// fallback is writable, or when the core files are missing after extraction.
        /// </summary>
        private string DoInstallation(string requestedDir)
        {
            string targetDir = requestedDir;
            try
            {
                if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);
                // A throwaway file is written and deleted to prove write access. A folder that
                // exists but is read-only also triggers the fallback.
                string testPath = Path.Combine(targetDir, ".smartschool_write_test");
                File.WriteAllText(testPath, "ok");
                File.Delete(testPath);
            }
            catch (Exception)
            {
                string fallback = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs\\SmartSchool");
                // Paths are compared as full, case-insensitive and without a trailing backslash; a
                // requested path too malformed to resolve is compared as typed. If the requested
                // folder already is the fallback, there is nowhere else to go, so the error is
                // rethrown.
                string requestedFull = targetDir;
                try { requestedFull = Path.GetFullPath(targetDir); } catch { }
                if (!string.Equals(requestedFull.TrimEnd('\\'), Path.GetFullPath(fallback).TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                {
                    targetDir = fallback;
                    Directory.CreateDirectory(targetDir);
                    this.Invoke(new MethodInvoker(() => lblStatus.Text = "لا توجد صلاحية على المسار المحدد — سيُثبَّت في: " + targetDir));
                }
                else
                {
                    throw;
                }
            }

            Stream archiveStream = null;
            try
            {
                // The first manifest resource whose name ends in app.zip is used. Any failure
                // while searching leaves the stream null, which sends control to the on-disk
                // options.
                string[] resources = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                foreach (string r in resources)
                {
                    if (r.EndsWith("app.zip", StringComparison.OrdinalIgnoreCase))
                    {
                        archiveStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(r);
                        break;
                    }
                }
            }
            catch { }

            if (archiveStream != null)
            {
                // Disposing the archive and archiveStream releases the resource stream after
                // extraction.
                using (archiveStream)
                using (var archive = new ZipArchive(archiveStream, ZipArchiveMode.Read))
                {
                    ExtractArchiveEntries(archive, targetDir);
                }
            }
            else
            {
                string currentDir = AppDomain.CurrentDomain.BaseDirectory;
                // app.zip beside the installer is preferred; the portable zip name is tried only
                // when it is absent.
                string archivePath = Path.Combine(currentDir, "app.zip");
                if (!File.Exists(archivePath))
                    archivePath = Path.Combine(currentDir, "SmartSchool_Portable.zip");

                if (File.Exists(archivePath))
                {
                    using (var archive = ZipFile.OpenRead(archivePath))
                    {
                        ExtractArchiveEntries(archive, targetDir);
                    }
                }
                else
                {
                    // Last resort: copies each listed file or folder from the installer's own
                    // directory. Names that exist as neither are skipped without error.
                    string[] allItems = new string[]
                    {
                        "services", "public", "data", "node_modules", "SmartSchool.exe",
                        "SmartSchool_SMS_Gateway.apk", "Uninstall.exe", "server.js",
                        "electron-main.js", "package.json", "README.md", "تشغيل_البرنامج.bat",
                        "تشغيل_صامت_بدون_شاشة_سوداء.vbs"
                    };

                    for (int i = 0; i < allItems.Length; i++)
                    {
                        string item = allItems[i];
                        string sourcePath = Path.Combine(currentDir, item);
                        string destPath = Path.Combine(targetDir, item);

                        if (File.Exists(sourcePath))
                        {
                            File.Copy(sourcePath, destPath, true);
                        }
                        else if (Directory.Exists(sourcePath))
                        {
                            CopyDirectory(sourcePath, destPath);
                        }

                        // Maps onto 10 to 90. For the first of 13 items: 10 + 1/13 × 80 ≈ 16.15,
                        // truncated to 16.
                        int pct = (int)(10 + ((double)(i + 1) / allItems.Length * 80));
                        this.Invoke(new MethodInvoker(() =>
                        {
                            progressBar.Value = Math.Min(pct, 90);
                            lblStatus.Text = "جاري نسخ: " + item;
                        }));
                    }
                }
            }

            string exePath = Path.Combine(targetDir, "SmartSchool.exe");
            string serverPath = Path.Combine(targetDir, "server.js");
            // Both the executable and server.js must exist before shortcuts and the uninstall
            // entry point at them. A payload without them shows up here as an exception with the
            // target folder in its message.
            if (!(File.Exists(exePath) && File.Exists(serverPath)))
            {
                throw new Exception(
                    "لم تُستخرج ملفات البرنامج بشكل صحيح في:\n" + targetDir +
                    "\n\nتأكد أن Setup.exe غير تالف، ثم أعد المحاولة.");
            }

            this.Invoke(new MethodInvoker(() =>
            {
                progressBar.Value = 95;
                lblStatus.Text = "جاري إنشاء الاختصارات وتسجيل البرنامج في النظام...";
            }));

            string uninstallExe = Path.Combine(targetDir, "Uninstall.exe");

            // Shortcuts follow the checkbox states and point at the executable in the folder
            // actually used. They are created even when that folder is the fallback.
            if (chkDesktop.Checked)
            {
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                string shortcutPath = Path.Combine(desktop, "برنامج الحضور والغياب.lnk");
                CreateShortcut(shortcutPath, exePath, targetDir, "برنامج تسيير الحضور والغياب والرسائل الفورية للطلاب");
            }

            if (chkStartMenu.Checked)
            {
                string startMenu = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
                string shortcutPath = Path.Combine(startMenu, "برنامج الحضور والغياب.lnk");
                CreateShortcut(shortcutPath, exePath, targetDir, "برنامج تسيير الحضور والغياب والرسائل الفورية للطلاب");
            }

            try
            {
                // The uninstall entry goes under the current user's hive, so no elevation is
                // needed. Any registry failure is ignored and does not fail the install.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                    @"Software\Microsoft\Windows\CurrentVersion\Uninstall\SmartSchool"))
                {
                    if (key != null)
                    {
                        key.SetValue("DisplayName", "نظام تسيير الحضور والغياب والرسائل الفورية للطلاب (SmartSchool)");
                        key.SetValue("DisplayVersion", "2.0.0");
                        key.SetValue("Publisher", "SmartSchool الجزائر");
                        key.SetValue("InstallLocation", targetDir);
                        key.SetValue("DisplayIcon", exePath);
                        key.SetValue("UninstallString", "\"" + uninstallExe + "\"");
                        key.SetValue("NoModify", 1, Microsoft.Win32.RegistryValueKind.DWord);
                        key.SetValue("NoRepair", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                }
            }
            catch { }

            return targetDir;
        }

        /// <summary>
        /// Recursively copies all files and subfolders, creating destination folders as needed and
        /// overwriting existing files.
        /// </summary>
        private void CopyDirectory(string sourceDir, string destinationDir)
        {
            Directory.CreateDirectory(destinationDir);
            foreach (string file in Directory.GetFiles(sourceDir))
            {
                File.Copy(file, Path.Combine(destinationDir, Path.GetFileName(file)), true);
            }
            foreach (string subDir in Directory.GetDirectories(sourceDir))
            {
                CopyDirectory(subDir, Path.Combine(destinationDir, Path.GetFileName(subDir)));
            }
        }

        /// <summary>
        /// Creates the .lnk through the WScript.Shell COM object using late binding. If the ProgID
        /// is unavailable it returns without a shortcut, and any other failure is swallowed so a
        /// missing shortcut never aborts the install.
        /// </summary>
        private void CreateShortcut(string shortcutPath, string targetPath, string workingDir, string description)
        {
            try
            {
                Type type = Type.GetTypeFromProgID("WScript.Shell");
                if (type == null) return;
                dynamic shell = Activator.CreateInstance(type);
                dynamic shortcut = shell.CreateShortcut(shortcutPath);
                shortcut.TargetPath = targetPath;
                shortcut.WorkingDirectory = workingDir;
                shortcut.Description = description;
                shortcut.Save();
            }
            catch { }
        }
    }
}
