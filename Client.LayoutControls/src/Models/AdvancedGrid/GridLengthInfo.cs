/*
 * A data-contract struct that stores a GridLength as its unit type and numeric value so it can be
 * serialized, rebuilds the GridLength on read, and converts implicitly to GridLength.
 */
using System.Runtime.Serialization;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Models.AdvancedGrid
{
    [DataContract]
    public struct GridLengthInfo
    {
        [DataMember] private GridUnitType _gridUnitType;
        [DataMember] private double _value;

        public GridLengthInfo(GridLength value)
        {
            // Assigning a default instance first gives every field a value, which a struct
            // constructor needs before it can call the Length setter.
            this = new GridLengthInfo();

            Length = value;
        }

        public GridLength Length
        {
            get { return new GridLength(_value, _gridUnitType); }
            set
            {
                _gridUnitType = value.GridUnitType;
                _value = value.Value;
            }
        }

        public static implicit operator GridLength(GridLengthInfo obj)
        {
            return obj.Length;
        }
    }
}
