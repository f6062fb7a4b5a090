/*
 * Marker attribute whose constructor accepts one string and discards it.
 */
using System;

namespace Client.Infrastructure
{
    internal class AssemblyInfoAttribute : Attribute
    {
        // Constructor
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
