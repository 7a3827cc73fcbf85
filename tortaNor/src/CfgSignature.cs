/*
 * Identifies a target application by its executable and, optionally, its main window's class name
 * and caption, together with a caption search mode. Setting ExecutableName resets ModuleName to
 * its file-name part. ModuleName, class name, caption and mode are what Equals compares, ignoring
 * case. The third constructor builds a signature from a running process's module name and window
 * handle, reading the class name through the Win32 GetClassName call. The Has... properties expose
 * the optional parts and the search mode as booleans.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace _tortaNor
{
    public class CfgSignature
    {
        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder
            lpClassName, int nMaxCount);

        public CfgSignature()
        {
            ExecutableName = "";
            ModuleName = "";
            WindowClassName = "";
            WindowCaption = "";
            WindowCaptionSearch = WindowCaptionSearch.Anywhere;
        }

        public CfgSignature(string exeName, string className, string caption, WindowCaptionSearch captionSearch)
        {
            // Assigned through the property, so ModuleName becomes the file-name part of exeName.
            ExecutableName = exeName;
            WindowClassName = className;
            WindowCaption = caption;
            WindowCaptionSearch = captionSearch;
        }

        public CfgSignature(string processName, string moduleName, IntPtr mainWindowHandle, string mainWindowTitle)
        {
            ExecutableName = moduleName;    // module name is really a complete name
            // Overrides the value the ExecutableName setter derived, so here ModuleName holds
            // moduleName as given rather than only its file name.
            ModuleName = moduleName;
            WindowClassName = GetWindowClassName(mainWindowHandle);
            WindowCaption = mainWindowTitle;
            WindowCaptionSearch = WindowCaptionSearch.Anywhere;
        }

        /// <summary>
        /// Class names longer than the 100-character buffer allows are cut off by GetClassName.
        /// </summary>
        private static string GetWindowClassName(IntPtr hWnd)
        {
            // Pre-allocate 100 characters for the class name.
            System.Text.StringBuilder className = new System.Text.StringBuilder(100);
            // Get the window class name
            GetClassName(hWnd, className, className.Capacity);
            return className.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Objects of other types are not equal; matching ones go to the typed overload.
            CfgSignature cfgs = obj as CfgSignature;
            if ((System.Object)cfgs == null)
            {
                return false;
            }

            return Equals(cfgs);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// All text compares ignore case. The search mode counts only when this caption is
        /// non-empty, so the check is not symmetric. A null otherSig is not equal.
        /// </summary>
        public bool Equals(CfgSignature otherSig)
        {
            if ((System.Object)otherSig == null)
                return false;

            // ExecutableName is not compared, so C:\A\edit.exe and D:\B\edit.exe are equal once
            // the other parts match.
            if (!this.ModuleName.Equals(otherSig.ModuleName, StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (!this.WindowClassName.Equals(otherSig.WindowClassName, StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (!this.WindowCaption.Equals(otherSig.WindowCaption, StringComparison.InvariantCultureIgnoreCase))
                return false;

            // The search mode matters only when there is a caption: two signatures with empty
            // captions are equal whatever their modes, while caption Editor with Anywhere and
            // Editor with PerfectMatch differ.
            if (this.WindowCaption.Length > 0 && this.WindowCaptionSearch != otherSig.WindowCaptionSearch)
                return false;

            return true;
        }

        public static bool operator ==(CfgSignature sig1, CfgSignature sig2)
        {
            // The left operand is dereferenced, so it must not be null; a null right operand
            // yields false for == and true for !=.
            return sig1.Equals(sig2);
        }
        public static bool operator !=(CfgSignature sig1, CfgSignature sig2)
        {
            return !sig1.Equals(sig2);
        }

        public string ExecutableName
        {
            get { return executableName; }
            set
            {
                executableName = value;
                // Path.GetFileName keeps the text after the last separator, so a bare file name is
                // kept as is.
                ModuleName = Path.GetFileName(executableName);
            }
        }

        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        public string WindowClassName
        {
            get { return windowClassName; }
            set { windowClassName = value; }
        }

        public bool HasWindowClassName
        {
            get { return WindowClassName.Length > 0; }
            // Setting true leaves the class name as it is; only false has an effect, which is to
            // clear it.
            set { if (value != true) WindowClassName = ""; }
        }

        public string WindowCaption
        {
            get { return windowCaption; }
            set { windowCaption = value; }
        }

        public bool HasWindowCaption
        {
            get { return WindowCaption.Length > 0; }
            set { if (value != true) WindowCaption = ""; }
        }

        public WindowCaptionSearch WindowCaptionSearch
        {
            get { return windowCaptionSearch; }
            set { windowCaptionSearch = value; }
        }

        public bool HasCaptionAnywhere
        {
            get { return this.WindowCaptionSearch == WindowCaptionSearch.Anywhere; }
            // Setting false selects PerfectMatch. HasCaptionStartsWith and HasCaptionEndsWith
            // follow the same rule, so clearing one of them switches to PerfectMatch even when
            // another mode is active, e.g. HasCaptionStartsWith = false while EndsWith is set.
            set { this.WindowCaptionSearch = value ? WindowCaptionSearch.Anywhere : WindowCaptionSearch.PerfectMatch; }
        }

        public bool HasCaptionPerfectMatch
        {
            get { return this.WindowCaptionSearch == WindowCaptionSearch.PerfectMatch; }
            set { this.WindowCaptionSearch = WindowCaptionSearch.PerfectMatch; }
        }

        public bool HasCaptionStartsWith
        {
            get { return this.WindowCaptionSearch == WindowCaptionSearch.StartsWith; }
            set { this.WindowCaptionSearch = value ? WindowCaptionSearch.StartsWith : WindowCaptionSearch.PerfectMatch; }
        }

        public bool HasCaptionEndsWith
        {
            get { return this.WindowCaptionSearch == WindowCaptionSearch.EndsWith; }
            set { this.WindowCaptionSearch = value ? WindowCaptionSearch.EndsWith : WindowCaptionSearch.PerfectMatch; }
        }

        private string executableName;
        private string moduleName;
        private string windowClassName;
        private string windowCaption;
        private WindowCaptionSearch windowCaptionSearch;
    }
}
