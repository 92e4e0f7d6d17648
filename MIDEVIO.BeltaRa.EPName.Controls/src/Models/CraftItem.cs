/*
 * Middle level of the craft tree: one craft option within a CraftGroup, carrying its list of
 * CraftValue choices and the currently chosen one. Selection state is split across DefSelected,
 * IsSelected and CanUnSelected, which are independent booleans here; nothing in this class ties
 * them to each other or to SelectedCraftValue. Every setter raises PropertyChanged through
 * MvvmLight's Set, and equality uses Name only.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class CraftItem : ViewModelBase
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

		#region Property:CanUnSelected
		/// <summary>
		/// 是否可取消选择。
		/// </summary>
		private bool _canUnSelected;
		public bool CanUnSelected
		{
			get { return _canUnSelected; }
			set { this.Set("CanUnSelected", ref _canUnSelected, value); }
		}

		#endregion

		#region IsSelected

		private bool _isSelected;
		public bool IsSelected
		{
			get { return _isSelected; }
			set { this.Set("IsSelected", ref _isSelected, value); }
		}

		#endregion

		#region Parent

		private CraftGroup _parent;
		/// <summary>
		/// Parent is a plain reference to the owning group; adding the item to a group's
		/// CraftItemList does not fill it in.
		/// </summary>
		public CraftGroup Parent
		{
			get { return _parent; }
			set { this.Set("Parent", ref _parent, value); }
		}
		#endregion

		#region SelectedCraftValue

		private CraftValue _selectedCraftValue;
		public CraftValue SelectedCraftValue
		{
			get { return _selectedCraftValue; }
			set { this.Set("SelectedCraftValue", ref _selectedCraftValue, value); }
		}

		#endregion

		#region CraftValueList

		/// <summary>
		/// Created once in the constructor with a private setter, so the collection is never null
		/// and its instance never changes.
		/// </summary>
		public ObservableCollection<CraftValue> CraftValueList { get; private set; }

		#endregion

		#region Section:ctor

		public CraftItem()
		{
			CraftValueList = new ObservableCollection<CraftValue>();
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
			else if (obj is CraftItem)
			{
				return string.Equals(Name, (obj as CraftItem).Name);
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
