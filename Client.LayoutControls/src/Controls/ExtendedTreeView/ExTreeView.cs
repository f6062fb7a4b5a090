/*
 * A TreeView whose own SelectedItem dependency property, typed BaseTreeViewItem, is kept in step
 * with the base selection. A base selection change is copied into the property, unless the newly
 * selected container is not focusable; in that case the selection is undone and moved back to the
 * previous item. Setting the property searches ItemsSource recursively: a found container is
 * marked selected, otherwise every container reachable through ItemsSource is deselected. Changes
 * in an observable items source call UpdateIsExpanded on the selected item.
 */
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Automation.Peers;

namespace GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView
{
    public class ExTreeView : TreeView
    {
        public ExTreeView()
        {
            // Binds Style dynamically to the resource keyed by typeof(TreeView), so the control
            // takes the plain TreeView style rather than looking for one keyed by ExTreeView.
            this.SetResourceReference(TreeView.StyleProperty, typeof(TreeView));
        }
        
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", 
            typeof(BaseTreeViewItem),
            typeof(ExTreeView),
            new PropertyMetadata(null, (o, e) => ((ExTreeView)o).OnSelectedItemPropertyChanged()));

        /// <summary>
        /// Gets or sets the currently selected item container.
        /// </summary>
        public BaseTreeViewItem SelectedItem
        {
            get { return (BaseTreeViewItem)this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);

            // Moves the CollectionChanged subscription from the old source to the new one, so only
            // the current source's changes reach the handler.
            var oldCollection = oldValue as INotifyCollectionChanged;
            var newCollection = newValue as INotifyCollectionChanged;
            if (oldCollection != null)
                oldCollection.CollectionChanged -= OnCollectionChanged;
            if (newCollection != null)
                newCollection.CollectionChanged += OnCollectionChanged;
            // Runs the handler once directly for the new source; the handler ignores both of its
            // arguments, so the null event args are harmless.
            OnCollectionChanged(newValue, null);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (SelectedItem != null)
                SelectedItem.UpdateIsExpanded();
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            // A container that is not focusable cannot stay selected: it is deselected and the
            // previous item, if it is a BaseTreeViewItem, is selected again.
            TreeViewItem item = e.NewValue as TreeViewItem;
            if (item != null && !item.Focusable)
            {
                item.Focusable = false;
                item.IsSelected = false;
                var itemCollapsable = e.OldValue as BaseTreeViewItem;
                if (itemCollapsable != null)
                {
                    itemCollapsable.IsSelected = true;
                }
            }
            else
            {
                // The cast throws if the base selection is something other than a
                // BaseTreeViewItem; null passes through and clears the property.
                this.SelectedItem = (BaseTreeViewItem)base.SelectedItem;
            }
        }

        private void OnSelectedItemPropertyChanged()
        {
            if (!ContainsItem(this.SelectedItem, this.ItemsSource))
            {
                ClearSelection(this.ItemsSource);
            }
            else
            {
                this.SelectedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Depth-first search by reference. Each element must be a TreeViewItem or the foreach cast
        /// throws, and each child is searched through its ItemsSource when set, otherwise through
        /// its Items.
        /// </summary>
        private static bool ContainsItem(TreeViewItem item, IEnumerable items)
        {
            if (items == null)
                return false;

            foreach (TreeViewItem child in items)
            {
                if (ReferenceEquals(child, item))
                    return true;
                else
                {
                    if (ContainsItem(item, child.ItemsSource ?? child.Items))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike ContainsItem, this descends only through ItemsSource, so children that exist only
        /// in Items keep their selection.
        /// </summary>
        private static void ClearSelection(IEnumerable items)
        {
            if (items == null)
                return;

            foreach (TreeViewItem child in items)
            {
                child.IsSelected = false;
                ClearSelection(child.ItemsSource);
            }
        }
    }

}
