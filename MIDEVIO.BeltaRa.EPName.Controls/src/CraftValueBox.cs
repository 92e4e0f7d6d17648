/*
 * A combo box that acts as a command source. Each selection change runs the bound Command. When
 * ItemsSource is set to a non-empty ObservableCollection of CraftValue, the first entry is
 * selected. Routed commands execute with CommandTarget as the target, so they route from there;
 * other commands receive only CommandParameter. Because assigning ItemsSource selects an item,
 * assigning a new list usually raises a selection change and so runs the command as well.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MIDEVIO.BeltaRa.EPName.Controls.Models;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
    [ComVisible(false)]
    public class CraftValueBox : ComboBox, ICommandSource
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CraftValueBox), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(CraftValueBox), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(CraftValueBox), new PropertyMetadata(null));


        static CraftValueBox()
        {
            // Overrides ItemsSource metadata for this type only, so that each assignment runs the
            // default-selection logic below.
            ItemsSourceProperty.OverrideMetadata(typeof(CraftValueBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnCraftValueListChanged));
        }

        private static void OnCraftValueListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var _CraftValueBox = d as CraftValueBox;
            if (_CraftValueBox != null)
            {
                if (_CraftValueBox.ItemsSource is System.Collections.ObjectModel.ObservableCollection<CraftValue>)
                {
                    var _CraftValueList = _CraftValueBox.ItemsSource as System.Collections.ObjectModel.ObservableCollection<CraftValue>;
                    // Other collection types, or an empty collection, leave the selection as the
                    // base combo box sets it.
                    if (_CraftValueList.Count > 0)
                    {
                        _CraftValueBox.SelectedItem = _CraftValueList[0];
                    }
                }
            }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // With no Command bound, the selection still changes but nothing further runs.
            // CanExecute is not consulted before executing.
            if (Command != null)
            {
                var _RoutedCommand = Command as RoutedCommand;
                if (_RoutedCommand != null)
                {
                    _RoutedCommand.Execute(CommandParameter, CommandTarget);
                }
                else
                {
                    Command.Execute(CommandParameter);
                }
            }
        }
    }
}
