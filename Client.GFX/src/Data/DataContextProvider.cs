/*
 * Declares a FrameworkContentElement subclass made entirely of pass-through members: inherited
 * public properties are re-declared with new, and virtual handlers are overridden, each one
 * calling the same member on base and doing nothing else. Every member carries Obsolete and
 * EditorBrowsable(Never). Code that uses them through a DataContextProvider reference gets a
 * compile warning, and editors that honour the attribute leave them out of completion lists. The
 * class has no fields and no state of its own, because all values live in the base element's
 * dependency properties. The only call order that matters is the BeginInit and EndInit pairing,
 * which passes straight through to the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace GarsaVik.Client.GFX.Data
{
  /// <summary>
  /// Non-visual FrameworkContentElement that sits in the logical tree so its DataContext can feed
  /// bindings without drawing anything. Every member below only forwards to the base class, so
  /// behaviour matches FrameworkContentElement. The members exist to carry the Obsolete and
  /// EditorBrowsable attributes.
  /// </summary>
  public class DataContextProvider : System.Windows.FrameworkContentElement
  {
    /// <summary>
    /// Each new member hides the base member only at compile time for this type. Through a
    /// base-class reference the original member is used, with no Obsolete warning.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool AllowDrop
    {
      // When this is false, the element is skipped as a drop target, so the drag enter, over,
      // leave and drop handlers further down are not reached for it.
      get { return base.AllowDrop; }
      set { base.AllowDrop = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public BindingGroup BindingGroup
    {
      // A BindingGroup collects bindings so they can be validated and their values committed
      // together. This accessor reads and writes the base property without adding any group
      // handling of its own.
      get { return base.BindingGroup; }
      set { base.BindingGroup = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public CommandBindingCollection CommandBindings
    {
      // Returns the element's own live collection, so adding to it changes this element's command
      // handling. There is no setter because the collection itself cannot be replaced.
      get { return base.CommandBindings; }
    }

    /// <summary>
    /// The menu assigned here is what opens on a context menu request for this element.
    /// OnContextMenuOpening further down runs before it opens and can stop it.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public ContextMenu ContextMenu
    {
      get { return base.ContextMenu; }
      set { base.ContextMenu = value; }
    }

    /// <summary>
    /// The pointer shape shown while the mouse is over this element. OnQueryCursor below is the
    /// per-event hook where a different cursor can be chosen.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public Cursor Cursor
    {
      get { return base.Cursor; }
      set { base.Cursor = value; }
    }

    /// <summary>
    /// Hiding with new takes effect only for references typed as DataContextProvider. The
    /// DataContext dependency property, bindings and FrameworkContentElement references still see
    /// the untyped object value.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public object DataContext
    {
      // DataContext inherits from the logical parent, so this reads the inherited value unless a
      // local one is set.
      get { return base.DataContext; }
      // A local value replaces the one inherited from the logical parent, for this element and for
      // anything that inherits from it.
      set { base.DataContext = value; }
    }

    /// <summary>
    /// Style of the focus indicator drawn when the element is focused. Assigning null removes the
    /// indicator.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Windows.Style FocusVisualStyle
    {
      get { return base.FocusVisualStyle; }
      set { base.FocusVisualStyle = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool Focusable
    {
      // When false, the element cannot take keyboard focus, so IsKeyboardFocused and the keyboard
      // focus handlers below stay inactive for it.
      get { return base.Focusable; }
      set { base.Focusable = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool ForceCursor
    {
      // When true, this element's Cursor wins over any Cursor set on elements inside it.
      get { return base.ForceCursor; }
      set { base.ForceCursor = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool HasAnimatedProperties
    {
      // True while at least one of this element's properties has an animation applied. There is no
      // setter because the value follows animation state.
      get { return base.HasAnimatedProperties; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsEnabled
    {
      // The value is coerced with IsEnabledCore and the parent's enabled state, so assigning true
      // can still read back false.
      get { return base.IsEnabled; }
      // This writes the local value only. The value read back still goes through the coercion
      // described above, so check the getter rather than assume the assignment took effect.
      set { base.IsEnabled = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsFocused
    {
      // This is logical focus within a focus scope. It can be true while IsKeyboardFocused is
      // false, for example when another focus scope holds the keyboard.
      get { return base.IsFocused; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsInitialized
    {
      get { return base.IsInitialized; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsInputMethodEnabled
    {
      // Reports whether text input for this element may go through an input method editor. This
      // member offers no way to change it.
      get { return base.IsInputMethodEnabled; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsKeyboardFocusWithin
    {
      // True when keyboard focus is on this element or on any element below it.
      // OnIsKeyboardFocusWithinChanged runs when the value flips.
      get { return base.IsKeyboardFocusWithin; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsKeyboardFocused
    {
      // True only when this element itself holds keyboard focus, unlike IsKeyboardFocusWithin
      // above.
      get { return base.IsKeyboardFocused; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsLoaded
    {
      // Becomes true once the element has been loaded into a displayed tree. It is separate from
      // IsInitialized, which can be true earlier.
      get { return base.IsLoaded; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsMouseCaptured
    {
      // True while this element holds mouse capture, so mouse input is sent to it even when the
      // pointer is elsewhere.
      get { return base.IsMouseCaptured; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsMouseDirectlyOver
    {
      // True only when the pointer is over this element itself rather than one of its children.
      get { return base.IsMouseDirectlyOver; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsMouseOver
    {
      // True when the pointer is over this element or any of its children. Compare with
      // IsMouseDirectlyOver above.
      get { return base.IsMouseOver; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsSealed
    {
      // A sealed object is read-only, and setting any dependency property on it throws.
      get { return base.IsSealed; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsStylusCaptureWithin
    {
      // Stylus counterpart of the mouse capture properties. CaptureWithin covers this element and
      // its children, while IsStylusCaptured below covers only this element.
      get { return base.IsStylusCaptureWithin; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsStylusCaptured
    {
      get { return base.IsStylusCaptured; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsStylusDirectlyOver
    {
      // DirectlyOver means this element alone, and IsStylusOver below also includes children,
      // matching the mouse properties above.
      get { return base.IsStylusDirectlyOver; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool IsStylusOver
    {
      get { return base.IsStylusOver; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public InputBindingCollection InputBindings
    {
      // Same as CommandBindings: the returned collection is live and belongs to this element.
      get { return base.InputBindings; }
    }

    /// <summary>
    /// Tells text input services what kind of text to expect for this element. The getter and
    /// setter pass the value through unchanged.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Windows.Input.InputScope InputScope
    {
      get { return base.InputScope; }
      set { base.InputScope = value; }
    }

    /// <summary>
    /// Language is inherited down the tree. Bindings with no ConverterCulture use it as the culture
    /// for conversion, so changing it can alter how children format numbers and dates.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public XmlLanguage Language
    {
      get { return base.Language; }
      set { base.Language = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public IEnumerator LogicalChildren
    {
      // This raises the protected enumerator to public. It calls the FrameworkContentElement
      // implementation directly through base, so an override further down the chain is not what
      // this returns.
      get { return base.LogicalChildren; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public string Name
    {
      get { return base.Name; }
      // In markup this is the element's name within its namescope. Changing it in code does not
      // update lookups that were registered earlier.
      set { base.Name = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public bool OverridesDefaultStyle
    {
      get { return base.OverridesDefaultStyle; }
      // When true, the default theme style is skipped and only an explicit Style applies.
      set { base.OverridesDefaultStyle = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Windows.ResourceDictionary Resources
    {
      // A lookup that misses in this dictionary continues to the logical parent, then to
      // application and theme resources.
      get { return base.Resources; }
      // Assigning replaces the whole dictionary. Resource lookups from this element and from
      // elements that inherit from it then search the new one.
      set { base.Resources = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Windows.Style Style
    {
      // Returns the explicit or implicit Style only. The theme default style is not reported here.
      get { return base.Style; }
      // Setting this calls OnStyleChanged below with the old and new values.
      set { base.Style = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public object Tag
    {
      // Holds any object, and the framework does not read it, so it is free for application data.
      get { return base.Tag; }
      set { base.Tag = value; }
    }

    /// <summary>
    /// Read-only. It is null unless the element was created as part of a template.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Windows.DependencyObject TemplatedParent
    {
      get { return base.TemplatedParent; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public object ToolTip
    {
      // Content shown as this element's tool tip. OnToolTipOpening and OnToolTipClosing below run
      // around its display.
      get { return base.ToolTip; }
      set { base.ToolTip = value; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Collections.Generic.IEnumerable<TouchDevice> TouchesCaptured
    {
      // Each of these sequences lists the touch devices currently in that relation to the element.
      // Several devices can appear when more than one finger is down.
      get { return base.TouchesCaptured; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Collections.Generic.IEnumerable<TouchDevice> TouchesCapturedWithin
    {
      // Also counts devices captured to children, while TouchesCaptured above lists only those
      // captured to this element.
      get { return base.TouchesCapturedWithin; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Collections.Generic.IEnumerable<TouchDevice> TouchesDirectlyOver
    {
      // Covers devices over this element itself. TouchesOver below also includes devices over its
      // children.
      get { return base.TouchesDirectlyOver; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public System.Collections.Generic.IEnumerable<TouchDevice> TouchesOver
    {
      get { return base.TouchesOver; }
    }
   
    /// <summary>
    /// Overrides from here on only call base, so removing one changes no runtime behaviour. If
    /// logic is added to any of them, keep the base call so the framework's own handling still
    /// runs.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool IsEnabledCore
    {
      // IsEnabled is coerced through this value. Returning false here would force IsEnabled to
      // false whatever is assigned.
      get { return base.IsEnabledCore; }
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStyleChanged(System.Windows.Style oldStyle, System.Windows.Style newStyle)
    {
      // Either style argument can be null, for example when the first style is set or when a style
      // is cleared.
      base.OnStyleChanged(oldStyle, newStyle);
    }

    /// <summary>
    /// Runs for every dependency property change on this element, including DataContext and Style.
    /// Work added here runs often and must not drop the base call.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnGotFocus(System.Windows.RoutedEventArgs e)
    {
      // Paired with OnLostFocus below. These follow logical focus, while keyboard focus has its
      // own handlers further down.
      base.OnGotFocus(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override System.Windows.DependencyObject
    GetUIParentCore()
    {
      // The base decides which object acts as this element's parent for event routing when it has
      // no other parent. Returning something else would change where routed events travel next.
      return base.GetUIParentCore();
    }

    /// <summary>
    /// The markup loader calls this paired with EndInit. Properties set between the two calls are
    /// applied before initialization completes.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override void BeginInit()
    {
      base.BeginInit();
    }

    /// <summary>
    /// Ends the BeginInit pair. The base completes initialization here, and IsInitialized becomes
    /// true only after that.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override void EndInit()
    {
      base.EndInit();
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnInitialized(EventArgs e)
    {
      // The base call raises the Initialized event, so dropping it would leave Initialized
      // handlers uncalled.
      base.OnInitialized(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnToolTipOpening(ToolTipEventArgs e)
    {
      // Setting e.Handled to true in this method keeps the tool tip from opening.
      base.OnToolTipOpening(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnToolTipClosing(ToolTipEventArgs e)
    {
      // Runs when a tool tip that was shown is about to close.
      base.OnToolTipClosing(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnContextMenuOpening(System.Windows.Controls.ContextMenuEventArgs e)
    {
      // Setting e.Handled to true here cancels the context menu for this request.
      base.OnContextMenuOpening(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnContextMenuClosing(System.Windows.Controls.ContextMenuEventArgs e)
    {
      base.OnContextMenuClosing(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
    {
      // Forwards unchanged, so this element's automation representation is whatever
      // FrameworkContentElement creates.
      return base.OnCreateAutomationPeer();
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLostFocus(System.Windows.RoutedEventArgs e)
    {
      // Runs when logical focus leaves this element.
      base.OnLostFocus(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseDown(System.Windows.Input.MouseButtonEventArgs e)
    {
      // Preview handlers run during tunnelling, from the root down to the target. The matching
      // bubbling handler, such as OnMouseDown, runs afterwards on the way back up.
      base.OnPreviewMouseDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
    {
      // Receives every mouse button. The left and right handlers below are separate callbacks for
      // the same press.
      base.OnMouseDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseUp(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnPreviewMouseUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnMouseUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
    {
      // The button-specific preview and bubbling handlers follow the same tunnel-then-bubble order
      // as the general ones.
      base.OnPreviewMouseLeftButtonDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnPreviewMouseLeftButtonUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnPreviewMouseRightButtonDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnMouseRightButtonDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnPreviewMouseRightButtonUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnMouseRightButtonUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
    {
      // Fires for every pointer move over the element, so any work added to these move handlers
      // runs at high frequency.
      base.OnPreviewMouseMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
    {
      base.OnMouseMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
    {
      // e.Delta carries the wheel rotation, positive when turned away from the user and 120 per
      // notch on a typical wheel.
      base.OnPreviewMouseWheel(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
    {
      base.OnMouseWheel(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
    {
      // Enter and leave are raised directly on this element and are not routed through parents,
      // unlike the handlers above.
      base.OnMouseEnter(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
    {
      base.OnMouseLeave(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnGotMouseCapture(System.Windows.Input.MouseEventArgs e)
    {
      // Capture can be lost without this element releasing it, for instance when another element
      // captures the mouse, so OnLostMouseCapture below must cope with either case.
      base.OnGotMouseCapture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLostMouseCapture(System.Windows.Input.MouseEventArgs e)
    {
      base.OnLostMouseCapture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnQueryCursor(System.Windows.Input.QueryCursorEventArgs e)
    {
      // Setting e.Cursor and marking the event handled here chooses the cursor that is shown.
      base.OnQueryCursor(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusDown(System.Windows.Input.StylusDownEventArgs e)
    {
      // Stylus down and up mirror the mouse button handlers, with the preview versions tunnelling
      // first.
      base.OnPreviewStylusDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusDown(System.Windows.Input.StylusDownEventArgs e)
    {
      base.OnStylusDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusUp(System.Windows.Input.StylusEventArgs e)
    {
      base.OnPreviewStylusUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusUp(System.Windows.Input.StylusEventArgs e)
    {
      base.OnStylusUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusMove(System.Windows.Input.StylusEventArgs e)
    {
      base.OnPreviewStylusMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusMove(System.Windows.Input.StylusEventArgs e)
    {
      base.OnStylusMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusInAirMove(System.Windows.Input.StylusEventArgs e)
    {
      // In-air moves come from a stylus hovering within detection range without touching the
      // surface.
      base.OnPreviewStylusInAirMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusInAirMove(System.Windows.Input.StylusEventArgs e)
    {
      base.OnStylusInAirMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusEnter(System.Windows.Input.StylusEventArgs e)
    {
      base.OnStylusEnter(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusLeave(System.Windows.Input.StylusEventArgs e)
    {
      base.OnStylusLeave(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusInRange(System.Windows.Input.StylusEventArgs e)
    {
      // In range and out of range track when the stylus comes close enough to be detected and when
      // it moves beyond that distance.
      base.OnPreviewStylusInRange(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusInRange(System.Windows.Input.StylusEventArgs e)
    {
      base.OnStylusInRange(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusOutOfRange(System.Windows.Input.StylusEventArgs e)
    {
      base.OnPreviewStylusOutOfRange(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusOutOfRange(System.Windows.Input.StylusEventArgs e)
    {
      base.OnStylusOutOfRange(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusSystemGesture(System.Windows.Input.StylusSystemGestureEventArgs e)
    {
      // System gestures report recognised actions such as a tap or a drag, and e.SystemGesture
      // names which one.
      base.OnPreviewStylusSystemGesture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusSystemGesture(System.Windows.Input.StylusSystemGestureEventArgs e)
    {
      base.OnStylusSystemGesture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnGotStylusCapture(System.Windows.Input.StylusEventArgs e)
    {
      base.OnGotStylusCapture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLostStylusCapture(System.Windows.Input.StylusEventArgs e)
    {
      base.OnLostStylusCapture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusButtonDown(System.Windows.Input.StylusButtonEventArgs e)
    {
      // These handle buttons on the pen barrel, separate from the tip touching down.
      base.OnStylusButtonDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnStylusButtonUp(System.Windows.Input.StylusButtonEventArgs e)
    {
      base.OnStylusButtonUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusButtonDown(System.Windows.Input.StylusButtonEventArgs e)
    {
      base.OnPreviewStylusButtonDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewStylusButtonUp(System.Windows.Input.StylusButtonEventArgs e)
    {
      base.OnPreviewStylusButtonUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
    {
      // Key handlers receive e.Key. Marking the preview event handled keeps ordinary handlers of
      // the later KeyDown from running.
      base.OnPreviewKeyDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
    {
      base.OnKeyDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
    {
      base.OnPreviewKeyUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
    {
      base.OnKeyUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
    {
      // Setting e.Handled to true in either preview keyboard focus handler cancels the focus
      // change.
      base.OnPreviewGotKeyboardFocus(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
    {
      base.OnGotKeyboardFocus(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
    {
      base.OnPreviewLostKeyboardFocus(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
    {
      base.OnLostKeyboardFocus(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
    {
      // Text input arrives after key handling and carries the composed characters in e.Text rather
      // than key codes.
      base.OnPreviewTextInput(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnTextInput(System.Windows.Input.TextCompositionEventArgs e)
    {
      base.OnTextInput(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewQueryContinueDrag(System.Windows.QueryContinueDragEventArgs e)
    {
      // QueryContinueDrag and GiveFeedback run on the drag source, deciding whether the drag goes
      // on and which cursor feedback is shown.
      base.OnPreviewQueryContinueDrag(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnQueryContinueDrag(System.Windows.QueryContinueDragEventArgs e)
    {
      base.OnQueryContinueDrag(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewGiveFeedback(System.Windows.GiveFeedbackEventArgs e)
    {
      base.OnPreviewGiveFeedback(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnGiveFeedback(System.Windows.GiveFeedbackEventArgs e)
    {
      base.OnGiveFeedback(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewDragEnter(System.Windows.DragEventArgs e)
    {
      // The e.Effects value set in the target handlers tells the drag source which operations this
      // element accepts.
      base.OnPreviewDragEnter(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnDragEnter(System.Windows.DragEventArgs e)
    {
      base.OnDragEnter(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewDragOver(System.Windows.DragEventArgs e)
    {
      base.OnPreviewDragOver(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnDragOver(System.Windows.DragEventArgs e)
    {
      base.OnDragOver(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewDragLeave(System.Windows.DragEventArgs e)
    {
      base.OnPreviewDragLeave(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnDragLeave(System.Windows.DragEventArgs e)
    {
      base.OnDragLeave(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewDrop(System.Windows.DragEventArgs e)
    {
      base.OnPreviewDrop(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnDrop(System.Windows.DragEventArgs e)
    {
      // e.Data holds the dragged payload, and Drop is the last target callback of a completed
      // drag.
      base.OnDrop(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewTouchDown(System.Windows.Input.TouchEventArgs e)
    {
      // Touch handlers follow the same preview-then-bubble order as the mouse ones, with one event
      // sequence per touch device.
      base.OnPreviewTouchDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnTouchDown(System.Windows.Input.TouchEventArgs e)
    {
      base.OnTouchDown(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewTouchMove(System.Windows.Input.TouchEventArgs e)
    {
      base.OnPreviewTouchMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnTouchMove(System.Windows.Input.TouchEventArgs e)
    {
      base.OnTouchMove(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnPreviewTouchUp(System.Windows.Input.TouchEventArgs e)
    {
      base.OnPreviewTouchUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnTouchUp(System.Windows.Input.TouchEventArgs e)
    {
      base.OnTouchUp(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnGotTouchCapture(System.Windows.Input.TouchEventArgs e)
    {
      // Touch capture is per device, so one finger can be captured here while another is not.
      base.OnGotTouchCapture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLostTouchCapture(System.Windows.Input.TouchEventArgs e)
    {
      base.OnLostTouchCapture(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnTouchEnter(System.Windows.Input.TouchEventArgs e)
    {
      // Enter and leave fire as a touch device moves onto or off this element.
      base.OnTouchEnter(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnTouchLeave(System.Windows.Input.TouchEventArgs e)
    {
      base.OnTouchLeave(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsMouseDirectlyOverChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      // The Is*Changed handlers run after the matching read-only state flips, and e.OldValue and
      // e.NewValue hold the boolean before and after the change.
      base.OnIsMouseDirectlyOverChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsKeyboardFocusWithinChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnIsKeyboardFocusWithinChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsMouseCapturedChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnIsMouseCapturedChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsMouseCaptureWithinChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnIsMouseCaptureWithinChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsStylusDirectlyOverChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnIsStylusDirectlyOverChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsStylusCaptureWithinChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnIsStylusCaptureWithinChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsStylusCapturedChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnIsStylusCapturedChanged(e);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnIsKeyboardFocusedChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      base.OnIsKeyboardFocusedChanged(e);
    }

    /// <summary>
    /// Decides which dependency properties are written when the element is serialized to markup.
    /// Forwarding keeps the base rules unchanged.
    /// </summary>
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool ShouldSerializeProperty(System.Windows.DependencyProperty dp)
    {
      return base.ShouldSerializeProperty(dp);
    }

    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string ToString()
    {
      // Debugger displays and string concatenation call this, so the text is whatever the base
      // class produces.
      return base.ToString();
    }
  }
}
