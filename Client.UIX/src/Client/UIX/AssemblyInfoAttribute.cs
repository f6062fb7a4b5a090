using System;

namespace Client.UIX
{
    /// <summary>
    ///     Dummy class to simplify assembly info unit test.
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
