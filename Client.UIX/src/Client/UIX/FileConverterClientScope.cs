using Client.Contracts;

namespace Client.UIX
{
    /// <summary>
    /// The order management of the programming workspace; the main window hands it on as its
    /// order management while that workspace is open.
    /// </summary>
    public interface FileConverterClientScope : IWindowOrderManagement
    {
    }
}
