using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.ViewModel;
using GarsaVik.Model.Client.Log;
using Model;
using Model.Client;

namespace GarsaVik.Client.Components
{
    /// <summary>
    /// The names this part's files call members of other parts by, joined to the members that do
    /// the work.
    /// </summary>
    internal static class CallerNames
    {
        /// <summary>
        /// The name of the changed property.
        /// </summary>
        internal static string GetNormalizedPropertyName(this PropertyChangedEventArgs e)
        {
            return e.PropertyName;
        }

        /// <summary>
        /// The name of the property the expression reads, e.g. "GridLayout" for
        /// () => ViewModel.GridLayout.
        /// </summary>
        internal static string GetName<TSource, TProperty>(this TSource source, Expression<Func<TProperty>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }

        internal static bool TryExecute(this ICommand command, object parameter)
        {
            return command.ExecuteIfCan(parameter);
        }

        internal static T FindParent<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.FindVisualParent<T>();
        }

        internal static void Log(this ISystemLog log, LogEvent logEvent, object[] parameters)
        {
            log.WriteEvent(logEvent, parameters);
        }

        /// <summary>
        /// Runs the action on the synchronization context once the task has succeeded.
        /// </summary>
        internal static Task ContinueWithSynchronizationContext<T>(this Task<T> task, Action<Task<T>, object> onSucceeded, object state)
        {
            return task.FreeDatabase(onSucceeded, state);
        }

        /// <summary>
        /// Runs the action on the synchronization context once the task has failed.
        /// </summary>
        internal static Task ContinueWithSynchronizationContext<T>(this Task<T> task, Action<Task<T>> onFaulted)
        {
            return task.ClearSymbol(onFaulted);
        }

        /// <summary>
        /// The text as a title: its first letter in upper case.
        /// </summary>
        internal static string CreateTitle(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
        }
    }

    /// <summary>
    /// The text of the server error a failed trade request carries.
    /// </summary>
    internal static class ExceptionHelper
    {
        internal static string GetMessage(AggregateException exception)
        {
            return TextFileLayoutFunctionType.FreeComponent(exception);
        }
    }
}
