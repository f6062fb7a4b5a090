namespace GarsaVik.Model
{
    using System;

    using global::Model;

    /// <summary>
    /// Marshallable implementation of an Entity, identified by an Id that must be given on construction.
    /// </summary>
    public abstract class MarshallableEntity : Marshallable, IHaveMetadata, IEquatable<MarshallableEntity>
    {
        /// <summary>
        /// Basic constructor to be used when inheriting from this class.
        /// </summary>
        protected MarshallableEntity(Guid id)
        {
            // Guid.Empty is rejected so every entity carries a real identity for equality and
            // hashing.
            if (id == default(Guid)) { throw new ArgumentException("Identity must not be a default value", "id"); }
            Id = id;
        }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        public Guid Id { get; protected set; }

        /// <inheritdoc />
        public bool Equals(MarshallableEntity other)
        {
            // Equality is by Id alone, so entities of different derived types with the same Id
            // compare equal.
            return this == other;
        }

        /// <inheritdoc />
        public override bool Equals(object other)
        {
            var base1 = other as MarshallableEntity;
            // Non-entities become null here and so compare unequal to this instance.
            return Equals(base1);
        }

        /// <inheritdoc />
        public static bool operator ==(MarshallableEntity base1, MarshallableEntity base2)
        {
            if (ReferenceEquals(base1, null) && ReferenceEquals(base2, null))
            {
                return true;
            }

            if (ReferenceEquals(base1, null) || ReferenceEquals(base2, null))
            {
                return false;
            }

            return base1.Id == base2.Id;
        }

        /// <inheritdoc />
        public static bool operator !=(MarshallableEntity base1, MarshallableEntity base2)
        {
            return !(base1 == base2);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash uses only Id, matching the equality above.
            return Id.GetHashCode();
        }
    }
}
