/*
 * A bindable product that gathers every option list a product can offer: paper, size, normal and
 * large quantity, face type, cell count and piece count. Scalar fields notify through MvvmLight's
 * Set, while the seven lists are created once in the constructor and exposed with private setters,
 * so callers fill the collections in place and bindings to them stay attached. Identity rests on
 * Name alone.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class Product : ViewModelBase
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

		#region Property:CategoryID

		/// <summary>
		/// CategoryID and ID are plain numbers stored alongside Name; neither takes part in Equals
		/// or GetHashCode.
		/// </summary>
		private int _categoryID;
		public int CategoryID
		{
			get { return _categoryID; }
			set { this.Set("CategoryID", ref _categoryID, value); }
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

		#region Property:DefaultCode

		/// <summary>
		/// DefaultCode is stored beside Code with no link between the two in this class.
		/// </summary>
		private string _defaultCode = null;
		public string DefaultCode
		{
			get { return _defaultCode; }
			set { this.Set("DefaultCode", ref _defaultCode, value); }
		}
		#endregion

		#region Property:Unit

		private string _unit = null;
		public string Unit
		{
			get { return _unit; }
			set { this.Set("Unit", ref _unit, value); }
		}

		#endregion

		#region Property:PaperList

		public ObservableCollection<PaperItem> PaperList { get; private set; }

		#endregion

		#region Property:SizeList

		public ObservableCollection<SizeItem> SizeList { get; private set; }

		#endregion

		#region Property:NormalQuantityList

		/// <summary>
		/// NormalQuantityList and LargeQuantityList hold the same Quantity type; this class does
		/// not decide which list a quantity goes in.
		/// </summary>
		public ObservableCollection<Quantity> NormalQuantityList { get; private set; }

		#endregion

		#region Property:LargeQuantityList

		public ObservableCollection<Quantity> LargeQuantityList { get; private set; }

		#endregion

		#region Property:FaceTypeList

		public ObservableCollection<FaceType> FaceTypeList { get; private set; }

		#endregion

		#region Property:CellCountList

		public ObservableCollection<CellCount> CellCountList { get; private set; }

		#endregion

		#region Property:PieceCountList

		public ObservableCollection<PieceCount> PieceCountList { get; private set; }

		#endregion

		#region Section:ctor

		public Product()
		{
			PaperList = new ObservableCollection<PaperItem>();
			SizeList = new ObservableCollection<SizeItem>();
			NormalQuantityList = new ObservableCollection<Quantity>();
			LargeQuantityList = new ObservableCollection<Quantity>();
			FaceTypeList = new ObservableCollection<FaceType>();
			CellCountList = new ObservableCollection<CellCount>();
			PieceCountList = new ObservableCollection<PieceCount>();
		}
		#endregion

		#region Operator:Base Class

		/// <summary>
		/// Products are equal when their names match, even with different ID or CategoryID, and a
		/// string argument matches the name directly.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool isEqual = base.Equals(obj);
			if (isEqual)
			{
				return isEqual;
			}
			else if (obj is Product)
			{
				return string.Equals(Name, (obj as Product).Name);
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
