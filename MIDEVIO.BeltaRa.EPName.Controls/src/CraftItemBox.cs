using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
    /// <summary>
    /// Lists the craft items of a group, each in a CraftItemBoxItem.
    /// </summary>
    [ComVisible(false)]
    public class CraftItemBox : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CraftItemBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CraftItemBoxItem;
        }
    }
}
