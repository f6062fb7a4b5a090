/*
 * Exception for a wrong session identifier that carries a replacement identifier in NewSessionID,
 * which survives binary serialization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Tools.Session
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class WrongSessionIDException : Exception
    {
        #region Constructors

        /// <summary>
        /// Leaves NewSessionID at zero and the message at its default.
        /// </summary>
        public WrongSessionIDException() {}

        public WrongSessionIDException(int newSessionID)
            : base("Wrong session identifier")
        {
            NewSessionID = newSessionID;
        }

        public WrongSessionIDException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData, or deserialization fails for
            // the missing value.
            NewSessionID = info.GetInt32("newSessionID");
        }
        #endregion

        public override void GetObjectData(SerializationInfo info,StreamingContext context)
        {
            base.GetObjectData(info,context);
            info.AddValue("newSessionID",NewSessionID);
        }

        #region Properties
        public int NewSessionID { get; private set; }

        #endregion
    }
}
