using GarsaVik.DTO;
using Proxy.Api.Common.DTO;
using Proxy.Api.Ouotes.DTO;
using ProtoBuf.Meta;

namespace Proxy.Api.Ouotes
{
    ///<summary>
    /// Регистрация классов для бинарной сериализации сообщений между клиентом и aggregation service
    ///</summary>
    public static class SerializationManager
    {
        ///<summary>
        /// Мы не сорим регистрациями во время создания типа.
        /// Вызов выполняется один раз при загрузке проксей.
        ///</summary>
        public static void Initialize()
        {
            // Subtype tags 101 to 116 go into the binary stream, so client and service must
            // register the same numbers. Renumbering or reusing one breaks decoding of existing
            // messages. Adding the same type to the default model twice is not supported, so call
            // this only once.
            RuntimeTypeModel.Default.Add(typeof (BaseObject), true)
                .AddSubType(101, typeof (Quote))
                .AddSubType(102, typeof (EtalonQuote))
                .AddSubType(103, typeof (QuoteCub))
                .AddSubType(104, typeof (StorageData))
                .AddSubType(105, typeof (CommonQuoteDTO))
                .AddSubType(106, typeof (EtalonQuoteDTO))
                .AddSubType(107, typeof (MarketDepthCub));
            RuntimeTypeModel.Default.Add(typeof (NotificationDTO), true)
                .AddSubType(108, typeof (NotificationBaseDTO));
            RuntimeTypeModel.Default.Add(typeof (NotificationBaseDTO), true)
                .AddSubType(109, typeof (NotificationSwapDTO))
                .AddSubType(110, typeof (NotificationReportStateChanged))
                .AddSubType(111, typeof (NotificationPositionsDTO))
                .AddSubType(112, typeof (NotificationTradeConditionsDTO))
                .AddSubType(113, typeof (NotificationBarsDTO))
                .AddSubType(114, typeof (NotificationBalanceDTO))
                .AddSubType(115, typeof (NotificationAccountDTO))
                .AddSubType(116, typeof (NotificationUpdateDTO));
        }
    }
}
