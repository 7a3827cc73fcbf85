/*
 * Runs a floating numeric keypad window that types into whatever application receives input, by
 * sending keystrokes through SendKeys. The window stays hidden until its window procedure receives
 * App.wm_ShowWindow. It then positions itself at the input caret, near the mouse or at the stored
 * position, moves that position into a screen's working area, and fades in. App.wm_HideWindow, the
 * close button, Enter with auto-hide, or a left click outside the window (seen by a global
 * low-level mouse hook) start a fade-out that ends in Hide. Dragging the window moves it, and
 * dragging the grip scales its content; position and size go back into the application settings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Win32;

namespace _eldaLin
{
    /// <summary>
    /// Interaction logic for Numpad.xaml
    /// </summary>
    public partial class Numpad : Window, IDisposable
    {
        /// <summary>
        /// Win32 message code for a left-button release, compared with the wParam that the
        /// low-level hook receives.
        /// </summary>
        const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// Kept in a field so the delegate stays reachable, and cannot be garbage-collected, while
        /// native code still calls it through the installed hook.
        /// </summary>
        NativeMethods.HookProc m_mouseProc;
        /// <summary>
        /// Handle from SetWindowsHookEx, where zero means no hook is installed; Dispose swaps it to
        /// zero atomically, so UnhookWindowsHookEx runs at most once.
        /// </summary>
        IntPtr m_hHook = IntPtr.Zero;
        Storyboard m_fadeIn;
        Storyboard m_fadeOut;
        /// <summary>
        /// Design-time window size after the layout transform, used as the divisor for the content
        /// scale factors.
        /// </summary>
        Point m_originalSize;
        /// <summary>
        /// Unit vector along the design-time diagonal; resize drags are projected onto it so width
        /// and height keep the original proportion.
        /// </summary>
        Vector m_windowDiagonal;
        Boolean m_bIsDragging = false;
        /// <summary>
        /// Mouse position in window coordinates, set on a drag press and on each resize step; the
        /// drag and resize handlers share it.
        /// </summary>
        Point m_mousePosition;
        Boolean m_bIsResizing = false;

        /// <summary>
        /// Typed as object so Interlocked.Exchange can swap it; the first Dispose call gets back
        /// false and cleans up, and every later call gets true and does nothing.
        /// </summary>
        Object m_disposed = false;

        public Numpad()
        {
            InitializeComponent();

            this.HideBackground = Preferences.HideBackground;

            Point diag = new Point(this.Width, this.Height);
            // Passes the design Width and Height through the layout transform, so an identity
            // transform leaves (Width, Height) unchanged.
            m_originalSize = this.LayoutTransform.Value.Transform(diag);
            m_windowDiagonal = (Vector)m_originalSize;
            m_windowDiagonal.Normalize();
            // The stored size is applied only after m_originalSize is captured, so the scale
            // factors computed on resize stay relative to the design size.
            this.Width = Preferences.Size.X;
            this.Height = Preferences.Size.Y;

            if (m_hHook == IntPtr.Zero)
            {
                m_mouseProc = MouseLLHookProc;
                // Thread id 0 with WH_MOUSE_LL hooks mouse input for the whole desktop, not just
                // this window; failure raises a Win32Exception with the last error code.
                m_hHook = NativeMethods.SetWindowsHookEx(NativeMethods.WindowsHooks.WH_MOUSE_LL, m_mouseProc, Marshal.GetHINSTANCE(GetType().Module), 0);
                if (m_hHook == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }

            DoubleAnimation fadeIn = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromSeconds(0.25)));
            // The animation targets the element named wndNumpad, which is resolved against this
            // window when Begin(this, ...) runs.
            Storyboard.SetTargetName(fadeIn, "wndNumpad");
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath(Window.OpacityProperty));
            m_fadeIn = new Storyboard();
            m_fadeIn.Children.Add(fadeIn);
            m_fadeIn.Completed += new EventHandler(m_fadeIn_Completed);

            DoubleAnimation fadeOut = new DoubleAnimation(1.0, 0.0, new Duration(TimeSpan.FromSeconds(0.25)));
            Storyboard.SetTargetName(fadeOut, "wndNumpad");
            Storyboard.SetTargetProperty(fadeOut, new PropertyPath(Window.OpacityProperty));
            m_fadeOut = new Storyboard();
            m_fadeOut.Children.Add(fadeOut);
            m_fadeOut.Completed += new EventHandler(m_fadeOut_Completed);

            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);

            // Passing true makes the handler run even when Loaded has already been marked handled.
            this.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(Numpad_Loaded), true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose (bool disposing)
        {
            // Exchange returns the previous flag, so only the call that flips it from false to
            // true does the cleanup.
            if (!(bool)Interlocked.Exchange (ref m_disposed, true))
            {
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);

                if (null != m_fadeIn)
                {
                    m_fadeIn = null;
                }

                if (null != m_fadeOut)
                {
                    m_fadeOut = null;
                }

                // Takes the handle and clears the field in one step before unhooking, so the hook
                // procedure and later Dispose calls see zero.
                IntPtr hHook = Interlocked.Exchange(ref m_hHook, IntPtr.Zero);
                if (hHook != IntPtr.Zero)
                {
                    NativeMethods.UnhookWindowsHookEx(hHook);
                }

                if (null != m_mouseProc)
                {
                    m_mouseProc = null;
                }
            }
        }

        /// <summary>
        /// The finalizer cleans up the same way as Dispose(true), because Dispose never looks at
        /// its disposing argument.
        /// </summary>
        ~Numpad()
        {
            Dispose(false);
        }

        /// <summary>
        /// Called by the system for every mouse event on the desktop. A left-button release outside
        /// this window, while it is visible, not fully faded and auto-hide is on, starts the
        /// fade-out. The event is always passed on to the next hook and never swallowed.
        /// </summary>
        IntPtr MouseLLHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // A negative code must be passed straight on without processing.
            if (nCode < 0)
                return NativeMethods.CallNextHookEx(m_hHook, nCode, wParam, lParam);

            if ((int)wParam == WM_LBUTTONUP)
            {
                if (!this.IsMouseOver)
                {
                    if (this.Opacity > 0.0 && this.IsVisible && IsAutoHide)
                    {
                        FadeOut_Begin();
                    }
                }
            }

            return NativeMethods.CallNextHookEx(m_hHook, nCode, wParam, lParam);
        }

        private void m_fadeOut_Completed(object sender, EventArgs e)
        {
            FadeOut_Completed(sender, e);
        }

        private void m_fadeIn_Completed(object sender, EventArgs e)
        {
            FadeIn_Completed(sender, e);
        }

        private void Numpad_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the window as soon as it loads, so it starts invisible and first appears only
            // on the show message.
            Hide();

            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            // Routes raw window messages to WndProc so the App show and hide messages reach this
            // window.
            source.AddHook(new HwndSourceHook(WndProc));
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // The message hook is removed only when the close is not cancelled and a native handle
            // exists.
            if (e.Cancel == false)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this);
                if (helper.Handle != System.IntPtr.Zero)
                {
                    HwndSource source = HwndSource.FromHwnd(helper.Handle);
                    source.RemoveHook(new HwndSourceHook(WndProc));
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Closing always ends in Dispose, which releases the global mouse hook and the
            // display-change subscription.
            Dispose();
        }

        /// <summary>
        /// Reacts only to the two App messages and returns zero without setting handled, so every
        /// message still goes on to default processing.
        /// </summary>
        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == App.wm_ShowWindow)
            {
                SetInitialPosition();
                // Each show resets the view to the keypad, in case the options panel was left
                // open.
                gridOptions.Visibility = System.Windows.Visibility.Collapsed;
                gridNumpad.Visibility = System.Windows.Visibility.Visible;
                FadeIn_Begin();
            }
            else if (msg == App.wm_HideWindow)
            {
                FadeOut_Begin();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Starts from the stored position and, in caret or mouse mode, computes a new Left and
        /// Top. It then moves the top-left corner into a working area and pulls the window back so
        /// its bottom-right fits the screen bounds. The result is stored, and the cursor is
        /// optionally moved onto the window.
        /// </summary>
        void SetInitialPosition()
        {
            Point position = Preferences.Position;

            if (Preferences.InitialPosition == Preferences.eInitialPosition.NextToInputCursor ||
                Preferences.InitialPosition == Preferences.eInitialPosition.NearToMouseCursor)
            {
                Point mousePosition = new Point();
                NativeMethods.GetCursorPos(out mousePosition);
                Trace.WriteLine("Mouse CursorPos= " + mousePosition.ToString());
                // Converts the screen cursor position into window coordinates so it can be offset
                // against Left and Top.
                Point mousePositionWindow = this.PointFromScreen(mousePosition);
                Trace.WriteLine("Mouse localPos= " + mousePositionWindow.ToString());

                // Move mouse cursor onto window
                if (Preferences.MoveMouseOntoWindow)
                {
                    // Anchor one third across and two thirds down the window, where the cursor
                    // should end up.
                    Point mouseWindowPosition = new Point(this.Width * 1.0 / 3.0, this.Height * 2.0 / 3.0);
                    Trace.WriteLine("Calculated Mouse CursorPos= " + mouseWindowPosition.ToString());
                    // Shifts the window so the anchor lies under the mouse: with Left 100, a mouse
                    // at local x 50 and Width 300, the anchor x is 100 and the new X is 50,
                    // putting the anchor at 150, where the mouse was. Without this option, mouse
                    // mode keeps the stored position.
                    position.X = Left - mouseWindowPosition.X + mousePositionWindow.X;
                    position.Y = Top - mouseWindowPosition.Y + mousePositionWindow.Y;
                }
                if (Preferences.InitialPosition == Preferences.eInitialPosition.NextToInputCursor)
                {
                    NativeMethods.GUITHREADINFO guiThreadInfo = new NativeMethods.GUITHREADINFO();
                    // cbSize must be set before the call; thread id 0 asks about the foreground
                    // thread.
                    guiThreadInfo.cbSize = Marshal.SizeOf(guiThreadInfo);
                    NativeMethods.GetGUIThreadInfo(0, out guiThreadInfo);

                    // With no caret window, the position from the earlier steps is kept.
                    if (guiThreadInfo.hwndCaret != IntPtr.Zero)
                    {
                        // Uses the caret rectangle's bottom-left corner so the window opens just
                        // below the text cursor.
                        NativeMethods.POINT caretPositionStruct = new NativeMethods.POINT(guiThreadInfo.rcCaret.Left, guiThreadInfo.rcCaret.Bottom);
                        NativeMethods.ClientToScreen(guiThreadInfo.hwndCaret, ref caretPositionStruct);
                        Point caretPosition = new Point(caretPositionStruct.x, caretPositionStruct.y);
                        Trace.WriteLine("caretPosition= " + caretPosition.ToString());
                        // Converted to window coordinates and offset by Left and Top to give a new
                        // window position.
                        position = this.PointFromScreen(caretPosition);
                        position.X += Left;
                        position.Y += Top;
                    }
                }
            }

            // The window is moved first so that PointToScreen below measures from its new place.
            Left = position.X;
            Top = position.Y;

            Point topLeft = this.PointToScreen(new Point(0.0, 0.0));
            System.Drawing.Point topLeftPoint = new System.Drawing.Point((int)topLeft.X, (int)topLeft.Y);
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromPoint(topLeftPoint);
            System.Drawing.Rectangle screenBounds = screen.WorkingArea;
            // An empty working area falls back to the primary screen.
            if (screenBounds.IsEmpty)
            {
                screen = System.Windows.Forms.Screen.PrimaryScreen;
                screenBounds = screen.WorkingArea;
            }

            // Bring window into visible area of workarea
            if (!screenBounds.Contains(topLeftPoint))
            {
                // First, move it to the left, if needed
                while (screenBounds.Left  > topLeftPoint.X)
                {
                    // Steps in whole working-area widths, so a point 100 px left of an area
                    // spanning 0 to 1920 ends at 1820, not at the edge; the loops below do the
                    // same for the other sides.
                    topLeftPoint.X += screenBounds.Width;
                }
                // Then, move it to the right, if needed
                while (screenBounds.Right < topLeftPoint.X)
                {
                    topLeftPoint.X -= screenBounds.Width;
                }

                // Then, move it down, if needed
                while (screenBounds.Top > topLeftPoint.Y)
                {
                    topLeftPoint.Y += screenBounds.Height;
                }
                // Then, move it up, if needed
                while (screenBounds.Bottom < topLeftPoint.Y)
                {
                    topLeftPoint.Y -= screenBounds.Height;
                }
            }

            topLeft.X = topLeftPoint.X;
            topLeft.Y = topLeftPoint.Y;
            // Converts the corrected screen point back to window coordinates and adds it as an
            // offset; the offset is zero when no wrapping happened.
            position += (Vector)this.PointFromScreen(topLeft);
            Trace.WriteLine("Screen Position (1)=" + position.ToString());
            Left = position.X;
            Top = position.Y;

            // Bottom-right of the full screen bounds, not the working area, in window coordinates.
            // If the window is wider than the distance to it, the window shifts left by the
            // overflow: ActualWidth 300 against 200 moves it 100 left.
            Point bottomRight = this.PointFromScreen(new Point(screen.Bounds.Right, screen.Bounds.Bottom));
            if (this.ActualWidth > bottomRight.X)
            {
                position.X -= this.ActualWidth - bottomRight.X;
            }
            if (this.ActualHeight > bottomRight.Y)
            {
                position.Y -= this.ActualHeight - bottomRight.Y;
            }
            Left = position.X;
            Top = position.Y;

            // Stored so the next show in LastPosition mode reopens at this place.
            Preferences.Position = position;
            Trace.WriteLine("_eldaLin.Preferences.Position (2) =" + position.ToString());

            // Move mouse cursor onto window
            if (Preferences.MoveMouseOntoWindow)
            {
                Point mouseWindowPosition = new Point(this.Width * 1.0 / 3.0, this.Height * 2.0 / 3.0);
                mouseWindowPosition = this.PointToScreen(mouseWindowPosition);
                // Puts the cursor on the same one-third, two-thirds anchor used above.
                NativeMethods.SetCursorPos((int)mouseWindowPosition.X, (int)mouseWindowPosition.Y);
            }
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // A display change closes the window, which leads to Dispose through OnClosed.
            this.Close();
        }

        public Boolean IsAutoHide
        {
            // Read from settings on each call, so a changed option takes effect on the next click.
            get { return Preferences.AutoHide; }
        }

        /// <summary>
        /// Returns early if a fade-in is already running. Otherwise it stops any leftover fade-in
        /// or fade-out, then starts the fade-in and shows the window. Errors from querying or
        /// stopping the storyboards are swallowed. The early return sits in the first try, so the
        /// finally below does not run on that path.
        /// </summary>
        void FadeIn_Begin()
        {
            try
            {
                Storyboard fadeIn = m_fadeIn;
                if (null != fadeIn)
                {
                    if (fadeIn.GetCurrentState(this) == ClockState.Active)
                        return;
                    fadeIn.Stop(this);
                }
            }
            catch
            {
                // Ignoring
            }

            try
            {
                Storyboard fadeOut = m_fadeOut;
                if (null != fadeOut)
                {
                    if (fadeOut.GetCurrentState(this) != ClockState.Stopped)
                    {
                        fadeOut.Stop(this);
                    }
                }
            }
            catch
            {
                // Ignoring
            }
            finally
            {
                // Begun as controllable, which GetCurrentState and Stop need for this storyboard
                // later.
                m_fadeIn.Begin(this, true);
                Show();
            }
        }

        /// <summary>
        /// Mirrors FadeIn_Begin but does not hide; Hide runs only when the fade-out storyboard
        /// completes.
        /// </summary>
        void FadeOut_Begin()
        {
            try
            {
                Storyboard fadeOut = m_fadeOut;
                if (null != fadeOut)
                {
                    if (fadeOut.GetCurrentState(this) == ClockState.Active)
                        return;
                    fadeOut.Stop(this);
                }
            }
            catch
            {
                // Ignoring
            }

            try
            {
                Storyboard fadeIn = m_fadeIn;
                if (null != fadeIn)
                {
                    if (fadeIn.GetCurrentState(this) != ClockState.Stopped)
                    {
                        fadeIn.Stop(this);
                    }
                }
            }
            catch
            {
                // Ignoring
            }
            finally
            {
                m_fadeOut.Begin(this, true);
            }
        }

        void FadeOut_Completed(object sender, EventArgs e)
        {
            // Hides once opacity reaches zero; the window stays loaded for the next show message.
            Hide();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            FadeOut_Begin();
        }

        private void btnEight_Click(object sender, RoutedEventArgs e)
        {
            // SendWait sends the key to the application receiving input and waits until it has
            // been processed.
            System.Windows.Forms.SendKeys.SendWait("8");
        }

        private void btnNine_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("9");
        }

        private void btnFour_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("4");
        }

        private void btnFive_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("5");
        }

        private void btnSix_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("6");
        }

        private void btnOne_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("1");
        }

        private void btnTwo_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("2");
        }

        private void btnThree_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("3");
        }

        private void btnSeven_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("7");
        }

        private void btnSlash_Click(object sender, RoutedEventArgs e)
        {
            // SendKeys codes for the keypad operator keys rather than the plain characters.
            System.Windows.Forms.SendKeys.SendWait("{DIVIDE}");
        }

        private void btnStar_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("{MULTIPLY}");
        }

        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("{SUBTRACT}");
        }

        private void btnZero_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("0");
        }

        private void btnComma_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait(",");
        }

        private void btnDot_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait(".");
        }

        private void btnDecimalSeparator_Click(object sender, RoutedEventArgs e)
        {
            // Sends the current culture's decimal separator, for example "," under a German
            // culture and "." under an English one.
            System.Windows.Forms.SendKeys.SendWait(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        }

        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("{ADD}");
        }

        private void btnBackSpace_Click(object sender, RoutedEventArgs e)
        {
            // SendKeys code for Backspace.
            System.Windows.Forms.SendKeys.SendWait("{BS}");
        }

        private void btnEnter_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SendKeys.SendWait("{ENTER}");
            // With auto-hide on, confirming with Enter also starts the fade-out.
            if (IsAutoHide)
            {
                FadeOut_Begin();
            }
        }

        private void wndNumpad_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // Entering the window stops a running fade-out, so its Completed handler never
                // hides it; errors are swallowed.
                m_fadeOut.Stop(this);
            }
            catch
            {
                // Ignoring
            }
        }

        private void wndNumpad_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void wndNumpad_Closing(object sender, CancelEventArgs e)
        {
            // Writes position and size into settings and saves them when the window closes.
            Properties.Settings.Default.Position = new Point(Left, Top);
            Properties.Settings.Default.Size = new Point(this.Width, this.Height);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Nudges the cursor one pixel and back so the system raises mouse-move input, which
        /// updates hover state for the newly shown window.
        /// </summary>
        void FadeIn_Completed(object sender, EventArgs e)
        {
            // force mouse event to update the window under mouse
            NativeMethods.POINT p = new NativeMethods.POINT();
            NativeMethods.GetCursorPos(out p);
            NativeMethods.SetCursorPos(p.x + 1, p.y + 1);
            NativeMethods.SetCursorPos(p.x, p.y);
        }

        private void wndNumpad_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Capturing the mouse keeps the drag going outside the window; dragging counts only if
            // the capture succeeded.
            m_bIsDragging = CaptureMouse();
            m_mousePosition = e.GetPosition(this);
        }

        private void wndNumpad_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bIsDragging && (e.LeftButton == MouseButtonState.Pressed))
            {
                // The delta is measured from the press point, and the window moves with the
                // cursor, so the grab point stays fixed: a press at (10,10) with the mouse at
                // (15,12) moves the window by (5,2).
                Vector movement = e.GetPosition(this) - m_mousePosition;
                Left += movement.X;
                Top += movement.Y;
            }
        }

        private void wndNumpad_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_bIsDragging)
            {
                // Updates the in-memory setting only; it is written to disk on closing or by OK.
                Properties.Settings.Default.Position = new Point(Left, Top);
                this.ReleaseMouseCapture();
                m_bIsDragging = false;
            }
        }

        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
            gridNumpad.Visibility = System.Windows.Visibility.Collapsed;
            gridOptions.Visibility = System.Windows.Visibility.Visible;
        }

        public Boolean HideBackground
        {
            // Compares by reference with the resource brush, so the result is true only when the
            // background is that exact resource instance.
            get
            {
                ImageBrush transparentWindowBackground = (ImageBrush)this.TryFindResource("TransparentWindowBackground");
                return this.Background == transparentWindowBackground;
            }

            set
            {
                // Swaps the window background together with a matching close-button style.
                if (value)
                {
                    btnClose.Style = (Style)this.TryFindResource("OpaqueCloseButton");
                    this.Background = (ImageBrush)this.TryFindResource("TransparentWindowBackground");
                }
                else
                {
                    btnClose.Style = (Style)this.TryFindResource("CloseButton");
                    this.Background = (ImageBrush)this.TryFindResource("WindowBackground");
                }
            }
        }

        private void wndNumpad_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Scales the content so it fills the window: design width 200 resized to 300 gives a
            // factor of 1.5.
            ScaleTransform scale = new ScaleTransform(this.Width / m_originalSize.X, this.Height / m_originalSize.Y);
            grid.LayoutTransform = scale;
        }

        private void grip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_bIsResizing = grip.CaptureMouse();
            m_mousePosition = e.GetPosition(this);
            // Marks the press handled so it stops routing further up the element tree.
            e.Handled = true;
        }

        private void grip_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_bIsResizing)
            {
                Properties.Settings.Default.Size = new Point(this.Width, this.Height);
                grip.ReleaseMouseCapture();
                m_bIsResizing = false;
                e.Handled = true;
            }
        }

        private void grip_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bIsResizing)
            {
                e.Handled = true;

                // An incremental step since the last event; unlike dragging, the window origin
                // does not move while resizing, so the reference point is updated each time.
                Vector mouseMovement = e.GetPosition(this) - m_mousePosition;
                m_mousePosition = e.GetPosition(this);

                // A dot product with the unit diagonal gives the signed travel along it. For a
                // 300×400 design the diagonal is (0.6, 0.8), so a move of (10, 0) gives factor 6
                // and a growth of (3.6, 4.8).
                double distanceFactor = mouseMovement * m_windowDiagonal;
                mouseMovement = m_windowDiagonal * distanceFactor;
                double newWidth = this.Width + mouseMovement.X;
                // Width and height are clamped to their minimums separately, so at a minimum the
                // proportion is no longer kept.
                if (newWidth < this.MinWidth)
                {
                    newWidth = this.MinWidth;
                }
                double newHeight = this.Height + mouseMovement.Y;
                if (newHeight < this.MinHeight)
                {
                    newHeight = this.MinHeight;
                }
                this.Width = newWidth;
                this.Height = newHeight;

                ScaleTransform scale = new ScaleTransform(this.Width / m_originalSize.X, this.Height / m_originalSize.Y);
                grid.LayoutTransform = scale;
            }
        }

        private void chkHideBackground_Checked(object sender, RoutedEventArgs e)
        {
            this.HideBackground = true;
        }

        private void chkHideBackground_Unchecked(object sender, RoutedEventArgs e)
        {
            this.HideBackground = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Persists all pending settings changes, then returns to the keypad view.
            Properties.Settings.Default.Save();
            gridOptions.Visibility = System.Windows.Visibility.Collapsed;
            gridNumpad.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
