/*
 * Attribute taking a string argument that its constructor does not keep.
 */
using System;
using System.Runtime.CompilerServices;
using Model;

namespace Model.Programming
{
    class AssemblyInfoAttribute:Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
}
