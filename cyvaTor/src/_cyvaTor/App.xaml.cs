using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Threading;
using System.Threading;

namespace _cyvaTor
{
	/// <summary>
	/// cyvaTor is a utility that displays the buttons of an input device.
	/// The window's title is used as an IPC channel to send show and hide
	/// messages to the running instance.
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Only the instance that wins the mutex creates and owns a window; a second instance just
		/// relays a message and exits.
		/// </summary>
		private Window m_mainWindow;
		private Mutex  m_mutex;  // makes the app single-instanced

		/// <summary>
		/// Creates the window form.
		/// StartupUri="VikingLCD.xaml" must be commented out of App.xaml
		/// </summary>
		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// Parse the command line options.
			const string cmdLineAction = "/action=";
			const string cmdLinePort   = "/port=";
			const string cmdLinePid    = "/pid=";
			const string ipcChannelName = "cyvaTor_";

			// Toggle is resolved further down: the first instance turns it into Show, and a later
			// instance picks Show or Hide from the running window's visibility.
			ActionType action = ActionType.Toggle;
			// The window's position is restored from the saved settings.
			Point position = _cyvaTor.Properties.Settings.Default.Position;
			// Hex product id. Only this value creates a window; any other /pid makes the first
			// instance shut down.
			string strDeviceId = "c62b";

			int deviceId = 0;
			for (int i = 0; i != e.Args.Length; i++)
			{
				if (e.Args[i].StartsWith(cmdLinePort, StringComparison.OrdinalIgnoreCase))
				{
					string portname = e.Args[i].Substring(cmdLinePort.Length);
					int last_backslash = portname.LastIndexOf('\\');
					last_backslash++;
				}
				else if (e.Args[i].StartsWith(cmdLinePid, StringComparison.OrdinalIgnoreCase))
				{
					// parse hex id from string
					strDeviceId = e.Args[i].Substring(cmdLinePid.Length);
				}
				else if (e.Args[i].StartsWith(cmdLineAction, StringComparison.OrdinalIgnoreCase))
				{
					// Toggle will show/hide the cyvaTor window, depending on current state.
					string actionStr = e.Args[i].Substring(cmdLineAction.Length).ToLower();
					actionStr.Trim();
					if (actionStr.Contains("show"))
						action = ActionType.Show;
					if (actionStr.Contains("hide"))
						action = ActionType.Hide;
				}
			}

			// use windows to send message to cyvaTor window
			IntPtr hWnd = IntPtr.Zero;
			bool createNewWindow = false;

			// The named mutex is seen by every process that opens the same name. initiallyOwned is
			// false here, so ownership is decided only by the WaitOne calls below.
			m_mutex = new Mutex(createNewWindow, ipcChannelName);

			try
			{
				// A zero timeout returns true only if no other process holds the mutex. Any
				// exception leaves createNewWindow false, so the wait loop below runs.
				createNewWindow = m_mutex.WaitOne(0);
			}
			catch (Exception)
			{
			}

			// Polls until one of two things happens: the running instance's window appears under
			// the channel title, or that instance exits and this process acquires the mutex and
			// takes over.
			while ((createNewWindow == false) && (hWnd == IntPtr.Zero))
			{
				// Wait for the other application's window
				hWnd = NativeMethods.FindWindow(null, ipcChannelName);

				// The other instance may hold the mutex but not have titled its window yet.
				// Waiting 10 ms on the mutex doubles as the poll delay.
				if (IntPtr.Zero == hWnd)
				{
					try
					{
						createNewWindow = m_mutex.WaitOne(10);
					}
					catch (Exception)
					{
						// something unexpected happened
					}
				}
			}

			if (createNewWindow)
			{
				//Create the window
				if (strDeviceId.Equals("c62b", StringComparison.OrdinalIgnoreCase))
				{
					m_mainWindow = new VikingLCD();
				}
				else
				{
					// An unsupported device id exits without a window. The mutex is still released
					// in Application_Exit.
					Shutdown();
					return;
				}

				//Set the title of the window so we can send messages to it
				m_mainWindow.Title = ipcChannelName;

				// Left and Top are set before Show so the window opens at the saved spot.
				m_mainWindow.Left = position.X;
				m_mainWindow.Top = position.Y;
				m_mainWindow.Show();

				// keep this window from being activated by mouse and keyboard events
				WindowInteropHelper winHelper = new WindowInteropHelper(m_mainWindow);
				// The existing extended style bits are OR-ed with WS_EX_NOACTIVATE, not replaced,
				// so the styles WPF set are kept.
				NativeMethods.WindowExStyles windowExStyles = (NativeMethods.WindowExStyles)NativeMethods.GetWindowLong(winHelper.Handle, NativeMethods.GWL_EXSTYLE);
				NativeMethods.SetWindowLong(winHelper.Handle, NativeMethods.GWL_EXSTYLE, (int)(windowExStyles | NativeMethods.WindowExStyles.WS_EX_NOACTIVATE));

				// The new instance posts the show or hide message to its own window below.
				hWnd = winHelper.Handle;

				// else, when it's created, show the window.
				if (action == ActionType.Toggle)
				{
					action = ActionType.Show;
				}
			}
			else
			{
				// Other application is presumed to exist.
				if (action == ActionType.Toggle)
				{
					// Visibility is read from the other process's window, so Toggle flips whatever
					// state it is in right now.
					if (NativeMethods.IsWindowVisible(hWnd))
						action = ActionType.Hide;
					else
						action = ActionType.Show;
				}
			}

			// Parse the numerical device id
			Int32.TryParse(strDeviceId, NumberStyles.AllowHexSpecifier, null, out deviceId);

			//Send a message to show or hide the VikingLCD window.
			//Only the cyvaTor process responds to these messages
			if (ActionType.Show == action)
				NativeMethods.PostMessage(hWnd, (NativeMethods.WindowMessages)wm_ShowWindow, (IntPtr)(deviceId), IntPtr.Zero);
			else if (action == ActionType.Hide)
				NativeMethods.PostMessage(hWnd, (NativeMethods.WindowMessages)wm_HideWindow, (IntPtr)(deviceId), IntPtr.Zero);

			// A relaying instance never owned the mutex and has no window, so it ends here.
			if (!createNewWindow)
				Shutdown();
		}

		/// <summary>
		/// RegisterWindowMessage returns the same id in every process for the same string. Sender
		/// and receiver must use identical strings.
		/// </summary>
		internal static uint wm_ShowWindow = NativeMethods.RegisterWindowMessage("obviro_ShowWindow");
		internal static uint wm_HideWindow = NativeMethods.RegisterWindowMessage("obviro_HideWindow");

		private enum ActionType { Show, Hide, Toggle };

		// Called when exiting.
		// Ensure the next window is created.
		private void Application_Exit(object sender, ExitEventArgs e)
		{
			try
			{
				// A process that never acquired the mutex gets an exception from ReleaseMutex; the
				// catch absorbs it.
				if (m_mutex != null)
				{
					m_mutex.ReleaseMutex();
				}
				m_mutex.Close();
			}
			catch (Exception)
			{
			}
			finally
			{
				m_mutex = null;
				GC.Collect();
			}
		}

		// Called when app encounters exception.
		private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			string msg = "";
			Exception ex = e.Exception;
			// Walks the InnerException chain so nested causes appear in the message too.
			while (ex != null)
			{
				msg += ex.Message;
				msg += "\nSource ---\n";
				msg += ex.Source;
				msg += "\nStack Trace---\n";
				msg += ex.StackTrace;
				msg += "\nTargetsite Trace---\n";
				msg = msg + ex.TargetSite;
				msg += "\n";
				ex = ex.InnerException;
			}

			// e.Handled is not set, so the exception stays unhandled after the box is closed.
			MessageBox.Show(msg, "cyvaTor Unhandled Exception", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}
}
