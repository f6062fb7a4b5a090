/*
 * Describes an error about one entity as a serializable contract holding the entity's type name,
 * its key and a caller-supplied format string from which the message text is built; EntityNotFound
 * is the concrete not-found variant and takes the same arguments.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Resources;

namespace GarsaVik.Common.Contracts.Client.Errors
{
    [DataContract]
    public abstract class EntityError<TKey>
    {
        protected EntityError(Type type, TKey entityID, string messageFormat)
        {
            // A null or empty format is rejected with ArgumentNullException, so ToString has a
            // format to apply.
            if (string.IsNullOrEmpty(messageFormat)) throw new ArgumentNullException("messageFormat");

            EntityTypeName = LocalizableStrings.GetLocalizedTypeName(type);
            EntityID = entityID;
            MessageFormat = messageFormat;
        }

        #region Properties

        [DataMember]
        public string EntityTypeName { get; private set; }

        [DataMember]
        public TKey EntityID { get; private set; }

        [DataMember]
        public string MessageFormat { get; private set; }

        #endregion Properties

        public override string ToString()
        {
            // Placeholder {0} receives the type name and {1} the key: the format "{0} {1} was not
            // found" with type Order and ID 42 gives "Order 42 was not found".
            return string.Format(MessageFormat, EntityTypeName, EntityID);
        }
    }

    [DataContract]
    public class EntityNotFound<TKey> : EntityError<TKey>
    {
        public EntityNotFound(Type type, TKey entityID, string messageFormat)
            : base(type, entityID, messageFormat)
        {
        }
    }
}
