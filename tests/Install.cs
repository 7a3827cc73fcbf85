using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh copy of the shipped install folder, made known the way start.sh does it (registry
    /// value and backslash names), with ApplicationData in a folder of its own.
    /// </summary>
    public class Install : IDisposable
    {
        public readonly string Home;
        public readonly string AppData;

        public Install()
        {
            string root = Path.Combine(Path.GetTempPath(), "obviRoWare-" + Guid.NewGuid().ToString("N"));
            Home = Path.Combine(root, "install") + "/";
            AppData = Path.Combine(root, "config");
            Directory.CreateDirectory(root);
            Run("cp", "-r \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "install") + "\" \"" + Home + "\"");
            Run("bash", "\"" + Path.Combine(RepoRoot(), "start.sh") + "\" --install \"" + Home + "\"");
            // Mono keeps the registry keys it has read: the value is set here too.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\dravaNo\obviRoWare", "Home Directory", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            // The window settings (LocalApplicationData under Mono) stay out of the user's home.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            // As start.sh: the file watchers that Mono chooses by this value resolve the code's paths.
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "1");
        }

        static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        static void Run(string file, string arguments)
        {
            Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        public void Dispose()
        {
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                ((Form)form).Dispose();
        }

        /// <summary>Calls a protected or private method, as the framework or a handler would.</summary>
        public static object Call(object target, string method, params object[] arguments)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                    return info.Invoke(target, arguments);
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Runs the action, closing each message box it opens; returns the texts they showed.
        /// </summary>
        public static string MessagesOf(Action action)
        {
            string shown = "";
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        shown += Field<string>(form, "msgbox_text") + "\n";
                        form.Close();
                    }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }
    }
}
