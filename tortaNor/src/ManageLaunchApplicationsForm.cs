/*
 * Edits a working list of launch actions of one type, for either the button list or the axis list
 * of a profile's user layer. The constructor copies the matching actions into that working list.
 * Add and Remove change only the working list and redraw the list view from it, so Cancel leaves
 * the profile as it was. OK replaces every action of this type in the user-layer list with the
 * working list. List view rows follow the working list's order, so a selected row index is also an
 * index into the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// Lists the profile's launch actions of one type ("Exe", or "DLL" for ManageLaunchDLLForm)
	/// for buttons or axes, adds them with AddLaunchApplicationForm / AddLaunchDLLForm and removes
	/// the selected one. The edits go into the profile's user layer on OK; the caller then saves it.
	/// </summary>
	public class ManageLaunchApplicationsForm : Form
	{
		private _tortaNorForm theForm;
		private Cfg cfg;
		private DLLorExe dllOrExe;
		private AxisOrButton axisOrButton;
		/// <summary>
		/// Holds the same OutputAction objects as the profile's list, not clones.
		/// </summary>
		private List<OutputAction> actions = new List<OutputAction>();
		private ListView Actions_ListView = new ListView();

		public ManageLaunchApplicationsForm(_tortaNorForm theForm, Cfg cfg, DLLorExe dllOrExe, AxisOrButton axisOrButton)
		{
			this.theForm = theForm;
			this.cfg = cfg;
			this.dllOrExe = dllOrExe;
			this.axisOrButton = axisOrButton;
			// A profile without a user layer starts with an empty list.
			if (cfg.AppUserCfg != null)
				foreach (OutputAction action in ActionList(cfg.AppUserCfg))
					if (action.Type == ActionType)
						actions.Add(action);

			Text = dllOrExe == DLLorExe.DLL ? "Manage DLL Functions" : "Manage Launch Applications";
			ClientSize = new Size(560, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Label label = new Label();
			label.Text = dllOrExe == DLLorExe.DLL ? "DLL functions of this profile:" : "Applications this profile launches:";
			label.SetBounds(12, 12, 400, 17);
			Actions_ListView.SetBounds(12, 32, 440, 216);
			Actions_ListView.View = View.Details;
			Actions_ListView.FullRowSelect = Actions_ListView.HideSelection = true;
			Actions_ListView.MultiSelect = false;
			Actions_ListView.Columns.Add("Name", 130);
			Actions_ListView.Columns.Add("File", 150);
			// The Function column exists only for DLL actions, so FillList adds that sub-item
			// under the same condition to keep the cells in their columns.
			if (dllOrExe == DLLorExe.DLL)
				Actions_ListView.Columns.Add("Function", 80);
			Actions_ListView.Columns.Add("Argument", 74);
			Controls.AddRange(new Control[] { label, Actions_ListView,
				ManageMacrosForm.NewButton(this, "Add...", 464, 32, Add_Button_Click), ManageMacrosForm.NewButton(this, "Remove", 464, 66, Remove_Button_Click),
				ManageMacrosForm.NewButton(this, "OK", 376, 262, OK_Button_Click), ManageMacrosForm.NewButton(this, "Cancel", 464, 262, null) });
			FillList();
		}

		private string ActionType
		{
			get { return dllOrExe == DLLorExe.DLL ? "DLL" : "Exe"; }
		}

		/// <summary>
		/// Casting one branch to IList gives the conditional expression a common type for both
		/// lists.
		/// </summary>
		private IList ActionList(AppUserCfg appUserCfg)
		{
			return axisOrButton == AxisOrButton.Button ? (IList)appUserCfg.buttonActionList : appUserCfg.axisActionList;
		}

		/// <summary>
		/// The base OutputAction has no Executable, Function or Arg property, so each one is looked
		/// up by name through TypeDescriptor. An action whose type lacks the property shows an
		/// empty string.
		/// </summary>
		private static string Property(OutputAction action, string name)
		{
			PropertyDescriptor property = TypeDescriptor.GetProperties(action)[name];
			return property == null ? "" : (string)property.GetValue(action);
		}

		private void FillList()
		{
			Actions_ListView.Items.Clear();
			foreach (OutputAction action in actions)
			{
				// Rows are added in the order of the working list, which Remove_Button_Click
				// relies on.
				ListViewItem item = Actions_ListView.Items.Add(action.Name);
				item.SubItems.Add(Property(action, "Executable"));
				if (dllOrExe == DLLorExe.DLL)
					item.SubItems.Add(Property(action, "Function"));
				item.SubItems.Add(Property(action, "Arg"));
			}
		}

		/// <summary>
		/// The new action is named by the user; its ID is the type and that name, so adding the
		/// same name again replaces the earlier action.
		/// </summary>
		private void Add_Button_Click(object sender, EventArgs e)
		{
			LaunchApplicationDetails details;
			Form addForm;
			if (dllOrExe == DLLorExe.DLL)
			{
				AddLaunchDLLForm addLaunchDLLForm = new AddLaunchDLLForm(theForm, dllOrExe);
				details = addLaunchDLLForm.LaunchDLLDetails;
				addForm = addLaunchDLLForm;
			}
			else
			{
				AddLaunchApplicationForm addLaunchApplicationForm = new AddLaunchApplicationForm(theForm, dllOrExe);
				details = addLaunchApplicationForm.LaunchApplicationDetails;
				addForm = addLaunchApplicationForm;
			}
			if (addForm.ShowDialog(this) != DialogResult.OK)
				return;
			// A file name that is empty or only spaces adds nothing, even after OK.
			if (details.FileName.Trim().Length == 0)
			{
				MessageBox.Show("No file was chosen, so no action was added.", "tortaNor");
				return;
			}

			// For example, FileName "notepad.exe" with no name gives "Run notepad.exe", and the ID
			// "Exe_Run notepad.exe".
			string name = details.LaunchName.Length > 0 ? details.LaunchName : "Run " + System.IO.Path.GetFileName(details.FileName);
			string id = ActionType + "_" + name;
			// A user argument passes the typed text, HIDID passes the literal "HIDID", and None
			// passes an empty string.
			string arg = details.ArgType == LaunchAppArgType.User ? details.UserArg : details.ArgType == LaunchAppArgType.HIDID ? "HIDID" : "";
			// Removing any action with the same ID first means the list never holds two actions
			// with one ID.
			actions.RemoveAll(delegate(OutputAction action) { return action.ID == id; });
			if (axisOrButton == AxisOrButton.Button)
				actions.Add(dllOrExe == DLLorExe.DLL ? new DllButtonAction(id, name, ActionType, details.FileName, details.FunctionName, arg)
					: (OutputAction)new ExeButtonAction(id, name, ActionType, details.FileName, arg));
			else
				actions.Add(dllOrExe == DLLorExe.DLL ? new DllAxisAction(id, name, ActionType, details.FileName, details.FunctionName, arg)
					: (OutputAction)new ExeAxisAction(id, name, ActionType, details.FileName, arg));
			FillList();
		}

		private void Remove_Button_Click(object sender, EventArgs e)
		{
			if (Actions_ListView.SelectedIndices.Count == 0)
				return;
			// The row index equals the index into the working list because FillList rebuilds the
			// rows in list order.
			actions.RemoveAt(Actions_ListView.SelectedIndices[0]);
			FillList();
		}

		/// <summary>
		/// A profile without a user layer gets one to hold the actions. The button action list is
		/// rebuilt so that the new actions can be assigned at once.
		/// </summary>
		private void OK_Button_Click(object sender, EventArgs e)
		{
			cfg.CreateAppUserCfg();
			// If there is still no user layer after the call, the edits are dropped, yet the
			// dialog still returns OK.
			if (cfg.AppUserCfg != null)
			{
				IList list = ActionList(cfg.AppUserCfg);
				// The loop runs backwards so that RemoveAt does not shift entries that have not
				// been visited yet. Actions of other types stay where they are, and the new ones
				// are appended after them.
				for (int i = list.Count - 1; i >= 0; i--)
					if (((OutputAction)list[i]).Type == ActionType)
						list.RemoveAt(i);
				foreach (OutputAction action in actions)
					list.Add(action);
				if (axisOrButton == AxisOrButton.Button)
					cfg.RefreshButtonActionsList();
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
