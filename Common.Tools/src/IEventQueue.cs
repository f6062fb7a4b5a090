/*
 * Queue contract whose SortProcess returns success and hands back one item through its out
 * parameter.
 */
namespace Common.Tools
{
    using System.ComponentModel.Composition;

    public interface IEventQueue<T>
    {
        bool ClearSymbol(T p0);
        bool SortProcess(out T p0);
        bool ShowResource();
    }
}
