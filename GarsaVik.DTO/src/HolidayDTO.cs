/*
 * Holds a span as Start and End DateTime values, serialized in that order.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public class HolidayDTO
    {
        [DataMember(Order = 1)]
        public DateTime Start { get; set; }

        [DataMember(Order = 2)]
        public DateTime End { get; set; }
    }
}
