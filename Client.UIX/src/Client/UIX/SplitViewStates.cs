/*
 * Bundles two view states with the WPF Grid that holds them as a read-only value; the constructor
 * only assigns the three fields.
 */
using System.Windows.Controls;
using GarsaVik.Client.Contracts;

namespace Client.UIX
{
    internal struct SplitViewStates
    {
        public readonly IViewState First;
        public readonly IViewState Second;
        public readonly Grid Grid;

        public SplitViewStates(IViewState first, IViewState second, Grid grid)
        {
            First = first;
            Grid = grid;
            Second = second;
        }
    }
}
