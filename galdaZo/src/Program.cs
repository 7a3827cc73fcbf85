/*
 * Starts the panel form only when no top-level window with the caption "3D Mouse Home" already
 * exists, and otherwise returns at once without showing anything. Any exception that escapes while
 * starting or running the form is caught here, formatted with its message and stack trace, and
 * recorded in the Windows Application event log.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace _galdaZo {
    static class Program {
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);
        
        [STAThread]
        static void Main() {
            try {
                // FindWindow is passed no class name, so any window whose title is exactly this
                // text counts. The form sets that same text as its caption, so a second launch
                // finds the first instance's window and ends.
                IntPtr windowPtr = FindWindowByCaption(IntPtr.Zero, "3D Mouse Home");
                if (windowPtr == IntPtr.Zero) {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);    
                    Application.Run(new _galdaZoForm());
                }
            } catch (Exception ex) {
                const string source = "galdaZo";
                string msg              = string.Format("Exception: {0} \n\nStack: {1}", ex.Message, ex.StackTrace);
                try {
                    // The source is registered in the Application log on first use. Registering it
                    // needs administrative rights; without them the error is shown instead.
                    if (!EventLog.SourceExists(source))
                        EventLog.CreateEventSource(source, "Application");
 
                    EventLog log            = new EventLog();
                    log.Source              = source;
                    log.WriteEntry(msg, EventLogEntryType.Error);
                } catch (System.Security.SecurityException) {
                    MessageBox.Show(msg, source);
                }
            }
        }
    }
}
