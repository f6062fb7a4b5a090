using System.Collections.Generic;
using GarsaVik.Client.Localization;

namespace Model.Client
{
    /// <summary>
    /// The colours still free for copies of the terminal changed, and whether a copy closed.
    /// </summary>
    public sealed class AvailableColorsChangedEvent : DomainEvent
    {
        public AvailableColorsChangedEvent(List<AppColor> freeColors, bool isCopyClosed)
        {
            propStoreEnabled = freeColors;
            fontID = isCopyClosed;
        }

        public readonly List<AppColor> propStoreEnabled;
        public readonly bool fontID;
    }
}
