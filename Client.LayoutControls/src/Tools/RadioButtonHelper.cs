namespace GarsaVik.Client.LayoutControls.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls.Primitives;

/// <summary>
/// This is an Helper Class that is used to Simulate RadioButton Behavior in a Flexible way
/// Select One of the Buttons in Items And Deselect the Others
/// </summary>
public class RadioButtonHelper : IDisposable
{
    /// <summary>
/// Arguments of the Changed event
/// </summary>
public class SelectedItemChangedEventArgs : EventArgs
{
/// <summary>
/// The Button that is Selected
/// </summary>
public ToggleButton Item { get; internal set; }
}

/// <summary>
/// Handler of the Event of a Button that is Selected (Changed)
/// </summary>
/// <param name="sender">The Helper Class</param>
/// <param name="tb">The Radio Button that is Selected (Changed)</param>
public delegate void ChangedHandler(object sender, SelectedItemChangedEventArgs tb);
/// <summary>
/// Set while the helper itself changes IsChecked, so the Checked and Unchecked events it raises on
/// other buttons are ignored and do not loop back.
/// </summary>
private bool prog;
/// <summary>
/// Occurs after a button is Selected (Changed)
/// </summary>
public event ChangedHandler Changed;

/// <summary>
/// Adding a button subscribes it and removing it unsubscribes it. Clear raises Reset with no
/// OldItems, which unhooks nothing.
/// </summary>
public System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.Primitives.ToggleButton> Items { get; private set; }

#region Constructors and Destructors

public RadioButtonHelper()
{
    this.Items = new System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.Primitives.ToggleButton>();

    // This will enable a flexable way to handle the Radio Bytton Class Tba will Control the Check Flag
    this.Items.CollectionChanged += this.OnItemsCollectionChanged;
}

#endregion

#region Public Methods

protected virtual void OnChanged(SelectedItemChangedEventArgs args)
{
    var handler = this.Changed;
    if (handler != null)
    {
        handler(this, args);
    }
}

#endregion

#region Methods

/// <summary>
/// Handle the change of the Items collection: hook the added buttons and unhook the removed ones
/// </summary>
/// <param name="sender">the Items collection</param>
/// <param name="e">Argument of the Event</param>
private void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
{
    if (e.NewItems != null)
    {
        foreach (var toggleButton in e.NewItems.Cast<object>().Select(item => (ToggleButton)item))
        {
            toggleButton.Checked += this.OnButtonChecked;
            toggleButton.Unchecked += this.OnButtonUnchecked;
        }
    }

    if (e.OldItems != null)
    {
        foreach (var item in e.OldItems.Cast<ToggleButton>())
        {
            item.Checked -= this.OnButtonChecked;
            item.Unchecked -= this.OnButtonUnchecked;
        }
    }
}

/// <summary>
/// Handle the Event a Radio Button is Checked wE NEED TO DESELECT THE OTHER BUTTONS
/// </summary>
/// <param name="sender">Radio Button that is Checked</param>
/// <param name="e">Argument of the Radio Button</param>
private void OnButtonChecked(object sender, RoutedEventArgs e)
{
    // if the Events are handled by the Helper Class there is no need to reHandle them
    if (this.prog)
    {
        return;
    }

    var checkedButton = (ToggleButton)sender;
    // in case of we are unloading the form or we are handling others sub events it could be null
    if (checkedButton == null)
    {
        return;
    }

    // Raised before the others are unchecked, so their Unchecked handlers do not check them again.
    this.prog = true;

    // Set To False all The Other Buttons
    foreach (var radioButton in this.Items.Where(button => !Equals(checkedButton, button)))
    {
        radioButton.IsChecked = false;
    }

    // Cleared before Changed is raised, so a subscriber that changes the selection is handled
    // normally.
    this.prog = false;

    // Raised on every user check, even when the same button is reported again.
    this.OnChanged(new SelectedItemChangedEventArgs { Item = checkedButton });
}

/// <summary>
/// Handle the Event a Radio Button is UnChecked wE NEED TO Select IT again
/// </summary>
/// <param name="sender">Radio Button that is Unhecked</param>
/// <param name="e">Argument of the Radio Button</param>
private void OnButtonUnchecked(object sender, RoutedEventArgs e)
{
    if (this.prog)
    {
        return;
    }

    var tb = (ToggleButton)sender;
    // in case of we are unloading the form or we are handling others sub events it could be null
    if (tb == null)
    {
        return;
    }

    this.prog = true;

    // Clicking the checked button unchecks it; checking it again means one button always stays
    // selected once any has been. Changed is not raised here.
    tb.IsChecked = true;

    this.prog = false;
}

#endregion

public void Dispose()
{
    // in order to release the referene
    this.OnItemsCollectionChanged(this.Items, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, this.Items));
    this.Items.Clear();
    this.Items.CollectionChanged -= this.OnItemsCollectionChanged;
}
}
}
