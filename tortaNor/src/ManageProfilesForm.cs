using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace _tortaNor
{
	/// <summary>
	/// The profile-management dialog: the profiles with the details of the selected one (editable
	/// for user profiles only), export of a user profile, import of a profile file, and a mail
	/// to support with the selected profile attached; "New Profile..." opens the main window's
	/// profile-management page.
	/// </summary>
	public class ManageProfilesForm : Form
	{
		private _tortaNorForm theForm;
		private ListBox Profiles_ListBox = new ListBox();
		private CfgDetails cfgDetails = new CfgDetails();
		// The profile the details show, with its name and executable as they were when shown.
		private CfgInfo shownCfg;
		private string shownName, shownModuleName;

		public ManageProfilesForm(_tortaNorForm theForm)
		{
			this.theForm = theForm;
			Text = "Manage Profiles";
			ClientSize = new Size(670, 310);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Label label = new Label();
			label.Text = "Profiles:";
			label.SetBounds(12, 12, 250, 17);
			Profiles_ListBox.SetBounds(12, 32, 260, 264);
			Profiles_ListBox.DisplayMember = "DisplayName";
			// Each profile once, as the profile picker lists them: a user copy hides its default.
			Profiles_ListBox.DataSource = theForm.cfgList.FilteredList;
			Profiles_ListBox.SelectedIndexChanged += new EventHandler(Profiles_ListBox_SelectedIndexChanged);
			cfgDetails.Location = new Point(284, 32);
			System.Windows.Forms.Button close = NewButton("Close", 528, 270, null);
			close.DialogResult = DialogResult.OK;
			Controls.AddRange(new Control[] { label, Profiles_ListBox, cfgDetails,
				NewButton("Export...", 284, 140, Export_Button_Click), NewButton("Import...", 284, 174, Import_Button_Click),
				NewButton("Mail to support...", 284, 208, Mail_Button_Click), NewButton("New Profile...", 284, 242, NewProfile_Button_Click), close });
			CancelButton = close;
			Profiles_ListBox_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private System.Windows.Forms.Button NewButton(string text, int x, int y, EventHandler click)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Text = text;
			button.SetBounds(x, y, 130, 28);
			if (click != null)
				button.Click += click;
			return button;
		}

		private CfgInfo SelectedCfg
		{
			get { return (CfgInfo)Profiles_ListBox.SelectedItem; }
		}

		private void Profiles_ListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveShownCfg();
			cfgDetails.BindDetails(SelectedCfg);
			cfgDetails.ReadOnly = SelectedCfg == null || SelectedCfg.DefaultFlag;
			shownCfg = SelectedCfg;
			if (shownCfg != null)
			{
				shownName = shownCfg.DisplayName;
				shownModuleName = shownCfg.CfgSignature.ModuleName;
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			SaveShownCfg();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// A user profile whose name or executable was edited in the details is written to its own
		/// file; an edited name becomes the Name it is saved under.
		/// </summary>
		private void SaveShownCfg()
		{
			if (shownCfg == null || shownCfg.DefaultFlag
				|| (shownCfg.DisplayName == shownName && shownCfg.CfgSignature.ModuleName == shownModuleName))
				return;
			if (shownCfg.DisplayName != shownName)
				shownCfg.DisplayNameID = shownCfg.DisplayName;
			shownName = shownCfg.DisplayName;
			shownModuleName = shownCfg.CfgSignature.ModuleName;
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(shownCfg.FileName);
			shownCfg.WriteToXml(xmlDocument, new XmlNamespaceManager(xmlDocument.NameTable));
			xmlDocument.Save(shownCfg.FileName);
			Profiles_ListBox.Invalidate();
		}

		/// <summary>
		/// A profile for another program is made on the main window's profile-management page.
		/// </summary>
		private void NewProfile_Button_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			theForm.ShowCfgManagementPage();
		}

		private void Export_Button_Click(object sender, EventArgs e)
		{
			new Export(theForm).ShowDialog(this);
		}

		private void Import_Button_Click(object sender, EventArgs e)
		{
			new Import().ShowDialog(this);
		}

		/// <summary>
		/// The mail goes out through the user's mail program, which the attachment field names the
		/// file for. Failures to launch are ignored, as for the help file.
		/// </summary>
		private void Mail_Button_Click(object sender, EventArgs e)
		{
			if (SelectedCfg == null)
				return;
			MailDialog mailDialog = new MailDialog("Profile " + SelectedCfg.DisplayName, SelectedCfg.FileName,
				"Please find attached my profile \"" + SelectedCfg.DisplayName + "\".");
			if (mailDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					System.Diagnostics.Process.Start("mailto:" + mailDialog.To + "?subject=" + Uri.EscapeDataString(mailDialog.Subject)
						+ "&body=" + Uri.EscapeDataString(mailDialog.Body));
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
