/*
 * Argument error subtype for a null argument. It adds no members, so only its serialized type
 * tells it apart from the base error.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Errors
{
    [KnownType(typeof(ArgumentError))]
    [DataContract(IsReference = true)]
    public class ArgumentNullError : ArgumentError
    {
        public ArgumentNullError(string argumentName)
            : this(argumentName, string.Empty)
        {
        }

        public ArgumentNullError(string argumentName, string description)
            : base(argumentName, description)
        {
        }
    }
}
