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
            // Subtype tags 101 to 107 go into the binary stream, so client and service must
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
        }
    }
}
