/*
 * A named piece-count option with a double Number; like CellCount it compares and hashes by Name
 * alone, so Number plays no part in equality.
 */
using System;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class PieceCount : ViewModelBase
	{

		#region Property:Name

		private string _name;
		public string Name
		{
			get { return _name; }
			set { this.Set("Name", ref _name, value); }
		}

		#endregion

		#region Property:Number

		private double _number;
		public double Number
		{
			get { return _number; }
			set { this.Set("Number", ref _number, value); }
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
			else if (obj is PieceCount)
			{
				return string.Equals(Name, (obj as PieceCount).Name);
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

		/// <summary>
		/// A null Name hashes to 0, consistent with Equals, where two null names are equal.
		/// </summary>
		public override int GetHashCode()
		{
			return Name == null ? 0 : Name.GetHashCode();
		}

		/// <summary>
		/// Yields Name, which is what an untemplated list shows.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		#endregion

	}

}
