/*
 * Data-contract record of an invalid argument, holding its name and a description. Both values are
 * set only through constructors, because the setters are private.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Errors
{
    [DataContract(IsReference = true)]
    public class ArgumentError
    {
        /// <summary>
        /// Sets Description to an empty string rather than null.
        /// </summary>
        public ArgumentError(string argumentName)
            : this(argumentName, string.Empty)
        {
        }

        public ArgumentError(string argumentName, string description)
        {
            ArgumentName = argumentName;
            Description = description;
        }

        [DataMember]
        public string ArgumentName { get; private set; }

        [DataMember]
        public string Description { get; private set; }


    }
}
