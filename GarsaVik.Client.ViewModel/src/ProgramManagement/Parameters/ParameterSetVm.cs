/*
 * Wraps a saved ParameterSet and builds one parameter view model per stored parameter, in stored
 * order. The rest of its members read the set's id, name, description, creation date and default
 * flag.
 */
using System;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Programming;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters
{
    public sealed class ParameterSetVm : ViewModelBase<ParameterSet>
    {
        private readonly ParameterVmCollection _items = new ParameterVmCollection();

        /// <summary>
        /// Any parameter type the factory does not support throws here, and the set view model is
        /// not created.
        /// </summary>
        public ParameterSetVm(ParameterSet set) : base(set)
        {
            foreach (var parameter in set.Parameters.Parameters)
            {
                _items.Add(ParameterFactory.CreateFromParameter(parameter));
            }
        }

        public Guid Id
        {
            get { return Model.Id; }
        }

        public string Title
        {
            get { return Model.Name; }
        }

        public string Description
        {
            get { return Model.Description; }
        }

        public DateTime CreatedDate
        {
            get { return Model.CreationDate; }
        }

        public ParameterVmCollection Items
        {
            get { return _items; }
        }

        public bool IsDefault
        {
            get { return Model.IsDefault; }
        }

        internal void ToDefaultSettings()
        {
            foreach (var item in Items)
            {
            }
        }
    }
}
