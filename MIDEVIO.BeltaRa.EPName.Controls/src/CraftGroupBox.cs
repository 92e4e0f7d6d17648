/*
 * Makes the ListBox generate a CraftGroupBoxItem, not a plain ListBoxItem, as the container for
 * each craft group.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
    /// <summary>
    /// Lists the craft groups, each in a CraftGroupBoxItem.
    /// </summary>
    [ComVisible(false)]
    public class CraftGroupBox : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CraftGroupBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // An item that already is a CraftGroupBoxItem is shown as it is, not wrapped again.
            return item is CraftGroupBoxItem;
        }
    }
}
