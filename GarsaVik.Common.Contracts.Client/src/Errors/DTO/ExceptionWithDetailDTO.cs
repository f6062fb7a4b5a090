/*
 * Serializable form of an ExceptionWithDetail that passes the exception to ExceptionDTO and copies
 * its typed Detail; IsReference makes the serializer keep shared object references instead of
 * writing duplicate copies.
 */
namespace GarsaVik.Common.Contracts.Client.Errors.DTO
{
    using System.Runtime.Serialization;

    [DataContract(IsReference = true)]
    [KnownType(typeof(ExceptionDTO))]
    public class ExceptionWithDetailDTO<TDetail> : ExceptionDTO
    {
        public ExceptionWithDetailDTO()
        {
        }

        /// <param name="exception">Exception to build the DTO from.</param>
        public ExceptionWithDetailDTO(ExceptionWithDetail<TDetail> exception)
            : base(exception)
        {
            this.Detail = exception.Detail;
        }

        [DataMember]
        public TDetail Detail { get; private set; }
    }
}
