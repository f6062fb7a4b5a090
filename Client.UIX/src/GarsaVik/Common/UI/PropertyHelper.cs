using System;
using System.Linq.Expressions;

namespace GarsaVik.Common.UI.Wpf
{
    /// <summary>
    /// Names of members taken from expressions, for comparing with PropertyChanged names.
    /// </summary>
    public static class PropertyHelper
    {
        public static class Member<T>
        {
            public static string Name<TValue>(Expression<Func<T, TValue>> member)
            {
                var body = member.Body is UnaryExpression unary ? unary.Operand : member.Body;
                return ((MemberExpression)body).Member.Name;
            }
        }
    }
}
