using System;

namespace Common.UI
{
	/// <summary>
	/// Задает версии, которые будут встроены в форму
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
	public sealed class ContractAnnotationAttribute : Attribute
	{
		/// <summary>
		/// Leaves ForceFullStates false.
		/// </summary>
		public ContractAnnotationAttribute([ComponentLayoutClientScope]string contract)
			: this(contract, false)
		{
		}

		public ContractAnnotationAttribute([ComponentLayoutClientScope]string contract, bool forceFullStates)
		{
			Contract = contract;
			// ForceFullStates comes from forceFullStates; the setters are private, so both values
			// are fixed once the attribute is built.
			ForceFullStates = forceFullStates;
		}

		public string Contract
		{
			get;
			private set;
		}

		public bool ForceFullStates
		{
			get;
			private set;
		}
	}
}
