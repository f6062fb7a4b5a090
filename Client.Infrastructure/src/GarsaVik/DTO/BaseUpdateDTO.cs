/*
 * Serializable data contract base holding a list of changed field names, which is serialized first
 * because of DataMember Order 0.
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
        public BaseUpdateDTO()
        {
        }

        /// <summary>
        ///     Dirty field names
        /// </summary>
        [DataMember(Order = 0)]
        public List<string> DirtyFields { get; set; }
    }
}
