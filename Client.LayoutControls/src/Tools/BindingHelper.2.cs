/*
 * Makes separate copies of WPF bindings and points existing ones at a new source object. It
 * handles Binding, MultiBinding and PriorityBinding. Both methods walk the same tree: a Binding is
 * a leaf, and the two composite kinds recurse into their child bindings, so a source given at the
 * top reaches every leaf. CloneBinding builds new objects and leaves its input untouched, while
 * SetSource changes the input and its children in place.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class BindingHelper
    {
        /// <summary>
        /// Builds a fresh object instead of changing the input, because WPF seals a binding once it
        /// has been applied and then refuses further changes; a new copy can take a new Source and
        /// be applied elsewhere. Any BindingBase other than the three handled kinds ends in
        /// NotSupportedException.
        /// </summary>
        public static BindingBase CloneBinding(this BindingBase bindingBase, object source = null)
        {
            var binding = bindingBase as Binding;
            if (binding != null)
            {
                PropertyPath path = null;
                if (binding.Path != null)
                {
                    path = binding.Path;
                }
                // Source always comes from the argument, never from the original, and ElementName
                // and RelativeSource are not in the copied list, so the clone drops those source
                // settings. The Path, converter and other reference values are the same instances
                // the original uses.
                var clone = new Binding
                {
                    Source = source,
                    AsyncState = binding.AsyncState,
                    BindingGroupName = binding.BindingGroupName,
                    BindsDirectlyToSource = binding.BindsDirectlyToSource,
                    Converter = binding.Converter,
                    ConverterCulture = binding.ConverterCulture,
                    ConverterParameter = binding.ConverterParameter,
                    FallbackValue = binding.FallbackValue,
                    IsAsync = binding.IsAsync,
                    Mode = binding.Mode,
                    NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated,
                    NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated,
                    NotifyOnValidationError = binding.NotifyOnValidationError,
                    Path = path,
                    StringFormat = binding.StringFormat,
                    TargetNullValue = binding.TargetNullValue,
                    UpdateSourceExceptionFilter = binding.UpdateSourceExceptionFilter,
                    UpdateSourceTrigger = binding.UpdateSourceTrigger,
                    ValidatesOnDataErrors = binding.ValidatesOnDataErrors,
                    ValidatesOnExceptions = binding.ValidatesOnExceptions,
                    XPath = binding.XPath
                };
                // Rules are added by reference, so the clone and the original share each
                // ValidationRule instance.
                foreach (var rule in binding.ValidationRules)
                {
                    clone.ValidationRules.Add(rule);
                }
                return clone;
            }
            var multiBinding = bindingBase as MultiBinding;
            if (multiBinding != null)
            {
                // A MultiBinding gets no Source of its own; the source is handed down to each
                // child clone instead.
                var clone = new MultiBinding
                {
                    BindingGroupName = multiBinding.BindingGroupName,
                    Converter = multiBinding.Converter,
                    ConverterCulture = multiBinding.ConverterCulture,
                    ConverterParameter = multiBinding.ConverterParameter,
                    FallbackValue = multiBinding.FallbackValue,
                    Mode = multiBinding.Mode,
                    NotifyOnSourceUpdated = multiBinding.NotifyOnSourceUpdated,
                    NotifyOnTargetUpdated = multiBinding.NotifyOnTargetUpdated,
                    NotifyOnValidationError = multiBinding.NotifyOnValidationError,
                    StringFormat = multiBinding.StringFormat,
                    TargetNullValue = multiBinding.TargetNullValue,
                    UpdateSourceExceptionFilter = multiBinding.UpdateSourceExceptionFilter,
                    UpdateSourceTrigger = multiBinding.UpdateSourceTrigger,
                    ValidatesOnDataErrors = multiBinding.ValidatesOnDataErrors,
                    ValidatesOnExceptions = multiBinding.ValidatesOnExceptions
                };
                foreach (var rule in multiBinding.ValidationRules)
                {
                    clone.ValidationRules.Add(rule);
                }
                // Children are cloned recursively, so nested composites are copied to any depth
                // and every leaf Binding gets the same source.
                foreach (var b in multiBinding.Bindings)
                {
                    clone.Bindings.Add(b.CloneBinding(source));
                }
                return clone;
            }
            var priorityBinding = bindingBase as PriorityBinding;
            if (priorityBinding != null)
            {
                // Only these four settings carry over for a PriorityBinding; all others on the
                // clone keep their defaults.
                var clone = new PriorityBinding
                {
                    BindingGroupName = priorityBinding.BindingGroupName,
                    FallbackValue = priorityBinding.FallbackValue,
                    StringFormat = priorityBinding.StringFormat,
                    TargetNullValue = priorityBinding.TargetNullValue
                };
                foreach (var b in priorityBinding.Bindings)
                {
                    clone.Bindings.Add(b.CloneBinding(source));
                }

                return clone;
            }

            throw new NotSupportedException("Failed to clone binding");
        }

        /// <summary>
        /// Changes the given binding in place: a Binding takes the new Source directly, and a
        /// composite passes it to each child recursively. A binding is only one of the three kinds,
        /// so at most one branch runs, and any other BindingBase is left unchanged without an
        /// error.
        /// </summary>
        public static void SetSource(this BindingBase bindingBase, object source)
        {
            var binding = bindingBase as Binding;
            if (binding != null)
            {
                binding.Source = source;
            }
            var multiBinding = bindingBase as MultiBinding;
            if (multiBinding != null)
            {
                foreach (var b in multiBinding.Bindings)
                {
                    b.SetSource(source);
                }
            }
            var priorityBinding = bindingBase as PriorityBinding;
            if (priorityBinding != null)
            {
                foreach (var b in priorityBinding.Bindings)
                {
                    b.SetSource(source);
                }
            }
        }
    }
}
