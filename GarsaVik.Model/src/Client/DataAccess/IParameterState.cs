namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// Saved state of a parameter, plain or for optimization.
    /// </summary>
    public interface IParameterState
    {
    }
}
