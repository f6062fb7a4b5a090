/*
 * Declares a contravariant handler, so an IEventHandler<object> can stand in where an
 * IEventHandler<string> is expected.
 */
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using System.Windows;

namespace Common.Tools
{
    public interface IEventHandler<in T>
    {
        void HandleEvent(T p0);
    }
}
