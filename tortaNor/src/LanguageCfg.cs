using System;
using System.Collections;

namespace _tortaNor
{
	/// <summary>
	/// StringEntry class
	/// </summary>
	class StringEntry
	{
		private		string	key, value;
		public		StringEntry(string key, string value)
		{
			Key		= key;
			Value	= value;
		}

		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public string Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}
	}

	/// <summary>
	/// LanguageCfg
	///		language configuration
	/// </summary>
	public class LanguageCfg : _galdaZo.BaseXml
	{
		/// <summary>
		/// Both tables are non-generic Hashtables. Keys and values are untyped, and a duplicate key
		/// passed to Add throws.
		/// </summary>
		protected	Hashtable	stringTable;						// String Table
		protected	Hashtable	macroTable;							// Macro Table

		public		LanguageCfg() 	
		{
			// Setup table, this will just overwrite the existing table
			//
			stringTable = new Hashtable();
			macroTable	= new Hashtable();
		}

		public Hashtable StringTable
		{
			get
			{
				return stringTable;
			}
			// The setter replaces the whole table. A null is accepted and is returned as is by the
			// getter.
			set
			{
				stringTable = value;
			}
		}

		public Hashtable MacroTable
		{
			get
			{
				return macroTable;
			}
			set
			{
				macroTable = value;
			}
		}
	}
}
