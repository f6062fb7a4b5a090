#pragma warning disable 1591

namespace Client.UIX {
    
    
    /// <summary>
    /// GeneratedInternalTypeHelper
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public sealed class GeneratedInternalTypeHelper : System.Windows.Markup.InternalTypeHelper {
        
        public GeneratedInternalTypeHelper() : 
                base() {
        }
        
        protected override object CreateInstance(System.Type type, global::System.Globalization.CultureInfo culture) {
            // NonPublic in the flags lets Activator use an internal or private constructor. The
            // null binder and null argument array select the parameterless one.
            return global::System.Activator.CreateInstance(type, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.CreateInstance ,
                                                    null, null, culture);
        }
        
        protected override object GetPropertyValue(global::System.Reflection.PropertyInfo propertyInfo, object target, global::System.Globalization.CultureInfo culture) {
            // BindingFlags.Default with a null binder and null index reads the property as a
            // plain, non-indexed value in the given culture.
            return propertyInfo.GetValue(target, global::System.Reflection.BindingFlags.Default, null, null, culture);
        }
        
        protected override void SetPropertyValue(global::System.Reflection.PropertyInfo propertyInfo, object target, object value, global::System.Globalization.CultureInfo culture) {
            // Mirrors GetPropertyValue for writes, again as a non-indexed property.
            propertyInfo.SetValue(target, value, global::System.Reflection.BindingFlags.Default, null, null, culture);
        }
        
        protected override global::System.Delegate CreateDelegate(global::System.Type delegateType, object target, string handler) {
            // Creation is handed to a non-public instance method named _CreateDelegate on the
            // target, which receives the delegate type and the handler name. If the target's type
            // has no such method, InvokeMember throws instead of returning.
            object rtn = target.GetType().InvokeMember("_CreateDelegate", (global::System.Reflection.BindingFlags.NonPublic | (global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.InvokeMethod)), null,
                                                        target, new object[] {
                                                                delegateType,
                                                                handler}, null);
            return ((global::System.Delegate)(rtn));
        }
        
        protected override void AddEventHandler(global::System.Reflection.EventInfo eventInfo, object target, global::System.Delegate handler) {
            // Subscribes the handler straight on the target, so eventInfo must describe an event
            // of the target's type.
            eventInfo.AddEventHandler(target, handler);
        }
    }
}

#pragma warning restore 1591
