/*
 * Declares an empty sealed class with a constructor that does nothing.
 */
namespace Client.Components
{
    using System.ComponentModel.Composition;
    using System.Collections.Concurrent;


    public sealed class SolutionConverter
    {
        public SolutionConverter()
        {
        }
    }
}
