/*
 * A paper choice with name and code that compares, hashes and prints by Name alone, so Code never
 * affects equality.
 */
using System;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class PaperItem : ViewModelBase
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

		/// <summary>
		/// After the base check, another PaperItem or a string matches when its text equals Name,
		/// compared ordinally and case-sensitively by string.Equals.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool isEqual = base.Equals(obj);
			if (isEqual)
			{
				return isEqual;
			}
			else if (obj is PaperItem)
			{
				return string.Equals(Name, (obj as PaperItem).Name);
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
