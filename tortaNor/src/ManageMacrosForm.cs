using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// Lists the macros of the profile, adds new ones with AddMacroForm and deletes the selected
	/// one. The edits are made on a copy of the macro table; OK puts them into the profile, and the
	/// caller then rebuilds the button action list.
	/// </summary>
	public class ManageMacrosForm : Form
	{
		private Cfg cfg;
		private Hashtable macroTable;
		private ListView Macros_ListView = new ListView();

		public ManageMacrosForm(Cfg cfg)
		{
			this.cfg = cfg;
			macroTable = cfg.AppUserCfg != null ? (Hashtable)cfg.AppUserCfg.macroTable.Clone() : new Hashtable();

			Text = "Manage Macros";
			ClientSize = new Size(420, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Label label = new Label();
			label.Text = "Macros of this profile:";
			label.SetBounds(12, 12, 300, 17);
			Macros_ListView.SetBounds(12, 32, 300, 216);
			Macros_ListView.View = View.Details;
			Macros_ListView.FullRowSelect = Macros_ListView.HideSelection = true;
			Macros_ListView.MultiSelect = false;
			Macros_ListView.Columns.Add("Name", 190);
			Macros_ListView.Columns.Add("Type", 100);
			Controls.AddRange(new Control[] { label, Macros_ListView,
				NewButton(this, "Add...", 324, 32, Add_Button_Click), NewButton(this, "Delete", 324, 66, Delete_Button_Click),
				NewButton(this, "OK", 236, 262, OK_Button_Click), NewButton(this, "Cancel", 324, 262, null) });
			FillList();
		}

		/// <summary>
		/// A button of the list dialogs (this one and ManageLaunchApplicationsForm); without a click
		/// handler it is the dialog's Cancel button.
		/// </summary>
		internal static System.Windows.Forms.Button NewButton(Form form, string text, int x, int y, EventHandler click)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Text = text;
			button.SetBounds(x, y, 84, 28);
			if (click != null)
				button.Click += click;
			else
				form.CancelButton = button;
			button.DialogResult = click == null ? DialogResult.Cancel : DialogResult.None;
			return button;
		}

		private void FillList()
		{
			Macros_ListView.Items.Clear();
			ArrayList names = new ArrayList(macroTable.Keys);
			names.Sort();
			foreach (string name in names)
				Macros_ListView.Items.Add(new ListViewItem(new string[] { name,
					((MacroEntry)macroTable[name]).Type == MacroType.KeyStroke ? "Keystroke" : "Sequence" }));
		}

		private void Add_Button_Click(object sender, EventArgs e)
		{
			AddMacroForm addMacroForm = new AddMacroForm(macroTable);
			if (addMacroForm.ShowDialog(this) == DialogResult.OK)
			{
				macroTable.Add(addMacroForm.MacroName, addMacroForm.MacroEntry);
				FillList();
			}
		}

		private void Delete_Button_Click(object sender, EventArgs e)
		{
			if (Macros_ListView.SelectedItems.Count == 0)
				return;
			macroTable.Remove(Macros_ListView.SelectedItems[0].Text);
			FillList();
		}

		/// <summary>
		/// A profile without a user layer gets one to hold the macros.
		/// </summary>
		private void OK_Button_Click(object sender, EventArgs e)
		{
			cfg.CreateAppUserCfg();
			if (cfg.AppUserCfg != null)
			{
				cfg.AppUserCfg.macroTable.Clear();
				foreach (DictionaryEntry entry in macroTable)
					cfg.AppUserCfg.macroTable.Add(entry.Key, entry.Value);
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
