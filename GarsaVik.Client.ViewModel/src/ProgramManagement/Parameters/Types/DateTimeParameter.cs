/*
 * Holds a DateTime program parameter whose text form is Value formatted with the Mask string; an
 * empty Mask gives the general date-time format.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System;

	using Model.Programming;


	public sealed class DateTimeParameter : ValueTypeParameter<DateTime>
	{

		public DateTimeParameter(Parameter model)
			: base(model, false)
		{	}

		#region Реализация абстрактных методов ValueTypeParameter<T>

		protected override string ToStringValue()
		{
			return Value.ToString(Mask);
		}

		#endregion
	}
}
