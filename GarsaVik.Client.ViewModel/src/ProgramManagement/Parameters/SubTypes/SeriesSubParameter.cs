/*
 * Base for the editable parts of an indicator series. Name and Title are both taken from the
 * series name at construction. Subclasses keep their own copy of the edited value.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming.Indicators;
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes
{
	public abstract class SeriesSubParameter : ViewModelBase<SeriesProperties>, IBaseParameter
	{
		/// <summary>
		/// Public way to load a value into a subclass. The subclasses shown route it through their
		/// property setter.
		/// </summary>
		public abstract void InitValue(object value);

        /// <summary>
        /// Writes the edited value into the SeriesProperties model. Subclass setters call it after
        /// a real change.
        /// </summary>
        protected abstract void SetValue(object value);

        protected SeriesSubParameter(SeriesProperties model, int posSeries)
			: base(model)
		{
			Title = model.Name;
	        Name = model.Name;
		}

		public string Name { get; private set; }

        public string Title { get; private set; }

		public void ToDefaultSettings() { }

        public void IncrementOptimizationParameter() {
        }
	}
}
