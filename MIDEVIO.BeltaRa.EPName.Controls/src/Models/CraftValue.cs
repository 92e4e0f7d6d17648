/*
 * Leaf of the craft tree: a single selectable value with name, code and a default flag, linked
 * upward to its CraftItem through Parent. Equality and hash use Name only, so values under
 * different items with the same name compare equal.
 */
using System;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class CraftValue : ViewModelBase
	{

		#region Property:Name

		private string _name;
		public string Name
		{
			get { return _name; }
			set { this.Set("Name", ref _name, value); }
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

		#region Property:DefSelected

		private bool _defSelected;
		public bool DefSelected
		{
			get { return _defSelected; }
			set { this.Set("DefSelected", ref _defSelected, value); }
		}

		#endregion

		#region Parent

		private CraftItem _parent;
		public CraftItem Parent
		{
			get { return _parent; }
			set { this.Set("Parent", ref _parent, value); }
		}

		#endregion

		#region Operator:Base Class

		/// <summary>
		/// A string argument matches when it equals Name, letting a value be compared directly with
		/// text; Code and Parent are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool isEqual = base.Equals(obj);
			if (isEqual)
			{
				return isEqual;
			}
			else if (obj is CraftValue)
			{
				return string.Equals(Name, (obj as CraftValue).Name);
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
