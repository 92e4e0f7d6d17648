/*
 * Top node of a craft tree: a group holding CraftItem entries, whose own Parent property is typed
 * to point back at a group and who hold CraftValue entries in turn. Name, code and the
 * default-selection flag notify on change; equality and hashing use Name alone.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class CraftGroup : ViewModelBase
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

		private string _code = null;
		public string Code
		{
			get { return _code; }
			set { this.Set("Code", ref _code, value); }
		}

		#endregion

		#region Property:DefSelected

		private bool _defSelected = false;
		public bool DefSelected
		{
			get { return _defSelected; }
			set { this.Set("DefSelected", ref _defSelected, value); }
		}

		#endregion

		#region Property:CraftItemList

		/// <summary>
		/// The private setter and constructor give each group one collection instance for its
		/// lifetime, so bindings to it stay valid; callers fill or clear it rather than replace it.
		/// </summary>
		public ObservableCollection<CraftItem> CraftItemList { get; private set; }

		#endregion

		#region Section:ctor

		public CraftGroup()
		{
			CraftItemList = new ObservableCollection<CraftItem>();
		}
		#endregion

		#region Operator:Base Class

		public override bool Equals(object obj)
		{
			bool isEqual = base.Equals(obj);
			if (isEqual)
			{
				return isEqual;
			}
			else if (obj is CraftGroup)
			{
				return string.Equals(Name, (obj as CraftGroup).Name);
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
