using System.Windows;

namespace GarsaVik.Client.GFX.Data
{
    /// <summary>
    /// Element whose properties VirtualBinding binds to paths under its own DataContext.
    /// </summary>
    public class VirtualDataContextProvider : FrameworkContentElement
    {
    }
}
