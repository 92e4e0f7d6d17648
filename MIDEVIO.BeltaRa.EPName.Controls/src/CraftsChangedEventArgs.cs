/*
 * Routed-event arguments for a craft change, exposing the control that raised it.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using MIDEVIO.BeltaRa.EPName.Controls.ApiPpms;
using MIDEVIO.BeltaRa.EPName.Controls.Caches;
using MIDEVIO.BeltaRa.EPName.Controls.Models;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
	[ComVisible(false)]
	public class CraftsChangedEventArgs : RoutedEventArgs
	{

		public CraftsChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
		{
		}

		/// <summary>
		/// 获取工艺改变时，所对应的产品
		/// </summary>
		public ProductPicker ProductPicker
		{
			// Reads OriginalSource, not Source, and yields null when that object is not a
			// ProductPicker.
			get { return this.OriginalSource as ProductPicker; }
		}

	}

}
