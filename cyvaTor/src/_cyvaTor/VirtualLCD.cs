/*
 * Base window for an on-screen copy of a device LCD. It watches lcdcfg.xml in the directory given
 * by briteza.Lcdcfg.GetDir, and on each change it reads the file on the UI thread and hands the
 * reader to the virtual OnSourceChanged, retrying after 100 ms if that throws. The window starts
 * hidden at its saved position and is shown or hidden by two application-defined window messages
 * caught by a hook, fading opacity in or out over 0.25 s. Dragging with the left button moves it,
 * right-click fades it out, and a display settings change closes it. Closing saves the position
 * and disposes the window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace _cyvaTor
{
    public class VirtualLCD : Window, IDisposable
    {
        /// <summary>
        /// Device product id that derived windows set in their constructor and use to pick their
        /// entry from lcdcfg.xml; it is still zero while the base constructor runs.
        /// </summary>
        protected int m_pid;
        private FileSystemWatcher m_watcher;
        private String m_lcdcfgfilename;
        private String m_lcdcfgpath;
        private Storyboard m_fadeIn = null;
        private Storyboard m_fadeOut = null;
        private System.Timers.Timer m_timer;
        private Boolean m_bIsDragging;
        private Point m_mousePosition;
        /// <summary>
        /// Boxed bool so Dispose(bool) can swap it with Interlocked.Exchange: the first caller gets
        /// false back and does the cleanup, and later callers get true and do nothing.
        /// </summary>
        private object m_disposed = false;
        public VirtualLCD ()
        {
            // One-shot retry timer: with AutoReset false it fires once per Start, and
            // m_watcher_Changed stops it on entry and starts it again only when a read fails.
            m_timer = new System.Timers.Timer(100);
            m_timer.AutoReset = false;
            m_timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);

            briteza.Lcdcfg.GetDir(ref m_lcdcfgpath, true);
            m_lcdcfgfilename = "lcdcfg.xml";
            m_watcher = new FileSystemWatcher(m_lcdcfgpath, m_lcdcfgfilename);
            m_watcher.Changed += m_watcher_Changed;
            m_watcher.EnableRaisingEvents = true;

            // Runs the change handler once by hand so the labels are filled at start without
            // waiting for the file to change. In a derived window this runs before the derived
            // constructor sets m_pid and loads its markup, so its named controls are still null;
            // an override that touches them throws, and the catch in m_watcher_Changed turns that
            // into a timer retry.
            FileSystemEventArgs args = new FileSystemEventArgs(WatcherChangeTypes.Changed, m_lcdcfgpath, m_lcdcfgfilename);
            m_watcher_Changed(m_watcher, args);
            

            

            // Both storyboards animate the Opacity of the element named wndLCD over 0.25 s; the
            // name is resolved against this window when Begin is called with it.
            DoubleAnimation doubleAnim = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(0.25)));
            Storyboard.SetTargetName(doubleAnim, "wndLCD");
            Storyboard.SetTargetProperty(doubleAnim, new PropertyPath(UIElement.OpacityProperty));
            m_fadeIn = new Storyboard();
            m_fadeIn.Children.Add(doubleAnim);
            m_fadeIn.Completed += new EventHandler(m_fadeIn_Completed);

            doubleAnim = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.25)));
            Storyboard.SetTargetName(doubleAnim, "wndLCD");
            Storyboard.SetTargetProperty(doubleAnim, new PropertyPath(UIElement.OpacityProperty));
            m_fadeOut = new Storyboard();
            m_fadeOut.Children.Add(doubleAnim);
            m_fadeOut.Completed += new EventHandler(m_fadeOut_Completed);

            // SystemEvents holds this handler in a static event, which is why Dispose(bool)
            // removes it again.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            
            // Registered with handledEventsToo true so the handler runs even if another handler
            // marks Loaded as handled.
            AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(VirtualLCD_Loaded), true);

            // Drag, right-click hide and the position save on close.
            MouseLeftButtonDown += wndLCD_MouseLeftButtonDown;
            MouseMove += wndLCD_MouseMove;
            MouseLeftButtonUp += wndLCD_MouseLeftButtonUp;
            MouseRightButtonUp += wndLCD_MouseRightButtonUp;
            Closing += wndLCD_Closing;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Width and Height are scaled by the layout transform so the window size covers the
            // transformed content. Both come from the derived window's markup, which is read only
            // after this base constructor has run.
            Point p = new Point(this.Width, this.Height);
            Point finalSize = this.LayoutTransform.Value.Transform(p);
            this.Width = finalSize.X;
            this.Height = finalSize.Y;
        }

        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shared by Dispose() and the finalizer. The display handler and both storyboard
        /// references are dropped on either path, but the timer is closed only when disposing is
        /// true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            // If it has, do nothing. Else, set flag that Dispose has been called
            bool wasAlreadyDisposed = (bool)Interlocked.Exchange(ref m_disposed, true);
            if (!wasAlreadyDisposed)
            {
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
                m_fadeIn = null;
                m_fadeOut = null;


                if (disposing)
                {
                    // Dispose managed resources.
                    m_timer.Close();
                }
            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~VirtualLCD()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        private void m_fadeOut_Completed(object sender, EventArgs e)
        {
            FadeOut_Completed(sender, e);
        }

        private void m_fadeIn_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the window to the position stored in settings and hides it, so it appears only on
        /// a show message. It then hooks WndProc onto the window handle, which exists by the time
        /// Loaded is raised.
        /// </summary>
        private void VirtualLCD_Loaded(object sender, RoutedEventArgs e)
        {
            System.Drawing.Point location;

            Point pt = _cyvaTor.Properties.Settings.Default.Position;

            // Going through System.Drawing.Point truncates the stored coordinates to whole
            // numbers, e.g. 120.7 becomes 120.
            location = new System.Drawing.Point((int)pt.X, (int)pt.Y);
            this.Left = location.X;
            this.Top = location.Y;
            this.Hide();

            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            source.AddHook(WndProc);
        }

        /// <summary>
        /// base.OnClosing raises Closing, so wndLCD_Closing has saved the position before this
        /// runs; the hook is removed only if no handler cancelled the close and a handle exists.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this);
                if (helper.Handle != IntPtr.Zero)
                {
                    HwndSource source = HwndSource.FromHwnd(helper.Handle);
                    source.RemoveHook(WndProc);
                }
            }
        }

        /// <summary>
        /// Turns off file events and the retry timer before disposing the window.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            m_watcher.EnableRaisingEvents = false;
            m_timer.Stop();
            base.OnClosed(e);
            Dispose();
        }

        /// <summary>
        /// Never sets handled and always returns zero, so every message, including the two it
        /// reacts to, still goes on to the window's normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (int)App.wm_ShowWindow)
            {
                SetInitialPosition();
                FadeIn_Begin();
            }
            else if (msg == (int)App.wm_HideWindow)
            {
                FadeOut_Begin();    // Will auto hide when is finished
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// Keeps the window on a screen before it is shown. It takes the window's top-left in
        /// screen pixels and wraps it into the working area of the screen under it, or of the
        /// primary screen when that area is empty. It converts the result back into Left/Top, then
        /// pulls the window left or up so its full size fits inside the screen bounds.
        /// </summary>
        private void SetInitialPosition()
        {
            Point pos;
            pos = new Point(this.Left, this.Top);

            Point p = this.PointToScreen(new Point(0, 0));
            System.Drawing.Point po = new System.Drawing.Point((int)p.X, (int)p.Y);

            System.Windows.Forms.Screen scr = System.Windows.Forms.Screen.FromPoint(po);
            System.Drawing.Rectangle workingArea = scr.WorkingArea;
            if (workingArea.IsEmpty)
            {
                scr = System.Windows.Forms.Screen.PrimaryScreen;
                workingArea = scr.WorkingArea;
            }

            // Wrapping moves the point by whole working-area widths and heights: with Left 0 and
            // Width 1920, X = -100 becomes 1820 and X = 2000 becomes 80.
            if (!workingArea.Contains(po))
            {
                while (workingArea.Left > po.X)
                {
                    po.X += workingArea.Width;
                }

                while (workingArea.Right < po.X)
                {
                    po.X -= workingArea.Width;
                }

                while (workingArea.Top > po.Y)
                {
                    po.Y += workingArea.Height;
                }

                while (workingArea.Bottom < po.Y)
                {
                    po.Y -= workingArea.Height;
                }
            }

            p.X = po.X;
            p.Y = po.Y;

            // PointFromScreen gives the wrapped point relative to the window's current origin in
            // device-independent units, so adding it to the old Left/Top gives the new Left/Top;
            // with no wrap the offset is zero.
            pos += (Vector)this.PointFromScreen(p);


            System.Diagnostics.Trace.WriteLine("Screen Position (1)=" + pos.ToString());
            // Left and Top are written before the bottom-right check because PointFromScreen below
            // measures from the window's new position.
            this.Left = pos.X;
            this.Top = pos.Y;

            // bottomRight is the screen's bottom-right corner relative to the window's top-left,
            // i.e. the room to the right and below; e.g. ActualWidth 300 with bottomRight.X 200
            // moves the window 100 units left.
            Point bottomRight = this.PointFromScreen(new Point(scr.Bounds.Right, scr.Bounds.Bottom));
            if(this.ActualWidth > bottomRight.X)
            {
                pos.X -= (this.ActualWidth - bottomRight.X);
            }

            if (this.ActualHeight> bottomRight.Y)
            {
                pos.Y -= (this.ActualHeight- bottomRight.Y);
            }

            this.Left = pos.X;
            this.Top = pos.Y;
        }

        virtual protected void OnSourceChanged (briteza.Lcdcfg.Reader lcdcfgReader)
        {
        }

        /// <summary>
        /// Handles both watcher events and timer retries. Calls off the UI thread are re-posted to
        /// the window's dispatcher with the same arguments and do their work there. Stopping the
        /// timer first cancels a pending retry, since this read replaces it. If opening lcdcfg.xml
        /// or OnSourceChanged throws, the one-shot timer is started to try again 100 ms later; the
        /// outer catch swallows anything else after a trace line.
        /// </summary>
        private void m_watcher_Changed(object sender, FileSystemEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("m_watcher_Changed Entered");

            try
            {
                m_timer.Stop();
                System.Diagnostics.Trace.WriteLine("m_watcher_Changed timer stopped");
                if (this.CheckAccess())
                {
                    System.Diagnostics.Trace.WriteLine("m_watcher_Changed CheckAccess()");
                    try
                    {
                        briteza.Lcdcfg.Reader lcdcfgReader = new briteza.Lcdcfg.Reader(m_lcdcfgpath + "\\" + m_lcdcfgfilename);
                        OnSourceChanged(lcdcfgReader);
                    }
                    catch
                    {
                        System.Diagnostics.Trace.WriteLine("m_watcher_Changed catch()");
                        m_timer.Start();
                    }
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new FileSystemEventHandler(m_watcher_Changed), sender, e);
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("m_watcher_Changed catch ");
            }
            System.Diagnostics.Trace.WriteLine("m_watcher_Changed exit");
        }

        /// <summary>
        /// System.Timers.Timer without a synchronizing object raises this on a thread-pool thread,
        /// so the call below takes the dispatcher branch of m_watcher_Changed.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            FileSystemEventArgs args = new FileSystemEventArgs(WatcherChangeTypes.Changed, m_lcdcfgpath, m_lcdcfgfilename);
            m_watcher_Changed(m_watcher, args);
        }

        /// <summary>
        /// Any display change closes the window, which saves its position and disposes it through
        /// the closing and closed overrides.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A show request while the fade-in is running is ignored. Otherwise the earlier fade-in
        /// and any running or filling fade-out are stopped, and the fade-in restarts from opacity 0
        /// as Show is called. Exceptions from querying or stopping the storyboards are swallowed so
        /// the fade-in still begins.
        /// </summary>
        private void FadeIn_Begin()
        {
            try
            {
                if (m_fadeIn != null)
                {
                    ClockState state = m_fadeIn.GetCurrentState(this);    // Can fail ???
                    if (state == ClockState.Active)
                    {
                        return; // Ignore begin if FadeIn is currently executing
                    }

                    m_fadeIn.Stop(this);

                }

            }
            catch { }
            try
            {
                if (m_fadeOut != null && m_fadeOut.GetCurrentState(this) != ClockState.Stopped)
                {
                    m_fadeOut.Stop(this);
                }

            }
            catch { }
            finally
            {
                // Beginning with isControllable true is what lets GetCurrentState and Stop act on
                // this storyboard on later calls.
                m_fadeIn.Begin(this, true);
                this.Show();

            }
        }

        /// <summary>
        /// Mirror of FadeIn_Begin without Show: the window stays visible until m_fadeOut completes
        /// and FadeOut_Completed hides it.
        /// </summary>
        private void FadeOut_Begin()
        {
            try
            {
                if (m_fadeOut != null)
                {
                    ClockState state = m_fadeOut.GetCurrentState(this);
                    if (state == ClockState.Active)
                    {
                        return; // Ignore begin if FadeOut is currently executing
                    }

                    m_fadeOut.Stop(this);
                }
            }
            catch { }
            try
            {
                if (m_fadeIn != null && m_fadeIn.GetCurrentState(this) != ClockState.Stopped)
                {
                    m_fadeIn.Stop(this);
                }
            }
            catch { }
            finally
            {
                m_fadeOut.Begin(this, true);
            }
        }

        private void FadeOut_Completed(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Stores the current Left/Top as the Position setting and saves settings, so
        /// VirtualLCD_Loaded restores it on the next start.
        /// </summary>
        private void wndLCD_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point pt = new Point(this.Left, this.Top);

            Properties.Settings.Default.Position = pt;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Fades the window out and hides it; the window is not closed.
        /// </summary>
        protected void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.FadeOut_Begin();
        }

        /// <summary>
        /// Capturing the mouse keeps move events coming if the cursor leaves the window mid-drag;
        /// the capture result gates the drag, so a refused capture never moves the window.
        /// </summary>
        private void wndLCD_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            m_bIsDragging = CaptureMouse();
            m_mousePosition = e.GetPosition(this);
        }

        /// <summary>
        /// The grab point is in window coordinates and the window moves with the cursor, so each
        /// move shifts Left/Top by the cursor's offset from that point. Example: grabbed at
        /// (10,10), a move to (15,12) adds 5 to Left and 2 to Top, after which the cursor is at
        /// (10,10) again.
        /// </summary>
        private void wndLCD_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_bIsDragging && e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                var position = e.GetPosition(this);
                Vector delta = (position - m_mousePosition);
                this.Left += delta.X;
                this.Top += delta.Y;
                System.Diagnostics.Trace.WriteLine("wndLCD_MouseMove " + e.GetPosition(this).ToString());

            }

        }

        private void wndLCD_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (m_bIsDragging)
            {
                ReleaseMouseCapture();
                m_bIsDragging = false;
            }
        }

        /// <summary>
        /// Right-click fades the window out and hides it, the same as the close button.
        /// </summary>
        private void wndLCD_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.FadeOut_Begin();
        }
    }
}
