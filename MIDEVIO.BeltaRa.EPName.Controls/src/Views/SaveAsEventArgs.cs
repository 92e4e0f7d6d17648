/*
 * Routed event arguments that expose the event's original source as a SaveAsControl, or null when
 * the source is of any other type.
 */
using System.Runtime.InteropServices;
using System.Windows;

namespace MIDEVIO.BeltaRa.EPName.Controls.Views
{
    [ComVisibleAttribute(false)]
    public class SaveAsEventArgs : RoutedEventArgs
    {
        public SaveAsEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source) { }


        public SaveAsControl SaveAsControl
        {
            get
            {
                return this.OriginalSource as SaveAsControl;
            }
        }
    }
}
