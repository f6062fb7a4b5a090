/*
 * Static methods returning new instrument query builders.
 */
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model;

namespace Client.DataLayer
{
	internal sealed class InstrumentQueryFactory : QueryFactoryBase
	{
		public static ActionInfo TestVector()
		{
			return new ActionInfo();
		}

		/// <summary>
		/// Returns the instrument insert builder.
		/// </summary>
		public static InsertInstrumentQuery UnregisterWindow()
		{
			return new InsertInstrumentQuery();
		}

		/// <summary>
		/// Returns DiskStack, which holds the follow-flag update and the instrument insert.
		/// </summary>
		public static DiskStack DisposeProject()
		{
			return new DiskStack();
		}
	}
}
