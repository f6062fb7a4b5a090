/*
 * Carries a list of field-name strings, serialized at Order 0 ahead of any ordered members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract]
    public class BaseUpdateDTO
    {
        [DataMember(Order = 0)]
        public List<string> DirtyFields { get; set; }
    }
}
