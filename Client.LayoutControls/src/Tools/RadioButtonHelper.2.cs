/*
 * Makes a set of toggle buttons behave like radio buttons: checking one unchecks all the others,
 * and unchecking the checked one checks it again. Once one is checked, exactly one stays checked.
 * Handlers are attached and detached as buttons enter and leave Items, and Changed reports each
 * newly checked button.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace GarsaVik.Client.LayoutControls.Tools
{
    /// <summary>
    /// Helper class which provide radio button's logic for ToggleButton controls.
    /// </summary>
    /// <example>
    /// <code>
    /// var radioButtonHelper = new RadioButtonHelper {Items = {tb1, tb2, tb3, tb4}};
    /// </code>
    /// </example>
    public class RadioButtonHelper : IDisposable
    {
        /// <summary>
        /// Set while the helper itself changes IsChecked, so the Checked and Unchecked events this
        /// raises are ignored instead of starting another switch.
        /// </summary>
        private bool _isSwitchNow;
        public ObservableCollection<ToggleButton> Items { get; private set; }

        public RadioButtonHelper()
        {
            Items = new ObservableCollection<ToggleButton>();
            Items.CollectionChanged += ItemsOnCollectionChanged;
        }

        public delegate void ChangedHandler(object sender, SelectedItemChangedEventArgs tb);

        /// <summary>
        /// Occurs when selected item was changed
        /// </summary>
        public event ChangedHandler Changed;

        protected virtual void OnChanged(SelectedItemChangedEventArgs args)
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// A Replace change carries both lists, so the outgoing button is detached and the incoming
        /// one attached.
        /// </summary>
        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var toggleButton in e.NewItems.Cast<object>().Select(item => (ToggleButton)item))
                {
                    toggleButton.Checked += ToggleButtonOnChecked;
                    toggleButton.Unchecked += ToggleButtonOnUnchecked;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ToggleButton item in e.OldItems)
                {
                    item.Checked -= ToggleButtonOnChecked;
                    item.Unchecked -= ToggleButtonOnUnchecked;
                }
            }
        }

        private void ToggleButtonOnChecked(object sender, RoutedEventArgs e)
        {
            if (_isSwitchNow)
            {
                return;
            }
            var checkedTb = (ToggleButton)sender;
            if (checkedTb == null)
            {
                return;
            }
            _isSwitchNow = true;
            // Each button set to false raises Unchecked, which without the flag would check that
            // button again.
            foreach (var tb in Items.Where(tb => !Equals(checkedTb, tb)))
            {
                tb.IsChecked = false;
            }
            _isSwitchNow = false;
            // Raised only after the others are cleared. The re-check done in the Unchecked handler
            // is suppressed and raises no Changed.
            OnChanged(new SelectedItemChangedEventArgs {Item = checkedTb});
        }

        private void ToggleButtonOnUnchecked(object sender, RoutedEventArgs e)
        {
            if (_isSwitchNow)
            {
                return;
            }
            var uncheckedTb = (ToggleButton)sender;

            if (uncheckedTb == null)
            {
                return;
            }

            _isSwitchNow = true;
            // Clicking the checked button again therefore leaves it checked.
            uncheckedTb.IsChecked = true;
            _isSwitchNow = false;
        }

        public void Dispose()
        {
            // Clear reports a Reset with no old items, so the removal of every button is reported
            // here first to detach its handlers.
            ItemsOnCollectionChanged(Items,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, Items));
            Items.Clear();
            Items.CollectionChanged -= ItemsOnCollectionChanged;
        }

        public class SelectedItemChangedEventArgs : EventArgs
        {
            public ToggleButton Item { get; internal set; }
        }
    }
}
