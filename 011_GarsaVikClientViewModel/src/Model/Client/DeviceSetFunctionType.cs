using GarsaVik.Model.Client.Trade;

namespace Model.Client
{
    /// <summary>
    /// A position of the trade account was modified, published on the account's channel.
    /// </summary>
    public sealed class DeviceSetFunctionType : PathScopeFunctionType
    {
        public DeviceSetFunctionType(AspectContextFunctionType position, ModificationType type)
        {
            Position = position;
            Type = type;
        }

        public AspectContextFunctionType Position { get; private set; }

        public ModificationType Type { get; private set; }
    }
}
