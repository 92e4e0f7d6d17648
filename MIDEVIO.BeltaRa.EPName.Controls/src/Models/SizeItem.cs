/*
 * A size option that keeps a free-text StandardSize and derives numeric width and height from it,
 * plus its own cell-count choices. Setting StandardSize is the only way to change StandardWidth
 * and StandardHeight, since their setters are private; the setter parses the text with a shared
 * static regex and falls back to zero for both when the text does not match. Equality, hashing and
 * display use Name only, leaving Code, Alias and the sizes out.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;
using System.Text.RegularExpressions;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class SizeItem : ViewModelBase
	{

		#region Constant:RegexStandardSize
		/// <summary>
		/// 标准尺寸。
		/// </summary>
		private static Regex regexStandardSize = new Regex(@"([0-9]+([.][0-9]*)?)[^0-9]([0-9]+([.][0-9]*)?)");
		#endregion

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

		#region Property:Alias

		private string _alias;
		public string Alias
		{
			get { return _alias; }
			set { this.Set("Alias", ref _alias, value); }
		}

		#endregion

		#region Property:StandardSize

		private string _standardSize = null;
		public string StandardSize
		{
			get { return _standardSize; }
			set
			{
				// The guard skips both the store and the reparse when the value is unchanged, so
				// reassigning the same text raises no notifications.
				if (_standardSize != value)
				{
					// StandardSize raises PropertyChanged before width and height are updated, so
					// a handler reacting to it still reads the previous StandardWidth and
					// StandardHeight.
					this.Set("StandardSize", ref _standardSize, value);
					// A null value is matched as an empty string, which fails the pattern and
					// leads to the zero branch.
					Match matchStandardSize = regexStandardSize.Match(StandardSize ?? string.Empty);
					if (matchStandardSize.Success)
					{
						// Group 1 is the width and group 3 the height, each starting with a digit and
						// split by any one non-digit. The match is unanchored, so "210x297mm" gives 210
						// and 297, while "A4" or "210 x 297" does not match.
						this.StandardWidth = double.Parse(matchStandardSize.Groups[1].Value);
						this.StandardHeight = double.Parse(matchStandardSize.Groups[3].Value);
					}
					else
					{
						this.StandardWidth = 0;
						this.StandardHeight = 0;
					}
				}
			}
		}

		#endregion

		#region Property:StandardWidth

		private double _standardWidth = 0;
		public double StandardWidth
		{
			get { return _standardWidth; }
			private set { this.Set("StandardWidth", ref _standardWidth, value); }
		}

		#endregion

		#region Property:StandardHeight

		private double _standardHeight = 0;
		public double StandardHeight
		{
			get { return _standardHeight; }
			private set { this.Set("StandardHeight", ref _standardHeight, value); }
		}

		#endregion

		#region Property:DefCellCount

		/// <summary>
		/// Any CellCount or null is accepted here; membership in CellCountList is not checked.
		/// </summary>
		private CellCount _defCellCount = null;
		public CellCount DefCellCount
		{
			get { return _defCellCount; }
			set { this.Set("DefCellCount", ref _defCellCount, value); }
		}

		#endregion

		#region Property:CellCountList

		public ObservableCollection<CellCount> CellCountList { get; private set; }

		#endregion
		#region Section:ctor

		public SizeItem()
		{
			CellCountList = new ObservableCollection<CellCount>();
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
			else if (obj is SizeItem)
			{
				return string.Equals(Name, (obj as SizeItem).Name);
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
