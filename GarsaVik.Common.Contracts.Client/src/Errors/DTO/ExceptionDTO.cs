/*
 * Serializable copy of a server exception's message and ID. The parameterless constructor leaves
 * both unset, while the other constructor reads them from the exception.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Errors.DTO
{
    [DataContract(IsReference = true)]
    public class ExceptionDTO 
    {
        public ExceptionDTO()
        {

        }

        public ExceptionDTO(ServerException exception)
        {
            Message = exception.Message;
            ID = exception.ID;
        }

        [DataMember]
        public string Message { get; private set; }                

        [DataMember]
        public System.Guid ID { get; private set; }
    }
}
