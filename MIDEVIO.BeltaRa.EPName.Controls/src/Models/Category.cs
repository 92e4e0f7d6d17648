/*
 * A bindable category with name, numeric ID, code and index code; every setter goes through
 * MvvmLight's Set, which raises PropertyChanged only when the value actually changes, and identity
 * is defined by Name alone.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class Category : ViewModelBase
	{

		#region Property:Name

		private string _name;
		public string Name
		{
			get { return _name; }
			set { this.Set("Name", ref _name, value); }
		}

		#endregion

		#region Property:ID

		private int _id;
		public int ID
		{
			get { return _id; }
			set { this.Set("ID", ref _id, value); }
		}

		#endregion

		#region Property:Code

		private string _code;
		public string Code
		{
			get { return _code; }
			set { this.Set("Code", ref _code, value); }
		}

		#endregion

		#region Property:IndexCode

		private string _indexCode = null;
		public string IndexCode
		{
			get { return _indexCode; }
			set { this.Set("IndexCode", ref _indexCode, value); }
		}

		#endregion

		#region Operator:Base Class

		/// <summary>
		/// After the base check, another Category matches on Name only, so ID and Code are ignored,
		/// and a plain string matches when it equals Name; two categories with null names are
		/// equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool isEqual = base.Equals(obj);
			if (isEqual)
			{
				return isEqual;
			}
			else if (obj is Category)
			{
				return string.Equals(Name, (obj as Category).Name);
			}
			else if (obj is string)
			{
				return string.Equals(Name, obj as string);
			}
			else
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return Name == null ? 0 : Name.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}


		#endregion

	}


}
