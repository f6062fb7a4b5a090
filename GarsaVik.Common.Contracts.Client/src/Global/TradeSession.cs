/*
 * Represents one trading-session window as an immutable start and end time. It is serializable
 * both as a data contract and through the binary formatter. The constructor rejects reversed
 * bounds and any DateTime whose Kind is not Unspecified. Equality compares both bounds by value.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Global
{
    [DataContract]
    [Serializable]
    [DebuggerDisplay( "'{StartTime}' - '{EndTime}'" )]
    public class TradeSession
    {
        #region Constructors

        /// <summary>
        /// When endTime equals startTime, no exception is thrown, so zero-length sessions are
        /// accepted.
        /// </summary>
        public TradeSession( DateTime startTime, DateTime endTime )
        {
            if ( endTime < startTime )
                throw new ArgumentOutOfRangeException( "endTime" );

            // Values from DateTime.Now (Local) or DateTime.UtcNow (Utc) are rejected here.
            if ( startTime.Kind != System.DateTimeKind.Unspecified )
                throw new ArgumentException( "startTime" );

            if ( endTime.Kind != System.DateTimeKind.Unspecified )
                throw new ArgumentException( "endTime" );

            StartTime = startTime;
            EndTime = endTime;
        }

        #endregion

        [DataMember]
        public DateTime StartTime { get; private set; }
        [DataMember]
        public DateTime EndTime { get; private set; }

        #region Equality

        public override bool Equals( object obj )
        {
            if ( ReferenceEquals( null, obj ) )
                return false;

            if ( ReferenceEquals( this, obj ) )
                return true;

            // Subclass instances are never equal to a TradeSession.
            if ( obj.GetType() != typeof ( TradeSession ) )
                return false;

            return Equals( ( TradeSession ) obj );
        }

        public bool Equals( TradeSession other )
        {
            if ( ReferenceEquals( null, other ) )
                return false;

            if ( ReferenceEquals( this, other ) )
                return true;

            // DateTime.Equals compares ticks only, so Kind does not affect the result.
            return other.StartTime.Equals( StartTime ) && other.EndTime.Equals( EndTime );
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this computes (StartTime hash * 397) ^
            // EndTime hash.
            return StartTime.GetHashCode() * 397 ^ EndTime.GetHashCode();
        }

        #endregion //Equality
    }
}
