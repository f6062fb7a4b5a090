/*
 * Describes a program's view model: identity, type, header, version, description, flags and icon.
 * It also holds the parameters in flat and grouped form and the named parameter sets. Sets can be
 * created, added, removed, selected and applied, and unsaved parameter edits can be reset.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public interface IProgramInfoVm : INotifyPropertyChanged, IDisposable
    {
        Guid Id { get; }

		ProgramType ProgramType { get; }

        string Header { get; }

		string Version { get; }
		string Description { get; }

		bool IsStandard { get; }
		bool IsBuiltIn { get; }

		bool IsInfo { get; }

		bool IsParametersChanged { get; }

		ImageSource Icon { get; }

		ParameterVmCollection Parameters { get; }

		ParametersVmGroups ParametersGroups { get; }

        ParameterSetVmCollection ParameterSets { get; }

        /// <summary>
        /// Selection and application are kept apart: SelectedParameterSet and AppliedParameterSet
        /// are separate properties, and ApplyParameterSet takes its set as an argument rather than
        /// reading the selection.
        /// </summary>
        ParameterSetVm SelectedParameterSet { get; set; }

        ParameterSetVm AppliedParameterSet { get; set; }

        void ApplyParameterSet(ParameterSetVm set);

        void ResetUnsavedParametersChanges();

        ParameterSetVm CreateNewSet(string name, string description);

        void AddParameterSet(ParameterSetVm setVm);

        void RemoveParameterSet(ParameterSetVm setVm);

        void SetParametersGroups(ParametersVmGroups parametersVmGroups);
    }
}
