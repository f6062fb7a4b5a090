/*
 * Assembly-level attribute that may be applied many times, each instance naming one referenced
 * indicator.
 */
using System;

namespace GarsaVik.Model.Programming
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ReferenceIndicatorAttribute : Attribute
    {
        public ReferenceIndicatorAttribute(string indicatorName)
        {
            IndicatorName = indicatorName;
        }

        public string IndicatorName { get; set; }
    }
}
