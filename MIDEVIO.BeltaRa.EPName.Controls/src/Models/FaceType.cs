/*
 * A named, coded option whose Name drives equality, hashing and ToString; Code takes no part in
 * them, so two entries sharing a name but not a code are equal.
 */
using System;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;

namespace MIDEVIO.BeltaRa.EPName.Controls.Models
{
	[ComVisible(false)]
	public class FaceType : ViewModelBase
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

		#region Operator:Base Class

		/// <summary>
		/// With a null Name it equals only another FaceType whose Name is also null, since a null
		/// argument is not a string.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool isEqual = base.Equals(obj);
			if (isEqual)
			{
				return isEqual;
			}
			else if (obj is FaceType)
			{
				return string.Equals(Name, (obj as FaceType).Name);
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
