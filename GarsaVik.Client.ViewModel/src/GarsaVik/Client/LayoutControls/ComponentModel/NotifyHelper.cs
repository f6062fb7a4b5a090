using System;
using System.Linq.Expressions;

namespace GarsaVik.Client.LayoutControls.ComponentModel
{
    /// <summary>
    /// The name of a property, taken from an expression, for change notifications.
    /// </summary>
    public static class NotifyHelper
    {
        public static string Name<T>(Expression<Func<T, object>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
