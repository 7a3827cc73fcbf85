using System.Collections;
using System.Diagnostics;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.IO;

namespace _cyvaTor
{
    [RunInstaller(true)]
    public partial class NgenInstaller : Installer
    {
        public NgenInstaller()
        {
            InitializeComponent();
        }

        [SecurityPermissionAttribute(SecurityAction.Demand)]
        public override void Install(IDictionary stateSaver)
        {
            // This should load and install the program's assembly.
            base.Install(stateSaver);

            // Execute the ngen.exe utility with the correct parameters.
            // Note that the Assembly Path is available from the Context.
            string path = Context.Parameters["assemblypath"];

            // FROM:
            //http://msdn.microsoft.com/en-us/library/1f3ys8bx(v=vs.80).aspx
            ngen("install \"" + path + "\" /queue:2", false);
            // The install is only queued and this call does not wait, so installation never blocks
            // on native compilation; "update" refreshes images already queued or installed.
            ngen("update", false);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand)]
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand)]
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand)]
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            // Execute the ngen.exe utility with the correct parameters.
            // Note that the Assembly Path is available from the Context.
            string path = Context.Parameters["assemblypath"];

            // FROM:
            // http://msdn.microsoft.com/en-us/library/1f3ys8bx(v=vs.80).aspx
            ngen("uninstall \"" + path + "\"", true);
        }

        /// <summary>
        /// Runs the ngen.exe that belongs to the runtime loading this installer, so the native
        /// images match that framework. With waitForExit false the process is started and left
        /// running; exit codes are never read. Only the handle is released afterwards.
        /// </summary>
        private static void ngen(string parameters, bool waitForExit)
        {
            // Run ngen
            string netPath = RuntimeEnvironment.GetRuntimeDirectory();
            string ngenFullPath = Path.Combine(netPath, "ngen.exe");
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = ngenFullPath;
            process.StartInfo.Arguments = parameters;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            if (waitForExit)
            {
                process.WaitForExit();
            }
            process.Dispose();
        }
    }
}
