/*
 * Argument error subtype for an out-of-range argument. It carries only the inherited name and
 * description, and the single-name constructor passes an empty description.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Errors
{
    [KnownType(typeof(ArgumentError))]
    [DataContract(IsReference = true)]
    public class ArgumentOutOfRangeError : ArgumentError
    {
        public ArgumentOutOfRangeError(string argumentName)
            : this(argumentName, string.Empty)
        {
        }      

        public ArgumentOutOfRangeError(string argumentName, string description)
            : base(argumentName, description)
        {
        }
        
    }
}
