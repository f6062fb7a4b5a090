using GarsaVik.Model.Client.DataAccess;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// Reads and sets the state of an object whose state interface is implemented explicitly.
    /// </summary>
    public static class StatefulExtensions
    {
        public static TState GetState<TState>(this IStateful<TState> stateful)
        {
            return stateful.GetState();
        }

        public static void SetState<TState>(this IStateful<TState> stateful, TState state)
        {
            stateful.SetState(state);
        }
    }
}
