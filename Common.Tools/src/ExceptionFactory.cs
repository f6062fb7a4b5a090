/*
 * Builds `ExceptionWithDetail` exceptions whose message is the description of the error code that
 * `ErrorCodes` maps the error to. Callers can supply format arguments and an inner exception. It
 * also provides entity lookups that throw an `EntityNotFound` detail when the entity is absent.
 */
using System;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Global.Trade;
using GarsaVik.Common.Contracts.Client.Resources;
using GarsaVik.Common.Tools.Exceptions;

namespace Common.Tools
{
	public static class ExceptionFactory
	{
		public static string GetErrorText<TError>( TError error )
		{
			// The error is boxed to `object` so that any `TError`, including value types, goes
			// through one lookup.
			return ErrorCodes.GetCode( (object)error ).GetDescription();
		}

		public static ExceptionWithDetail<TError> CreateException<TError>( TError error, Exception innerException = null ) 
		{
			// A call with just an error and an `Exception` binds to this overload rather than the
			// `params` one, so the exception becomes the inner exception, not a format argument.
			return new ExceptionWithDetail<TError>( error, GetErrorText( error ), innerException );
		}

		public static ExceptionWithDetail<TError> CreateException<TError>( TError error, params object[] args )
		{
			// The description acts as a format string; `string.Format` throws `FormatException` if
			// it refers to more arguments than are passed.
			return new ExceptionWithDetail<TError>( error, string.Format( GetErrorText( error ), args ), null );
		}

		public static ExceptionWithDetail<TError> CreateException<TError>( TError error, Exception innerException, params object[] args )
		{
			return new ExceptionWithDetail<TError>( error, string.Format( GetErrorText( error ), args ), innerException );
		}

		#region SecurityErrors

		public static ExceptionWithDetail<SecurityError> AccountIsLocked( IAccount account )
		{
			// The account number and ID fill the description's first two placeholders, and the
			// resulting reason is also the exception message.
			var error = new SecurityError( string.Format( SecurityErrorCode.AccountIsLocked.GetDescription(), account.Number.ToString(), account.ID ) );
			return new ExceptionWithDetail<SecurityError>( error, error.Reason, null );
		}

		#endregion

		#region GetHistory

		public static TEntity GetEntity<TEntity>( TryGetEntity<TEntity> tryGetEntity, Guid entityID )
			where TEntity : class
		{
			TEntity entity;
			if( tryGetEntity( entityID, out entity ) )
				return entity;

			// `ExceptionByGuid` returns the exception rather than throwing it, so callers, this
			// line included, write `throw` themselves.
			throw ExceptionByGuid<TEntity, Guid>( entityID );
		}

		public static Exception ExceptionByGuid<TEntity, TKey>( TKey entityID )
		{
			var error = new EntityNotFound<TKey>( typeof( TEntity ), entityID, SecurityErrorCode.NotFound.GetDescription() );
			return new ExceptionWithDetail<EntityNotFound<TKey>>( error, error.ToString(), null );
		} // ExceptionByGuid

		public static TEntity GetEntity<TEntity>( Func<Guid, TEntity> getEntity, Guid entityID )
			where TEntity : class
		{
			// The lambda stores the lookup result and reports `true` only when it is non-null. For
			// example, if `getEntity(id)` returns null, `GetEntity` throws the not-found
			// exception.
			TryGetEntity<TEntity> tryGetEntity = ( Guid id, out TEntity entity ) => ( ( entity = getEntity( id ) ) != null );
			return GetEntity( tryGetEntity, entityID );
		} // GetEntity

		/// <summary>
		/// Генерирует стандартное исключение при приходе пустой сущности с хранилища
		/// </summary>
		public static void CheckNotNull<TEntity>( TEntity entity, Guid entityID )
			where TEntity : class, IEditable
		{
			// The same not-found exception as `GetEntity`, for callers that have already fetched
			// the entity.
			if( entity == null )
				throw ExceptionByGuid<TEntity, Guid>( entityID );
		} // CheckNotNull

        public delegate bool TryGetEntity<TEntity>(Guid entityID, out TEntity entity);
		#endregion
	} // ExceptionFactory
} // Common.Tools
