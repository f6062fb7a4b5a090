using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// Property-change helpers for view models: the name of a property from an expression, and a
    /// handler that is called for one property only.
    /// </summary>
    internal static class ViewModelExtension
    {
        public static string GetNameFromExpression<T>(Expression<Func<T>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }

        public static void RegisterPropertyChangedHandler(this INotifyPropertyChanged source, PropertyChangedEventHandler handler, string propertyName)
        {
            source.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == propertyName)
                {
                    handler(sender, e);
                }
            };
        }
    }
}
