using System;

namespace GarsaVik.Model.Metadata
{
    /// <summary>
    /// Tells whether a member is offered to script authors by Intellisense.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class IntellisenseAttribute : Attribute
    {
        public IntellisenseAttribute(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; private set; }
    }
}
