/*
 * Builds a snapshot of running processes that have a main window, storing each one's main module
 * path and module name. The constructor walks Process.GetProcesses once and skips any process
 * whose main window handle is zero. An entry is added only if no earlier entry has the same module
 * name, so two instances of one program give one entry.
 */
namespace _tortaNor
{
	using System;
    using System.Collections.Generic;
    using System.Diagnostics;

	public class RunningProcess
	{
        public RunningProcess(string fileName, string moduleName)
        {
            FileName = fileName;
            ModuleName = moduleName;
        }

		private string fileName;
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
		private string moduleName;
		public string ModuleName
		{
			get { return moduleName; }
			set { moduleName = value; }
		}
    }
    public class RunningProcessList : List<RunningProcess>
    {
        public RunningProcessList()
        {
			foreach (Process process in Process.GetProcesses())
            {
                if (process.MainWindowHandle.ToInt32() != 0)
                {
                    try
                    {
                        // Reading MainModule can throw for some processes, such as ones this
                        // process may not inspect; the empty catch skips those processes.
                        RunningProcess listProc = new RunningProcess(process.MainModule.FileName, process.MainModule.ModuleName);
                        if (IsInList(listProc) == false)
                            Add(listProc);
                    }
	                catch (Exception) {}
                }
            }
        }

        private bool IsInList(RunningProcess process)
        {
            foreach (RunningProcess item in this)
            {
                // Duplicates are judged by module name alone with an ordinal, case-sensitive
                // compare, so two paths with the same file name count as one.
                if (item.ModuleName == process.ModuleName)
                    return true;
            }
            return false;
        }


    }
}
