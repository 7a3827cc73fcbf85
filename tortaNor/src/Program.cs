using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace _tortaNor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
                string name = "tortaNor_is_the_name_of_the_process";
                bool ok = false;
                // The named mutex marks the running copy. It is created unowned, so this process
                // owns it only after a successful wait. It is the Win32 mutex, because Mono keeps a
                // named System.Threading.Mutex within one process.
                IntPtr _mutex = NativeMethods.CreateMutex(IntPtr.Zero, ok, name);
                try
                {
                    // A zero timeout checks without blocking. An exception here leaves ok false,
                    // so the second-copy path runs.
                    ok = NativeMethods.WaitForSingleObject(_mutex, 0) == 0;
                }
                catch
                {
                }
                // Up to 30 rounds, about 300 ms of waiting at most. If another copy has a main
                // window, it is brought forward and the loop stops. Otherwise the loop waits 10 ms
                // in case the other copy is exiting.
                for (int iTimes=0; iTimes<30 && !ok; ++iTimes)
                { 
                    IntPtr handle = IntPtr.Zero;
                    Process proc = GetOpenProcess("tortaNor");
                    if (proc != null)
                    {
                        handle = proc.MainWindowHandle;
                    }
                    if (handle != IntPtr.Zero)
                    {
                        NativeMethods.SetForegroundWindow(handle);
                        break;
                    } else{
                        try
                        {
                            ok = NativeMethods.WaitForSingleObject(_mutex, 10) == 0;
                        }
                        catch { }
                    }    

                }

                try
                {
                    // Without ownership no form opens and this process just exits.
                    if (ok)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Log.Init();
                    
                        Application.Run(new _tortaNorForm());
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("WndProc: Exception: " + ex.Message + "\nDetails in Application event log", "tortaNor");

                        // Create an EventLog instance and assign its source. 
                        String sSource;
                        sSource = "tortaNor";
                        // The source is registered under Application once and reused on later
                        // runs.
                        if (!EventLog.SourceExists(sSource))
                        {
                            EventLog.CreateEventSource(sSource, "Application");
                        }

                        EventLog myLog = new EventLog();
                        myLog.Source = sSource;


                        // Write an error entry to the event log.    
                        String eventHeader = String.Format("Exception: {0} \n\nStack: {1}", ex.Message, ex.StackTrace);
                        myLog.WriteEntry(eventHeader, EventLogEntryType.Error);

                }

                    try
                    {
                        // Release only when owned, because releasing an unowned mutex fails.
                        if (ok) NativeMethods.ReleaseMutex(_mutex);
                        NativeMethods.CloseHandle(_mutex);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        _mutex = IntPtr.Zero;
                        GC.Collect();
                    }
        }

        public static bool IsProcessOpen(string name)
        {
	        //here we're going to get a list of all running processes on
	        //the computer
	        foreach (Process clsProcess in Process.GetProcesses()) {
		        if (clsProcess.ProcessName == name && clsProcess.Id != Process.GetCurrentProcess().Id)
                {
                    return true;
                    
                }
               
	        }

	        return false;
            
        
        }

        /// <summary>
        /// Returns the first process with this name other than the current one, or null.
        /// </summary>
        public static Process GetOpenProcess(string name)
        {
            //here we're going to get a list of all running processes on
            //the computer
            foreach (Process clsProcess in Process.GetProcesses())
            {
                string processName;
                // A process that has exited since the list was taken has no name to read.
                try { processName = clsProcess.ProcessName; }
                catch (InvalidOperationException) { continue; }
                if (processName == name && clsProcess.Id != Process.GetCurrentProcess().Id)
                {
                    return clsProcess;

                }

            }

            return null;
        }
    }
}
