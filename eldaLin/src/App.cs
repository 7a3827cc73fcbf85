using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Interop;

namespace _eldaLin
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public class App : Application
	{
	
		private Numpad m_mainWindow;
		private Mutex m_mutex;

		/// <summary>
		/// Registered by name so every copy gets the same message number for show and hide.
		/// </summary>
		static   internal uint wm_ShowWindow = NativeMethods.RegisterWindowMessage("obviro_ShowWindow");
		static   internal uint wm_HideWindow = NativeMethods.RegisterWindowMessage("obviro_HideWindow");

		enum ActionType { Show, Hide, Toggle };


		///<summary>
		/// My Window Handle
		///</summary>
		internal Numpad NumpadWindow
		{
			get { return m_mainWindow; }
		}


		private void Application_Startup(object sender, StartupEventArgs e)
		{
			const string     szPort         = "/port=";
			const string     szPid          = "/pid=";
			const string     szLang         = "/lang=";
			const string     szAction       = "/action=";
			string    idSpacenav  = "0";
			int       hwndSpacenav = 0;
			ActionType action = ActionType.Toggle;
			const string WINDOW_NAME = "eldaLin_";

			// process the command line.
			for (int i = 0; i != e.Args.Length; ++i)
			{

				if (e.Args[i].StartsWith(szPort,StringComparison.OrdinalIgnoreCase))
				{
					string portName = e.Args[i].Substring(szPort.Length);
					int    portNameStart = portName.LastIndexOf('\\')+1;
				}

				else if (e.Args[i].StartsWith(szLang, StringComparison.OrdinalIgnoreCase))
				{
					string lang = e.Args[i].Substring(szLang.Length);
				}

				else if (e.Args[i].StartsWith(szPid, StringComparison.OrdinalIgnoreCase))
				{
					idSpacenav = e.Args[i].Substring(szPid.Length);
				}

				else if (e.Args[i].StartsWith(szAction, StringComparison.OrdinalIgnoreCase))
				{
					string s = e.Args[i].Substring(szAction.Length).ToLower();
					s.Trim();

					if (s.Contains("show"))
						action = ActionType.Show;
					if (s.Contains("hide"))
						action = ActionType.Hide;
				}
			}

			IntPtr hwnd = IntPtr.Zero;

			// check if an instance is already running.
			bool bFirst = false;
			// The mutex name and the window title share one string, so a second launch can find
			// the first copy's window by title once it fails to take the mutex.
			m_mutex = new Mutex(bFirst, WINDOW_NAME);

			// Capture the mutex when another instance is shutting down.
			try { bFirst = m_mutex.WaitOne(0); }
			catch { }

			// A later copy polls until the first copy's window appears; if the holder exits first,
			// WaitOne(10) takes over the mutex and this copy becomes the keypad instead.
			while (!bFirst && (hwnd == IntPtr.Zero))
			{
				hwnd = NativeMethods.FindWindow(null, WINDOW_NAME);
				if (hwnd == IntPtr.Zero)
				{
					try { bFirst = m_mutex.WaitOne(10); }
					catch { }
				}
			}
			if (bFirst)
			{
				// This is the proper way to create a new Window in WPF!
				m_mainWindow = new Numpad();
				m_mainWindow.Title = WINDOW_NAME;
				m_mainWindow.Show();

				WindowInteropHelper hlpInterop = new WindowInteropHelper(m_mainWindow);
				NativeMethods.WindowExStyles wex = (NativeMethods.WindowExStyles)NativeMethods.GetWindowLong(hlpInterop.Handle, NativeMethods.GWL_EXSTYLE);
				// WS_EX_NOACTIVATE keeps clicks on the keypad from taking the keyboard focus from
				// the window that should receive the keys.
				NativeMethods.SetWindowLong(hlpInterop.Handle, NativeMethods.GWL_EXSTYLE, (int)(wex | NativeMethods.WindowExStyles.WS_EX_NOACTIVATE));

				hwnd = hlpInterop.Handle;
			}

			// Compute action type for toggle mode
			if (action == ActionType.Toggle)
			{
				// Toggle is resolved here, in whichever copy runs, from the current visibility of
				// the found or newly created window.
				if (NativeMethods.IsWindowVisible(hwnd))
					action = ActionType.Hide;
				else
					action = ActionType.Show;
			}

			// Parse Spacenav window handle
			int.TryParse(idSpacenav, NumberStyles.AllowHexSpecifier, null, out hwndSpacenav);


			// Send the appropriate action to the running instance
			if (action == ActionType.Show)
				NativeMethods.PostMessage(hwnd, (NativeMethods.WindowMessages)wm_ShowWindow, (IntPtr)(hwndSpacenav), IntPtr.Zero);
			else if (action == ActionType.Hide)
				NativeMethods.PostMessage(hwnd, (NativeMethods.WindowMessages)wm_HideWindow, (IntPtr)(hwndSpacenav), IntPtr.Zero);

			// close the app if it is a secondary instance
			if (!bFirst)
				Shutdown();
		}

		/// <summary>
		/// Runs in secondary copies too; ReleaseMutex throws when the mutex is not owned, and the
		/// catch swallows that.
		/// </summary>
		private void Application_Exit(object sender, ExitEventArgs e)
		{
			try
			{
				if (m_mutex != null)
					m_mutex.ReleaseMutex();
				m_mutex.Close();
			}
			catch { }
			finally
			{
				m_mutex = null;
				GC.Collect();
			}
		}

		/// <summary>
		/// Builds one message from the whole inner-exception chain; the event is not marked
		/// handled.
		/// </summary>
		private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			String sMsg = "";
			for (Exception ex = e.Exception; ex != null; ex = ex.InnerException)
			{
				sMsg += ex.Message;
				sMsg += "\nSource ---\n";
				sMsg += ex.Source;
				sMsg += "\nStack Trace---\n";
				sMsg += ex.StackTrace;
				sMsg += "\nTargetsite Trace---\n";
				sMsg += ex.TargetSite;
				sMsg += "\n";
			}

			MessageBox.Show(sMsg, "eldaLin Unhandled Exception", MessageBoxButton.OK, MessageBoxImage.Hand);
		}



		#region Designer Generated Code
		/// <summary>
		/// Application Entry Point.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[System.STAThread()]

		public static void Main()
		{
			App app = new App();
			app.InitializeComponent();
			app.Run();
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
			this.Startup += new System.Windows.StartupEventHandler(this.Application_Startup);
			this.Exit += new System.Windows.ExitEventHandler(this.Application_Exit);
			this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.Application_DispatcherUnhandledException);
        }
        #endregion
	}
}
