/*
 * Routed-event arguments for a product-code change, exposing the raising control.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using MIDEVIO.BeltaRa.EPName.Controls.Caches;
using MIDEVIO.BeltaRa.EPName.Controls.Models;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
	[ComVisible(false)]
	public class ProductCodeChangedEventArgs : RoutedEventArgs
	{

		public ProductCodeChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
		{
		}

		/// <summary>
		/// Cast of OriginalSource; null when the event did not start at a ProductPicker.
		/// </summary>
		public ProductPicker ProductPicker
		{
			get { return this.OriginalSource as ProductPicker; }
		}

	}

}
