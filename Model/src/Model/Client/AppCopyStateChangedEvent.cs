using GarsaVik.Client.Localization;

namespace Model.Client
{
    /// <summary>
    /// A copy of the terminal started, or changed its colour.
    /// </summary>
    public sealed class AppCopyStateChangedEvent : DomainEvent
    {
        public AppCopyStateChangedEvent(int processId, AppColor color, bool isColorChanged)
        {
            messagePosition = processId;
            optionsInstance = color;
            urlToken = isColorChanged;
        }

        public readonly int messagePosition;
        public readonly AppColor optionsInstance;
        public readonly bool urlToken;
    }
}
