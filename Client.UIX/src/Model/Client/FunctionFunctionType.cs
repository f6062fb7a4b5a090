using GarsaVik.Model.Client.Login.Enums;

namespace Model.Client
{
    /// <summary>
    /// A message for the user; warnings and errors sound unless the message keeps silent.
    /// </summary>
    public sealed class FunctionFunctionType : DomainEvent
    {
        public FunctionFunctionType(MessageType type, bool keepSilent)
        {
            Type = type;
            KeepSilent = keepSilent;
        }

        public MessageType Type { get; private set; }

        public bool KeepSilent { get; private set; }
    }
}
