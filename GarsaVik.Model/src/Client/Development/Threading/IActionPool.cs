using System;

namespace GarsaVik.Model.Client.Development.Threading
{
    /// <summary>
    /// Runs queued actions; false means the action was not accepted.
    /// </summary>
    public interface IActionPool
    {
        Boolean Queue(Action action);
    }
}
