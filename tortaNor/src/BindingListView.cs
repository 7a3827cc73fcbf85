using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace _tortaNor
{
	/// <summary>
	/// A bindable view over a list. It holds its own list of the items, so ordering the view
	/// leaves the underlying list as it is. A BindingSource can filter it with a Filter of the
	/// form "Property = 'value'", sort it and Find in it; the view follows changes of an
	/// underlying IBindingList.
	/// </summary>
	public class BindingListView<T> : BindingList<T>, IBindingListView
	{
		private static readonly Regex FilterExpression = new Regex(@"^\s*(\w+)\s*=\s*'(.*)'\s*$");

		private IList<T> m_source;
		private string m_filter;
		private PropertyDescriptor m_sortProperty;
		private ListSortDirection m_sortDirection;

		public BindingListView() : this(new List<T>()) { }

		public BindingListView(IList<T> list) : base()
		{
			m_source = list;
			IBindingList bindingList = list as IBindingList;
			if (bindingList != null)
				bindingList.ListChanged += delegate { Refill(); };
			Refill();
		}

		/// <summary>
		/// Takes the items of the underlying list that pass the filter, in the sort order.
		/// </summary>
		private void Refill()
		{
			List<T> items = new List<T>();
			Match match = m_filter == null ? null : FilterExpression.Match(m_filter);
			PropertyDescriptor filterProperty = match != null && match.Success ? TypeDescriptor.GetProperties(typeof(T))[match.Groups[1].Value] : null;
			foreach (T item in m_source)
			{
				if (filterProperty != null && !String.Equals(Convert.ToString(filterProperty.GetValue(item)), match.Groups[2].Value))
					continue;
				items.Add(item);
			}
			if (m_sortProperty != null)
			{
				// A stable sort, so that items with equal keys keep the order of the list.
				List<T> unsorted = new List<T>(items);
				items.Sort(delegate(T a, T b)
				{
					int order = Comparer<object>.Default.Compare(m_sortProperty.GetValue(a), m_sortProperty.GetValue(b));
					if (order == 0)
						order = unsorted.IndexOf(a).CompareTo(unsorted.IndexOf(b));
					return m_sortDirection == ListSortDirection.Ascending ? order : -order;
				});
			}

			bool raise = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			ClearItems();
			foreach (T item in items)
				Add(item);
			RaiseListChangedEvents = raise;
			ResetBindings();
		}

		#region Filtering
		public string Filter
		{
			get { return m_filter; }
			set
			{
				if (value != null && value.Trim().Length > 0 && !FilterExpression.IsMatch(value))
					throw new ArgumentException("Filter must read Property = 'value': " + value);
				m_filter = value;
				Refill();
			}
		}

		public void RemoveFilter()
		{
			Filter = null;
		}

		public bool SupportsFiltering
		{
			get { return true; }
		}
		#endregion

		#region Sorting and searching
		public ListSortDescriptionCollection SortDescriptions
		{
			get
			{
				return m_sortProperty == null ? new ListSortDescriptionCollection()
					: new ListSortDescriptionCollection(new ListSortDescription[] { new ListSortDescription(m_sortProperty, m_sortDirection) });
			}
		}

		public bool SupportsAdvancedSorting
		{
			get { return false; }
		}

		public void ApplySort(ListSortDescriptionCollection sorts)
		{
			if (sorts.Count == 0)
				RemoveSortCore();
			else
				ApplySortCore(sorts[0].PropertyDescriptor, sorts[0].SortDirection);
		}

		protected override bool SupportsSortingCore { get { return true; } }
		protected override bool IsSortedCore { get { return m_sortProperty != null; } }
		protected override PropertyDescriptor SortPropertyCore { get { return m_sortProperty; } }
		protected override ListSortDirection SortDirectionCore { get { return m_sortDirection; } }

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			m_sortProperty = prop;
			m_sortDirection = direction;
			Refill();
		}

		protected override void RemoveSortCore()
		{
			m_sortProperty = null;
			Refill();
		}

		protected override bool SupportsSearchingCore { get { return true; } }

		/// <summary>
		/// The index in the view of the first item whose property equals the key, or -1.
		/// </summary>
		protected override int FindCore(PropertyDescriptor prop, object key)
		{
			for (int i = 0; i < Count; i++)
				if (Object.Equals(prop.GetValue(this[i]), key))
					return i;
			return -1;
		}
		#endregion
	}
}
