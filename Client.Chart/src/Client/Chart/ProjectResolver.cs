using System;

namespace Client.Chart
{
    /// <summary>
    /// Restricts where the marked attribute may apply, by listing allowed base types. It is applied
    /// to itself with Attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [ProjectResolver(typeof(Attribute))]
    public sealed class ProjectResolver : Attribute
    {
        public ProjectResolver(Type baseType)
        {
            BaseTypes = new Type[] { baseType };
        }

        public Type[] BaseTypes { get; private set; }
    }
}
