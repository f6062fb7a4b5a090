/*
 * Defines a serializable DomainException subtype for repository factory failures, whose
 * constructors each forward their arguments unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Model.Exceptions;

namespace GarsaVik.Model.DataAccess
{
    [Serializable]
    public class RepositoryFactoryException : DomainException
    {
        public RepositoryFactoryException()
        {
        }

        public RepositoryFactoryException(string versionList) : base(versionList)
        {
        }

        /// <summary>
        /// previousOutput becomes the inner exception that caused this one.
        /// </summary>
        public RepositoryFactoryException(string versionList, Exception previousOutput) : base(versionList, previousOutput)
        {
        }

        /// <summary>
        /// The serialization runtime calls this constructor when rebuilding the exception from
        /// stored data.
        /// </summary>
        protected RepositoryFactoryException(SerializationInfo versionList, StreamingContext previousOutput) : base(versionList, previousOutput)
        {
        }
    }
}
