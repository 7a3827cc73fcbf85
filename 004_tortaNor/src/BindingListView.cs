using System.Collections.Generic;
using System.ComponentModel;

namespace _tortaNor
{
	/// <summary>
	/// A bindable view over a list. It holds its own list of the items, so ordering the view
	/// leaves the underlying list as it is.
	/// </summary>
	public class BindingListView<T> : BindingList<T>
	{
		public BindingListView() : base() { }

		public BindingListView(IList<T> list) : base(new List<T>(list)) { }
	}
}
