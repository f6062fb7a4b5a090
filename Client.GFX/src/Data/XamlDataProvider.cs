/*
 * FrameworkElement that keeps its own list of logical children and reports it as LogicalChildren,
 * so that objects added this way inherit data context and resources.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace GarsaVik.Client.GFX.Data
{
    public class XamlDataProvider : FrameworkElement
    {
        private readonly List<object> _children = new List<object>();

        internal XamlDataProvider() { }

        protected override IEnumerator LogicalChildren
        {
            get { return _children.GetEnumerator(); }
        }

        protected void AddLogicalChild(object child)
        {
            _children.Add(child);
            base.AddLogicalChild(child);
        }

        protected void RemoveLogicalChild(object child)
        {
            _children.Remove(child);
            base.RemoveLogicalChild(child);
        }

        /// <summary>
        /// Moves the logical child status from the old value to the new value, then stores the new
        /// value through the ref field.
        /// </summary>
        protected void SetLogical<T>(ref T source, T value)
        {
            RemoveLogicalChild(source);
            source = value;
            AddLogicalChild(source);
        }
    }
}
