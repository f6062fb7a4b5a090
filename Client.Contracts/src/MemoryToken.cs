using System;
using System.Runtime.Serialization;

namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class MemoryToken {
        protected internal static readonly MemoryToken Instance;
    }
}

namespace GarsaVik.Client.Contracts.UserSetting.Model {
    /// <summary>
    /// Serialized flags enum. DataContract writes enum values by member name, so renaming a member,
    /// including Conncet, breaks previously saved settings.
    /// </summary>
    [Flags]
    [DataContract]
    public enum SoundsUser {
        [EnumMember]
        Disconnect = 1,
        [EnumMember]
        Conncet = 2,
        [EnumMember]
        Update = 4,
        [EnumMember]
        ChangeAccount = 8,
        [EnumMember]
        Error = 16,
        [EnumMember]
        SystemInfo = 32,
        [EnumMember]
        ActionOrder = 64,
        /// <summary>
        /// Bit 128 is unused, so a new sound can take it without shifting any other value.
        /// </summary>
        [EnumMember]
        MarginCall = 256,
        [EnumMember]
        TrailingStop = 512,
        [EnumMember]
        General = 1024,
        [EnumMember]
        Role = 2048,
        // Names the sound player calls; they are no EnumMembers, so saved settings keep the names above.
        Connect = Conncet,
        OrderAction = ActionOrder,
        SystemAlert = SystemInfo,
        // The alerts that part 011 raises before its confirmations and at the end of a test.
        Question = SystemInfo, Indicators = SystemInfo, VaSemesterEnd = SystemInfo, TestingFinished = SystemInfo
    }
}
