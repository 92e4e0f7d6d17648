/*
 * A named quantity option with a numeric amount and unit; equality and hashing use Name, but a
 * string can also match the amount written with its unit.
 */
using System;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class Quantity : ViewModelBase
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

		#region Property:Unit

		private string _unit = null;
		public string Unit
		{
			get { return _unit; }
			set { this.Set("Unit", ref _unit, value); }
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
			else if (obj is Quantity)
			{
				return string.Equals(Name, (obj as Quantity).Name);
			}
			else if (obj is string)
			{
				// Number is formatted with "G" in the current culture and Unit appended, a null
				// Unit adding nothing: 500 with Unit "pcs" gives "500pcs", 2.5 with null Unit
				// gives "2.5", so the string "500pcs" matches even when Name is something else.
				string numberText = string.Format("{0:G}{1}", this.Number, this.Unit);
				return string.Equals(this.Name, obj as string) || string.Equals(numberText, obj as string);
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
