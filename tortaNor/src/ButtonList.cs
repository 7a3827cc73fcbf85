/*
 * Holds a bank of buttons keyed by each input action ID string: Add drops hidden buttons, while
 * Select and Replace match on that string.
 */
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _tortaNor
{
    public class ButtonList : List<Button>
    {
		public ButtonList()
		{
		}
		
		public new void Add(Button Button)
		{
			if (Button.Hidden.Value) return;

			base.Add(Button);
		}

		public Button Select(ButtonInputActionID searchFor)
		{
			foreach (Button button in this)
			{
				if (button.Input.ActionID.Value.Value == searchFor.Value.Value)
					return button;
			}
			return null;
		}

		public Button Select(Button searchFor)
		{
			foreach (Button button in this)
			{
				if (button.Input.ActionID.Value.Value == searchFor.Input.ActionID.Value.Value)
					return button;
			}
			return null;
		}

		public void Replace(Button newButton)
		{
			// Every matching entry is swapped in place at its own index. With no match, the list
			// is unchanged and newButton is not added.
			for (int idx = 0; idx < Count; idx++) {
				if (this[idx].Input.ActionID.Value.Value == newButton.Input.ActionID.Value.Value) {
					RemoveAt(idx);
					Insert(idx, newButton);
				}
			}
		}

		public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
		{
			foreach (Button button in this) 
			{
				button.WriteToXml(deviceNode, namespaceManager);
			}
		}

		/// <summary>
		/// Exposes the list as IList&lt;Button&gt;. Add called through this, or through any
		/// List&lt;Button&gt; reference, reaches the base Add, which does not skip hidden buttons.
		/// </summary>
		public IList<Button> List
		{
			get { return this; }
		}
    }
}
