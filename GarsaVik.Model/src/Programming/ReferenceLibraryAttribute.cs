/*
 * Assembly-level attribute that may be applied many times, each instance naming one referenced
 * library.
 */
using System;

namespace GarsaVik.Model.Programming
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ReferenceLibraryAttribute : Attribute
    {
        public ReferenceLibraryAttribute(string libraryName)
        {
            LibraryName = libraryName;
        }
        public string LibraryName { get; set; }
    }
}
