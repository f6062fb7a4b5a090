namespace GarsaVik.Common.UI.Windows.Dialogs.Interfaces
{
    /// <summary>
    /// Window captions that are not in the resources.
    /// </summary>
    internal static class AppCaptions
    {
        public const string Testing = "Тестирование";
    }
}
