using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Common.Tools;

namespace GarsaVik.Common.Tools.Exceptions
{
    /// <summary>
    /// Исключительная ситуация, когда одному из методов была передана
    /// неверная ID сущности
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class WrongObjectIDException : ArgumentOutOfRangeException
    { 
        /// <summary>
        /// Initializes a new instance of the WrongObjectIDException class.
        /// </summary>
        public WrongObjectIDException()
            : base( "", StoreConverterClientScope.FreeDatabase(3700) )
        { }
        
        /// <summary>
        /// Initializes a new instance of the WrongObjectIDException class.
        /// </summary>
        public WrongObjectIDException(Guid ID, Type ObjectType)
            : base( string.Format( StoreConverterClientScope.FreeDatabase(3779), ID ) )
        {
            // Only this constructor sets ID and ObjectType; the others leave ID as Guid.Empty and
            // ObjectType as null.
            this.ID = ID;
            this.ObjectType = ObjectType;
        }

        /// <summary>
        /// Initializes a new instance of the WrongObjectIDException class
        /// with a specified error message.
        /// </summary>
        public WrongObjectIDException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the WrongObjectIDException class
        /// with a specified error message and a reference to the inner exception
        /// that is the cause of this exception.
        /// </summary>
        public WrongObjectIDException(string message, Exception innerException)
            : base( message, innerException )
        { }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        public WrongObjectIDException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

		/// <summary>
		/// ID объекта
		/// </summary>
		[ DataMember ]
		public Guid ID { get; private set; }

		/// <summary>
		/// Тип объекта, где возникла ошибка
		/// </summary>
		[ DataMember ]
		public Type ObjectType { get; private set; }
    } // WrongObjectIDException
} // namespace GarsaVik.Common.Tools.Exceptions
