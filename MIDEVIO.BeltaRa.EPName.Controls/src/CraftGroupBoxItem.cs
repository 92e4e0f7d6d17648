/*
 * A list box item that takes its default template from a style keyed to its own type. On a left
 * click it searches its visual tree for the first ContentPresenter, then hands the click to the
 * base list box item for normal selection.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MIDEVIO.BeltaRa.EPName.Controls.Models;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
    [ComVisible(false)]
    public class CraftGroupBoxItem : ListBoxItem
    {
        static CraftGroupBoxItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CraftGroupBoxItem), new FrameworkPropertyMetadata(typeof(CraftGroupBoxItem)));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        { 
            this.FindVisualChild<ContentPresenter>(this);
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Depth-first search below obj. Each child is tested before its own subtree is searched,
        /// so the first match in that order wins. It returns null when obj has no children or no
        /// descendant of the requested type.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }
    }
}
