using System;

namespace Model
{
    /// <summary>
    /// Base of the domain entities: an identity given on construction and a timestamp token.
    /// </summary>
    public abstract class DomainEntity : IIdentifiable, DomainServiceFunctionType
    {
        protected DomainEntity(Guid id, byte[] timestamp = null)
        {
            Id = id;
            Timestamp = timestamp;
        }

        public Guid Id { get; protected set; }

        public byte[] Timestamp { get; set; }

        /// <summary>
        /// A new identity for an entity.
        /// </summary>
        public static Guid CheckNode()
        {
            return Guid.NewGuid();
        }

        /// <summary>
        /// Entities are equal when both are null or both have the same Id.
        /// </summary>
        public static bool AreEqual(DomainEntity left, DomainEntity right)
        {
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return ReferenceEquals(left, right);
            }
            return left.Id == right.Id;
        }

        /// <summary>
        /// The same for programs of a repository: equal when both are null or both have the same Id.
        /// </summary>
        public static bool AreEqual(global::Model.Client.ProgramBinary left, global::Model.Client.ProgramBinary right)
        {
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return ReferenceEquals(left, right);
            }
            return left.Id == right.Id;
        }

        public static bool AreNotEqual(DomainEntity left, DomainEntity right)
        {
            return !AreEqual(left, right);
        }
    }
}
