/*
 * Declares an attribute usable on any target that carries a single Required flag. The
 * parameterless constructor chains to the bool one with true.
 */
using System;

namespace Client.Chart
{
    [AttributeUsage(
        AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        // ReSharper disable once MemberCanBePrivate.Global
        
        public LocalizationRequiredAttribute() : this(true)
        {
        }

        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        [UsedImplicitlyAttribute]
        public bool Required { get; private set; }

        #region object

        /// <summary>
        /// Two instances are equal when both are this attribute type and hold the same Required
        /// value. Null or any other type compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as LocalizationRequiredAttribute;
            if (other == null) return false;

            return other.Required == this.Required;
        }

        /// <summary>
        /// The hash comes from the base Attribute implementation.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

    }
}
