using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.DTO;

namespace GarsaVik.Common.Contracts.Client.DTO.Signals
{
    /// <summary>
    /// Contract of signal for sound notification.
    /// </summary>
    [DebuggerDisplay("{ID}")]
    [DataContract(IsReference = false, Name = "signalsound", Namespace = "signals")]
    public class SignalSoundDTO : SignalBaseDTO
    {
        /// <summary>
        /// Wire name "signalsound" in namespace "signals" is fixed, so renaming the class keeps the
        /// contract unchanged.
        /// </summary>
        private SoundType _typeOfSound;        
        private int _maximumRepetition;
        private int _timeout;

        /// <summary>
        /// DataMember for Type of sound to player.
        /// </summary>
        [DataMember(Order = 9)]
        public SoundType TypeOfSound
        {
            get { return _typeOfSound; }

            set { _typeOfSound = value; }
        }

        /// <summary>
        /// DataMember for Number of repetition.
        /// </summary>
        [DataMember(Order = 10)]
        public int MaximumRepetition
        {
            get { return _maximumRepetition; }

            set { _maximumRepetition = value; }
        }

        /// <summary>
        /// DataMember for Time between playing sound.
        /// </summary>
        [DataMember(Order = 11)]
        public int Timeout
        {
            get { return _timeout; }

            set { _timeout = value; }
        }

        /// <summary>
        /// Hides object.GetType only when called through this static type; a call through a base
        /// reference still resolves to the runtime method.
        /// </summary>
        public new Type GetType()
        {
            return typeof(SignalSoundDTO);
        }
    }
}
