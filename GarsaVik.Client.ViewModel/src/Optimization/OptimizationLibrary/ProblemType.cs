/*
 * Chooses minimization or maximization; Minimization is an alias of Min, both zero.
 */
namespace GarsaVik.Client.ViewModel.Optimization.OptimizationLibrary
{
    public enum ProblemType
    {
        Min = 0,
        Max = 1,
        Minimization = Min
    }
}
