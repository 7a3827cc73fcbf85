/*
 * Draws one applet as a clickable icon on the main form. It swaps between the normal and the
 * selected icon on hover and on press, and a left click starts the applet's command. Its context
 * menu has a single entry, which disables the applet through ControlXml and then calls ReLoadForm
 * on the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace _galdaZo
{
    public class _galdaZoButton : PictureBox
    {
        private ContextMenuStrip _galdaZoButtonContextMenuStrip ;
        private ToolStripMenuItem deleteToolStripMenuItem ;
        private System.ComponentModel.IContainer components;

        private _galdaZoForm theForm;
        private ControlXml theControlFile;
        private Applet applet;

        public _galdaZoButton(_galdaZoForm form, ControlXml controlFile, Applet applet,
            int posXPx, int posYPx, int buttonWidthPx, int buttonHeightPx)
        {
            theForm = form;
            theControlFile = controlFile;

            this.Applet = applet;
            this.Location = new Point(posXPx, posYPx);
            this.Size = new Size(buttonWidthPx, buttonHeightPx);
            this.BackColor = Color.Transparent;
            // Image.FromFile throws if the icon file is missing, and nothing here catches it, so
            // the exception reaches whoever creates the button.
            this.Image = Image.FromFile(applet.IconFileName);
            
            this.MouseDown  += new System.Windows.Forms.MouseEventHandler(this._galdaZoButton_MouseDown);
            this.MouseUp    += new System.Windows.Forms.MouseEventHandler(this._galdaZoButton_MouseUp);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this._galdaZoButton_MouseClick);

            InitializeComponent();
        }

        public Applet Applet
        {
            get { return applet; }
            set { applet = value; }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Each swap disposes the current bitmap before loading the next one, which releases
            // the file that Image.FromFile keeps open.
            this.Image.Dispose();
            this.Image = Image.FromFile(applet.IconSelectedFileName);
            this.Cursor = Cursors.Hand;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Image.Dispose();
            this.Image = Image.FromFile(applet.IconFileName);
            this.Cursor = Cursors.Default;
        }

        private void _galdaZoButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left press switches back to the normal icon while the pointer is over the
                // button. MouseUp, with any button, shows the selected icon again.
                this.Image.Dispose();
                this.Image = Image.FromFile(applet.IconFileName);
            }
        }
        private void _galdaZoButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.Image.Dispose();
            this.Image = Image.FromFile(applet.IconSelectedFileName);
        }
        private void _galdaZoButton_MouseClick(object sender, MouseEventArgs e)
        {
            // An applet whose XML gives no Command, LocaleSpecificCommand or OpenURL has a null
            // Command and does nothing on click. The right button opens the context menu only.
            if (applet.Command != null && e.Button == MouseButtons.Left)
            {
                try
                {
                    // Arguments keep their default when the applet has none. WorkingDirectory is
                    // the install, locale or registry folder that Applet chose.
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = applet.Command;
                    info.WorkingDirectory = applet.WorkingDirectory;
                    
                    if (applet.Arguments != null)
                    {
                        info.Arguments = applet.Arguments;
                        Process.Start(info);
                    }
                    else
                    {
                        Process.Start(info);
                    }
                }
                catch (Exception exception)
                {
                    // Launch failures, such as a missing executable, are shown together with the
                    // command text and do not escape the handler.
                    MessageBox.Show("Error: \"" + exception.Message + "\" running: " +
                    applet.Command, "galdaZo");
                }
            }
        }

        /// <summary>
        /// The context menu is owned by components, so Dispose releases it along with the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._galdaZoButtonContextMenuStrip = new ContextMenuStrip(components);
            this.SuspendLayout();

            this._galdaZoButtonContextMenuStrip.Name = "_galdaZoButtonContextMenuStrip";
            this._galdaZoButtonContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this._galdaZoButtonContextMenuStrip.Items.AddRange(new ToolStripItem[] 
                    {this.deleteToolStripMenuItem});

            this._galdaZoButtonContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler
                (this._galdaZoButtonContextMenuStrip_ItemClicked);

            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteToolStripMenuItem.Text = "Delete Applet";

            this.ContextMenuStrip = this._galdaZoButtonContextMenuStrip;
            this._galdaZoButtonContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
         }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Any clicked item counts as delete, since the menu holds exactly one item. DeleteApplet
        /// saves the control file before the form reloads.
        /// </summary>
        private void _galdaZoButtonContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            theControlFile.DeleteApplet(this.Applet);
            theForm.ReLoadForm();
        }
    }


}
