/*
 * Shows a borderless, rounded, draggable panel of applet buttons read from a ControlXml file, with
 * a show-at-startup toggle and a context menu for adding applets. The constructor restores the
 * last saved screen position from user settings and pulls it onto a visible work area, and it
 * repeats that check on every display change. Load creates ControlFile and builds the grid, and
 * ReLoadForm rebuilds it from a fresh ControlFile. FormClosing saves the position and detaches the
 * static display event that the constructor attached.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using _galdaZo.Properties;
using Microsoft.Win32;

namespace _galdaZo
{
    public partial class _galdaZoForm : Form
    {
        /// <summary>
        /// Null until Load runs and replaced on every ReLoadForm. The same instance is passed to
        /// each applet button and to AddAppletForm.
        /// </summary>
        public ControlXml ControlFile;
        /// <summary>
        /// Set only by a left press on the form's own surface, not on its child controls, and
        /// cleared by any button release; while it is true, MouseMove drags the window.
        /// </summary>
        public bool       mouseDown;
        private Point    mouseDownPosition;

        public _galdaZoForm()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.WindowsDefaultLocation;
            try
            {
                Point loc = Settings.Default.Location;
                // Either coordinate being non-negative is enough, so a saved (-50, 100) is used.
                // Only when both are negative does the default placement stay, and VerifyLocation
                // then corrects whatever was chosen.
                if ((loc.X >= 0) || (loc.Y >= 0))
                {
                    // form remembers where it was closed -- if that location is available, use it
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = loc;
                }
            }
            catch (Exception ex)
            {
                // When reading settings fails with an inner ConfigurationErrorsException, the file
                // it names is deleted and a new process is started; Kill then ends this one
                // immediately, so the constructor never returns in that case.
                if (ex.InnerException is ConfigurationErrorsException)
                {
                    // delete the offending user.config file and try again
                    var filename = ((ConfigurationErrorsException)ex.InnerException).Filename;
                    File.Delete(filename);
                    Application.Restart();
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
 
                // Any other failure is rethrown with its stack intact and reaches the handler in
                // Main, which logs it.
                throw;
            }
 
            VerifyLocation();
            // The static event keeps a reference to this form, which is why FormClosing removes
            // the handler again.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
        }
        
        private void _galdaZoForm_Load(object sender, EventArgs e)
        {
            ControlFile = new ControlXml();
            LayoutPanel(ControlFile);
            // The Region clips the window to the rounded outline. It is built once from the size
            // at load time and does not follow later resizes.
            GraphicsPath path                   = new GraphicsPath();
            path.AddPath(RoundedRectangleGraphicsPath(), false);
            this.Region                         = new System.Drawing.Region(path);
        }
        
        public void ReLoadForm()
        {
            ControlFile = new ControlXml();
            // Clearing also removes the designer controls, which is why LayoutPanel adds them back
            // first. The applet buttons and labels are not used again and are disposed.
            Control[] removed = Controls.Cast<Control>().Where(c => c is _galdaZoButton || (c is Label && c != ShowAtStartupLabel)).ToArray();
            Controls.Clear();
            foreach (Control control in removed)
            {
                // The tooltip is cleared before disposing so that toolTip1 no longer holds the
                // disposed control.
                toolTip1.SetToolTip(control, null);
                control.Dispose();
            }
            LayoutPanel(ControlFile);
        }
        
        private void LayoutPanel(ControlXml controlFile)
        {
            // The fixed controls go in first, then the applet buttons and labels, which is the
            // order ReLoadForm relies on after clearing.
            Controls.Add(this.CloseBoxButton);
            Controls.Add(this.ShowAtStartupCheckBoxPictureBox);
         
            if (controlFile.ShowAtStartup)
                this.ShowAtStartupCheckBoxPictureBox.Image = Resources._galdaZo_Checkbox_checked;
            else
                this.ShowAtStartupCheckBoxPictureBox.Image = Resources._galdaZo_Checkbox_unchecked;
            
            this.ShowAtStartupLabel.Text                   = controlFile.ShowAtStartupText;
            
            Controls.Add(this.ShowAtStartupLabel);
            
            const int firstColumn                          = 24;
            const int horizontalGapBetweenButtons          = 16;
            const int buttonWidth                          = 80;
 
            const int firstRow                             = 72;
            const int verticalGapBetweenButtons            = 32;
            const int buttonHeight                         = 80;
           
            // lastAppletPos is passed by ref on every pass, so GetNextApplet can update it between
            // iterations.
            int lastAppletPos                              = -1;
            int enabledApplets                             = controlFile.NumberOfEnabledApplets();
            // Three columns on an 80-pixel grid with a 96-pixel column pitch and a 112-pixel row
            // pitch. For example, index 4 gives row 1 and column 1, so x = 24 + 96 = 120 and y =
            // 72 + 112 = 184, with its label at y 264. Nine applets fill rows 0 to 2, and the last
            // labels end at y 392, above the checkbox at 420.
            for (int controlIndex = 0; controlIndex < enabledApplets; ++controlIndex)
            {
                Applet applet                              = controlFile.GetNextApplet(ref lastAppletPos);
                int row                                    = controlIndex / 3;
                int column                                 = controlIndex % 3;
                int x                                      = firstColumn + column * (buttonWidth + horizontalGapBetweenButtons);
                int y                                      = firstRow + row * (buttonHeight + verticalGapBetweenButtons);
                _galdaZoButton button                      = new _galdaZoButton(this, this.ControlFile, applet, x, y, buttonWidth, buttonHeight);
                Controls.Add(button);
              
                this.toolTip1.SetToolTip(button, applet.ToolTip);
                  
                const int labelHeight                      = 16;
 
                Label label                                = new Label();
                label.Text                                 = applet.Label;
                label.BackColor                          = Color.Transparent;
                label.ForeColor                          = Color.White;
                label.TextAlign                          = ContentAlignment.MiddleCenter;
                label.Size                               = new Size(buttonWidth, labelHeight);
                label.Location                           = new Point(x, y + buttonHeight);
                label.AutoEllipsis                       = true;
                Controls.Add(label);
            }
        }
        
        private void _galdaZoForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDown = true;
 
                // Client coordinates of the press are stored as the grab offset. In MouseMove,
                // subtracting that offset from the cursor's screen point keeps the same pixel
                // under the cursor: a grab at (10, 5) with the cursor at screen (500, 300) puts
                // the form at (490, 295).
                this.MouseDownPosition = new Point(e.X, e.Y);
            }
        }

        private void _galdaZoForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                Point pt = PointToScreen(new Point(e.X, e.Y));
                this.Location = new Point(pt.X - MouseDownPosition.X, pt.Y - MouseDownPosition.Y);
            }
        }

        private void _galdaZoForm_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
        }
        
        private void CloseBoxButton_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on the open forms, so the position is still
            // saved.
            Application.Exit(new System.ComponentModel.CancelEventArgs() );
        }

        private void CloseBoxButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The pressed image lasts only until MouseUp swaps the standard one back.
            this.CloseBoxButton.Image = Resources._galdaZo_CloseButton_down;
        }

        private void CloseBoxButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.CloseBoxButton.Image = Resources._galdaZo_CloseButton_std;
        }
        
        public Point MouseDownPosition
        {
            get
            {
                return mouseDownPosition;
            }
            set
            {
                mouseDownPosition = value;
            }
        }

        private void ShowAtStartupCheckBoxPictureBox_Click(object sender, EventArgs e)
        {
            // Each click flips the flag, updates the image to match and writes the file straight
            // away.
            if (ControlFile.ShowAtStartup)
            {
                this.ShowAtStartupCheckBoxPictureBox.Image = Resources._galdaZo_Checkbox_unchecked;
                ControlFile.ShowAtStartup              = false;
                ControlFile.Save();
            }
            else
            {
                this.ShowAtStartupCheckBoxPictureBox.Image = Resources._galdaZo_Checkbox_checked;
                ControlFile.ShowAtStartup              = true;
                ControlFile.Save();
            }
        }

        private void _galdaZoContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Nine fills the three-by-three grid laid out in LayoutPanel, so the dialog is not
            // offered once nine applets are enabled.
            if (ControlFile.NumberOfEnabledApplets() == 9)
            {
                MessageBox.Show("The maximum number of icons has been reached");
                return;
            }

            AddAppletForm addAppletForm = new AddAppletForm(this, ControlFile);
            addAppletForm.ShowDialog();
        }
        
        private GraphicsPath RoundedRectangleGraphicsPath()
        {
            GraphicsPath path = new GraphicsPath();
            // The radius is passed as the size of each arc's bounding box, so every corner curves
            // over about 8 pixels. The small offsets on the right and bottom arcs keep them inside
            // the window's edge.
            int radius = 8;
            
            path.AddArc(0, 0, radius, radius, 180, 90);
            path.AddLine(radius, 0, this.Size.Width - radius, 0);
            path.AddArc(this.Size.Width - radius - 1, 0, radius, radius + 1, -90, 90);
            path.AddLine(this.Size.Width, radius, this.Size.Width, Size.Height - radius);
            path.AddArc(this.Size.Width - radius - 2, this.Size.Height - radius - 2, radius + 1, radius + 1, 0, 90);
            path.AddLine(this.Size.Width - radius, this.Size.Height, radius, this.Size.Height);
            path.AddArc(0, this.Size.Height - radius - 1, radius + 1, radius, 90, 90);
            path.AddLine(0, this.Size.Height - radius, 0, radius);
            return path;

        }
        
        private void _galdaZoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The constructor reads this value back on the next start.
            Settings.Default.Location = this.Location;
            Settings.Default.Save();
            SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
        }
        
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            VerifyLocation();
        }
        
        private void VerifyLocation()
        {
            Point topLeft       = this.Location;
            // Screen.FromPoint returns the screen that contains the top-left corner, or the
            // nearest one.
            Screen screen       = Screen.FromPoint(topLeft);
            Rectangle workArea  = screen.WorkingArea;
 
          // Sometimes display properties changes cause the working area to actual be "empty"
          if (workArea.IsEmpty)
          {
            // so in this case we will just use the primary display, if that has a valid working area - not ideal but better than being "lost"
            screen = Screen.PrimaryScreen;
            workArea = screen.WorkingArea;
          }
       
      // found the best matching screen - let's make sure we fit on it
            if (!workArea.Contains(topLeft))
            {
                // start by making sure we're on some display before we bother to try to fit on any one of the displays
                while (topLeft.X < workArea.Left)
                    topLeft.X += workArea.Width;
 
                while (topLeft.X > workArea.Right)
                    topLeft.X -= workArea.Width;
 
                while (topLeft.Y < workArea.Top)
                    topLeft.Y += workArea.Height;
 
                while (topLeft.Y > workArea.Bottom)
                    topLeft.Y -= workArea.Height;
            }
 
        // The form is then pushed back so its full size fits. Continuing the example, 1340 + 320
        // is more than 1920, so X becomes 1600.
        if (topLeft.X + Width > workArea.Right) // if we're off the screen in the horizontal, start by making sure we fit width-wise on the display
                topLeft.X = workArea.Right - Width;
 
            if (topLeft.Y + Height > workArea.Bottom)
                topLeft.Y = workArea.Bottom - Height;
 
            // Location is assigned only when it changed, so an unchanged position does not move
            // the window.
            if (Location != topLeft)
            {
                Location = topLeft;
            }
        }
    }
}
