/*
 * Internal class holding only a static readonly Instance without an initializer.
 */
namespace Client.Contracts {
    internal sealed class SolutionList {
        protected internal static readonly SolutionList Instance;
    }
}
