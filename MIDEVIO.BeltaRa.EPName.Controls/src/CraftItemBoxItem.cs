/*
 * A list box item bound to a CraftItem that mirrors the item's selection state and picks a current
 * CraftValue for it. When the DataContext changes, the control copies IsSelected from the
 * CraftItem and chooses a value. A change to its selection, or to the chosen value while it is
 * selected, runs ProductPicker.CraftSelectionChangedCommand with this item as target so a handler
 * higher up can react. SelectedCraftValue binds two-way by default, so the choice can flow back to
 * a bound source.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MIDEVIO.BeltaRa.EPName.Controls.Models;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
    [ComVisible(false)]
    public class CraftItemBoxItem : ListBoxItem
    {
        /// <summary>
        /// Two-way by default, so a binding in the template writes the choice back without setting
        /// Mode. Each change runs OnSelectedCraftValueChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedCraftValueProperty = DependencyProperty.Register("SelectedCraftValue", typeof(CraftValue), typeof(CraftItemBoxItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedCraftValueChanged));

        public CraftValue SelectedCraftValue
        {
            get { return GetValue(SelectedCraftValueProperty) as CraftValue; }
            set { SetValue(SelectedCraftValueProperty, value); }
        }

        static CraftItemBoxItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CraftItemBoxItem), new FrameworkPropertyMetadata(typeof(CraftItemBoxItem)));
            // These overrides attach change callbacks for this type only, so the logic below runs
            // whenever the data context or the selection state changes.
            DataContextProperty.OverrideMetadata(typeof(CraftItemBoxItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnDataContextChanged));
            IsSelectedProperty.OverrideMetadata(typeof(CraftItemBoxItem), new FrameworkPropertyMetadata(false,FrameworkPropertyMetadataOptions.Inherits, OnIsSelectedChanged));
        }

        /// <summary>
        /// The base call selects the item; marking the click handled after it keeps it from
        /// bubbling up to the parent list, which would otherwise handle it as a plain click.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            e.Handled = true;
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
        }

        private static void OnDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var _CraftItemBoxItem = d as CraftItemBoxItem;
            if (_CraftItemBoxItem != null)
            {
                if(e.NewValue is CraftItem)
                {
                    var _CraftItem = e.NewValue as CraftItem;
                    if (_CraftItem != null)
                    {
                        // Setting IsSelected here also runs OnIsSelectedChanged when the value
                        // actually differs, so the command can fire during data context
                        // assignment.
                        _CraftItemBoxItem.IsSelected = _CraftItem.IsSelected;
                        if (_CraftItem.CraftValueList != null && _CraftItem.CraftValueList.Count > 0)
                        {
                            // Value choice: keep the CraftItem's existing SelectedCraftValue,
                            // otherwise take the first value flagged DefSelected, otherwise take
                            // the first in the list. For example, [A, B(DefSelected)] with nothing
                            // chosen gives B, and [A, B] with nothing flagged gives A.
                            if (_CraftItem.SelectedCraftValue == null)
                            {
                                var _DefaultCraftValue = _CraftItem.CraftValueList.FirstOrDefault(cv => cv.DefSelected);
                                _CraftItemBoxItem.SelectedCraftValue = _DefaultCraftValue ?? _CraftItem.CraftValueList[0];
                            }
                            else
                            {
                                _CraftItemBoxItem.SelectedCraftValue = _CraftItem.SelectedCraftValue;
                            }
                        }
                        else
                        {
                            // A null or empty value list clears the choice. A DataContext that is
                            // not a CraftItem leaves both IsSelected and SelectedCraftValue
                            // untouched.
                            _CraftItemBoxItem.SelectedCraftValue = null;
                        }
                    }
                }
            }
        }

        private static void OnSelectedCraftValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var _CraftItemBoxItem = d as CraftItemBoxItem;
            if (_CraftItemBoxItem != null)
            {
                // Only a selected item announces a value change, so setting a value on an
                // unselected item raises no command.
                if (_CraftItemBoxItem.IsSelected)
                {
                    ProductPicker.CraftSelectionChangedCommand.Execute(null, _CraftItemBoxItem);
                }
            }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var _CraftItemBoxItem = d as CraftItemBoxItem;
            if (_CraftItemBoxItem != null)
            {
                // Runs on both selection and deselection and passes no parameter, so the handler
                // must read the item's own state from the target.
                ProductPicker.CraftSelectionChangedCommand.Execute(null, _CraftItemBoxItem);
            }
        }
    }
}
