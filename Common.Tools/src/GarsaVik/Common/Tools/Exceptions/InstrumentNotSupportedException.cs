/*
 * Defines a serializable, COM-visible exception whose constructors only pass their arguments to
 * the matching base Exception constructors.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Tools.Exceptions
{
    /// <summary>
    /// With ClassInterfaceType.None, COM gets no generated class interface, only the interfaces the
    /// type implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    [Serializable]
    public class InstrumentNotSupportedException : Exception
    {
        public InstrumentNotSupportedException()
            : base()
        { }

        public InstrumentNotSupportedException(string versionList)
            : base(versionList)
        { }

        public InstrumentNotSupportedException(string versionList, Exception previousOutput)
            : base(versionList, previousOutput)
        { }

        /// <summary>
        /// Lets serialized instances be rebuilt; versionList supplies the stored data and
        /// previousOutput the streaming context.
        /// </summary>
        public InstrumentNotSupportedException(SerializationInfo versionList, StreamingContext previousOutput)
            : base(versionList, previousOutput)
        { }
    }
}
