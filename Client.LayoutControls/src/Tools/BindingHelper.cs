/*
 * Copies and re-targets WPF bindings, handling the three concrete kinds Binding, MultiBinding and
 * PriorityBinding. CloneBinding builds a new object of the same kind and copies its settings. It
 * gives every plain Binding in the tree, however deeply nested, the caller's source. SetSource
 * instead changes an existing tree in place, walking composites down to their plain Binding
 * leaves. Both methods recurse through the same child collections, so a composite nested inside
 * another composite is handled at any depth.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class BindingHelper
    {
        #region Methods

        /// <summary>
        /// Returns a new binding of the same concrete kind as bindingBase. For composites it
        /// recurses so that every nested plain Binding receives the given source. A null
        /// bindingBase matches none of the type tests and ends in NotSupportedException, as does
        /// any other BindingBase subclass.
        /// </summary>
        public static BindingBase CloneBinding(this BindingBase bindingBase, object source = null)
        {
            if (bindingBase is Binding)
            {
                Binding oldBinding = (Binding)bindingBase;
                // Null stays null. Otherwise the new binding shares the same PropertyPath instance
                // with the old one rather than a copy.
                PropertyPath path = null;
                if (oldBinding.Path != null)
                {
                    path = oldBinding.Path;
                }

                // Source comes from the argument, not from oldBinding, so a call with the default
                // null does not carry the old source over.
                Binding newBinding = new Binding
                                     {
                                         Source = source,
                                         AsyncState = oldBinding.AsyncState,
                                         BindingGroupName = oldBinding.BindingGroupName,
                                         BindsDirectlyToSource = oldBinding.BindsDirectlyToSource,
                                         Converter = oldBinding.Converter,
                                         ConverterCulture = oldBinding.ConverterCulture,
                                         ConverterParameter = oldBinding.ConverterParameter,
                                         FallbackValue = oldBinding.FallbackValue,
                                         IsAsync = oldBinding.IsAsync,
                                         Mode = oldBinding.Mode,
                                         NotifyOnSourceUpdated = oldBinding.NotifyOnSourceUpdated,
                                         NotifyOnTargetUpdated = oldBinding.NotifyOnTargetUpdated,
                                         NotifyOnValidationError = oldBinding.NotifyOnValidationError,
                                         Path = path,
                                         StringFormat = oldBinding.StringFormat,
                                         TargetNullValue = oldBinding.TargetNullValue,
                                         UpdateSourceExceptionFilter = oldBinding.UpdateSourceExceptionFilter,
                                         UpdateSourceTrigger = oldBinding.UpdateSourceTrigger,
                                         ValidatesOnDataErrors = oldBinding.ValidatesOnDataErrors,
                                         ValidatesOnExceptions = oldBinding.ValidatesOnExceptions,
                                         XPath = oldBinding.XPath
                                     };
                // The rule objects themselves are added, so old and new bindings share the same
                // ValidationRule instances.
                foreach (ValidationRule validationRule in oldBinding.ValidationRules)
                {
                    newBinding.ValidationRules.Add(validationRule);
                }

                return newBinding;
            }
            if (bindingBase is MultiBinding)
            {
                // MultiBinding has no Path or Source of its own, so the source argument only
                // matters for its children.
                MultiBinding oldMultiBinding = (MultiBinding)bindingBase;
                MultiBinding newMultiBinding = new MultiBinding
                                               {
                                                   BindingGroupName = oldMultiBinding.BindingGroupName,
                                                   Converter = oldMultiBinding.Converter,
                                                   ConverterCulture = oldMultiBinding.ConverterCulture,
                                                   ConverterParameter = oldMultiBinding.ConverterParameter,
                                                   FallbackValue = oldMultiBinding.FallbackValue,
                                                   Mode = oldMultiBinding.Mode,
                                                   NotifyOnSourceUpdated = oldMultiBinding.NotifyOnSourceUpdated,
                                                   NotifyOnTargetUpdated = oldMultiBinding.NotifyOnTargetUpdated,
                                                   NotifyOnValidationError = oldMultiBinding.NotifyOnValidationError,
                                                   StringFormat = oldMultiBinding.StringFormat,
                                                   TargetNullValue = oldMultiBinding.TargetNullValue,
                                                   UpdateSourceExceptionFilter = oldMultiBinding.UpdateSourceExceptionFilter,
                                                   UpdateSourceTrigger = oldMultiBinding.UpdateSourceTrigger,
                                                   ValidatesOnDataErrors = oldMultiBinding.ValidatesOnDataErrors,
                                                   ValidatesOnExceptions = oldMultiBinding.ValidatesOnExceptions
                                               };
                foreach (ValidationRule validationRule in oldMultiBinding.ValidationRules)
                {
                    newMultiBinding.ValidationRules.Add(validationRule);
                }

                // Each child is cloned with the same source. For example, a MultiBinding over two
                // Bindings yields a new MultiBinding over two new Bindings, both with Source =
                // source.
                foreach (BindingBase innerBinding in oldMultiBinding.Bindings)
                {
                    newMultiBinding.Bindings.Add(CloneBinding(innerBinding, source));
                }

                return newMultiBinding;
            }
            if (bindingBase is PriorityBinding)
            {
                PriorityBinding oldPriorityBinding = (PriorityBinding)bindingBase;
                // Only these four settings exist at this level. Everything else lives in the child
                // bindings copied below.
                PriorityBinding newPriorityBinding = new PriorityBinding
                                                     {
                                                         BindingGroupName = oldPriorityBinding.BindingGroupName,
                                                         FallbackValue = oldPriorityBinding.FallbackValue,
                                                         StringFormat = oldPriorityBinding.StringFormat,
                                                         TargetNullValue = oldPriorityBinding.TargetNullValue
                                                     };
                foreach (BindingBase innerBinding in oldPriorityBinding.Bindings)
                {
                    newPriorityBinding.Bindings.Add(CloneBinding(innerBinding, source));
                }

                return newPriorityBinding;
            }
            // Reached for null or for any type that is none of the three handled kinds.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Mutates the given tree instead of copying it. A plain Binding gets the source, while a
        /// composite only forwards it to each child. Null or other types fall through all tests and
        /// nothing happens. WPF seals a binding once it is in use, after which setting Source
        /// throws InvalidOperationException. Copies produced by CloneBinding start unsealed.
        /// </summary>
        public static void SetSource(this BindingBase bindingBase, object source)
        {
            // These are independent ifs rather than else-ifs, but the three types do not derive
            // from one another, so at most one branch runs.
            if (bindingBase is Binding)
            {
                Binding binding = (Binding)bindingBase;
                binding.Source = source;
            }
            if (bindingBase is MultiBinding)
            {
                MultiBinding multiBinding = (MultiBinding)bindingBase;
                foreach (BindingBase innerBinding in multiBinding.Bindings)
                {
                    SetSource(innerBinding, source);
                }
            }
            if (bindingBase is PriorityBinding)
            {
                PriorityBinding priorityBinding = (PriorityBinding)bindingBase;
                foreach (BindingBase innerBinding in priorityBinding.Bindings)
                {
                    SetSource(innerBinding, source);
                }
            }
        }

        #endregion
    }
}
