/*
 * Three tool states with implicit values: Exists is 0, NotExists 1, None 2.
 */
namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    public enum ToolState
    {
        Exists,
        NotExists,
        None,
    }
}
