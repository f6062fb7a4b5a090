/*
 * An attribute type whose only constructor takes a string and does nothing with it.
 */
using System;

namespace Common.NormeRix
{
    internal class AssemblyInfoAttribute : Attribute { public AssemblyInfoAttribute(string str) { } }
}
