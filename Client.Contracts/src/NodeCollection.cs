/*
 * Holds an internal class with a null Instance and DirectionClient, four order directions. Each
 * direction has a LocalizableDescription whose key is DirectionClient_ followed by the member
 * name, with its text taken from the Resources type.
 */
using GarsaVik.Client.Contracts.ResourcesLocalization;
using GarsaVik.Client.Localization;

namespace Client.Contracts {
    internal sealed class NodeCollection {
        protected internal static readonly NodeCollection Instance;
    }
}

namespace GarsaVik.Client.Contracts.HistoryTrading {
    public enum DirectionClient {
        [LocalizableDescription("DirectionClient_BuyLimit", typeof(Resources), "")]
        BuyLimit,
        [LocalizableDescription("DirectionClient_BuyStop", typeof(Resources), "")]
        BuyStop,
        [LocalizableDescription("DirectionClient_SellLimit", typeof(Resources), "")]
        SellLimit,
        [LocalizableDescription("DirectionClient_SellStop", typeof(Resources), "")]
        SellStop
    }
}
