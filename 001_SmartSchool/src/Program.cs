/*
 * Checks that electron.exe exists under node_modules beside the launcher, then starts it on the
 * launcher's folder and blocks until it exits. A missing file, a null process or a start exception
 * each end in a right-to-left Arabic message box rather than a crash.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
namespace SmartSchool {
    internal static class Program {
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            // The path is built from the launcher's own folder, not the current directory it was
            // started from.
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var electron = Path.Combine(baseDir, "node_modules", "electron", "dist", "electron.exe");
            // On a missing file the message shows the full expected path and Main returns without
            // starting anything.
            if (!File.Exists(electron)) {
                MessageBox.Show("ملفات التشغيل غير مكتملة.\n\n• فُكّ ضغط النسخة المحمولة كاملةً (SmartSchool_Portable.zip) أولاً.\n• لا تُشغّل SmartSchool.exe من داخل ملف ZIP مباشرة.\n• تأكد أن مجلد node_modules موجود بجانب SmartSchool.exe.\n\nالمسار المطلوب:\n" + electron,
                    "SmartSchool — تنبيه", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                return;
            }
            try {
                var psi = new ProcessStartInfo {
                    FileName = electron,
                    Arguments = "\".\"",
                    WorkingDirectory = baseDir,
                    UseShellExecute = false
                };
                var proc = Process.Start(psi);
                // Waiting keeps the launcher running until the app closes.
                if (proc != null) proc.WaitForExit();
                else MessageBox.Show("لم يتمكن البرنامج من بدء النافذة. أغلق النسخ الأخرى ثم أعد المحاولة.", "SmartSchool", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            } catch (Exception ex) {
                // Exceptions from Process.Start land here, and the message points the user at a
                // batch file instead.
                MessageBox.Show("تعذر تشغيل نافذة البرنامج.\n\n" + ex.Message + "\n\nجرّب: تشغيل_البرنامج.bat", "SmartSchool — خطأ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
        }
    }
}
