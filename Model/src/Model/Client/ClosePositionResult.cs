using System;
using GarsaVik.Model.Exceptions;

namespace Model.Client
{
    /// <summary>
    /// Result of closing one position in a close-many request: the position, or only its id when
    /// the server sent no orders, and the server's error.
    /// </summary>
    public sealed class ClosePositionResult
    {
        public ClosePositionResult(Guid positionId, ServerErrorCode error)
        {
            PositionId = positionId;
            Error = error;
        }

        public ClosePositionResult(ClientPosition position, ServerErrorCode error)
            : this(position.Id, error)
        {
            Position = position;
        }

        public Guid PositionId { get; }

        public ClientPosition Position { get; }

        public ServerErrorCode Error { get; }

        /// <summary>
        /// <see cref="Error"/> under the name the callers use.
        /// </summary>
        public ServerErrorCode ErrorCode => Error;
    }
}
