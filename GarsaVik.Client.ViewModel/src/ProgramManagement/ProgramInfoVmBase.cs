/*
 * Abstract base for a program's view model that turns the model's parameters into parameter view
 * models and arranges them into a tree of groups for display. Selecting a parameter set pushes it
 * into the model through ModelApplyParameterSet, then rebuilds both the flat parameter list and
 * the group tree from ModelGetParameters and ModelGetParametersGroups, which subclasses supply.
 * Each parameter's Changed event marks the view model as edited and reruns a check that keeps at
 * least one optimization parameter checked. Group headers that are optional bool parameters can
 * also be linked so that at least one of them stays checked.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
    using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
    using GarsaVik.Model;
    using GarsaVik.Model.Client.Development.Compilation.Source;
    using GarsaVik.Model.Client.Development.ProgramManagement;
    using GarsaVik.Model.Programming;

    #endregion Using Directives

    [DebuggerDisplay("{Header}")]
    public abstract class ProgramInfoVmBase<T> : ViewModelBase<T>, IProgramInfoVm
    {
        private readonly ParameterVmCollection _parameters = new ParameterVmCollection();

        /// <summary>
        /// Top-level group view models, followed by the parameters that belong to no group, which
        /// RebuildParameters appends after the groups are built.
        /// </summary>
        private readonly ParametersVmGroups _parametersGroups = new ParametersVmGroups();

        /// <summary>
        /// Every group at any depth whose header is an optional bool parameter, in depth-first
        /// build order; OptionalHeaderChanged indexes into this list.
        /// </summary>
        private readonly List<ParametersGroupVm> _parametersGroupVms = new List<ParametersGroupVm>();

        private ParameterSetVm _selectedParameterSet;

        private ParameterSetVm _appliedParameterSet;

        protected ProgramInfoVmBase(T model, global::Model.IEventManager domainEventManager)
            : base(model, domainEventManager)
        {
        }

        protected ProgramInfoVmBase(T model)
            : this(model, null)
        {
        }

        /// <summary>
        /// Always null here, as is Icon.
        /// </summary>
        public string Version
        {
            get
            {
                return null;
            }
        }

        public bool IsParametersChanged { get; private set; }

        public ImageSource Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Список параметров со смесью имен от нескольких программ
        /// </summary>
        public ParameterVmCollection Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Items are copied into the existing collection, so the object returned by
        /// ParametersGroups stays the same instance.
        /// </summary>
        public void SetParametersGroups(ParametersVmGroups parametersVmGroups)
        {
            _parametersGroups.Clear();
            foreach (var item in parametersVmGroups)
            {
                _parametersGroups.Add(item);
            }
        }

        /// <summary>
        /// Список с именами блоков параметров
        /// </summary>
        public ParametersVmGroups ParametersGroups
        {
            get { return _parametersGroups; }
        }

        public ParameterSetVm SelectedParameterSet
        {
            get
            {
                return _selectedParameterSet;
            }
            set
            {
                // Any selection, including re-selecting the current set, discards the edited
                // state.
                IsParametersChanged = false;
                if (value != null)
                {
                    // For a non-null value the set is applied to the model and the parameters are
                    // rebuilt even when it equals the current selection;
                    // ResetUnsavedParametersChanges relies on this to throw away edits.
                    ModelApplyParameterSet(value.Model);
                    RebuildParameters();
                }

                // Only the notification is skipped for an unchanged value; a null value clears the
                // selection without touching the model or the parameters.
                if (Equals(_selectedParameterSet, value))
                    return;
                _selectedParameterSet = value;
                OnPropertyChanged("SelectedParameterSet");
            }
        }

        public ParameterSetVm AppliedParameterSet
        {
            get
            {
                return _appliedParameterSet;
            }
            set
            {
                if (Equals(_appliedParameterSet, value))
                    return;
                _appliedParameterSet = value;
                OnPropertyChanged("AppliedParameterSet");
            }
        }

        public abstract Guid Id { get; }

        public abstract ProgramType ProgramType { get; }

        public abstract string Header { get; set; }

        public abstract string Description { get; }

        public abstract bool IsStandard { get; }

        public abstract bool IsBuiltIn { get; }

        public abstract bool IsInfo { get; }

        public abstract ParameterSetVmCollection ParameterSets { get; }

        public void ApplyParameterSet(ParameterSetVm set)
        {
            // The applied set is recorded before selection, because the selection setter is the
            // step that changes the model and rebuilds the view models.
            AppliedParameterSet = set;
            SelectedParameterSet = set;
        }

        public void ResetUnsavedParametersChanges()
        {
            // Re-applies the stored set; because the selection setter always rebuilds for a
            // non-null set, edits made since the last apply are replaced by fresh view models from
            // the model.
            ApplyParameterSet(AppliedParameterSet);
        }

        /// <summary>
        /// Detaches the handler from the old view models first, so discarded instances no longer
        /// update IsParametersChanged or run the optimization check.
        /// </summary>
        public void RebuildParameters()
        {
            foreach (var viewModel in Parameters.OfType<ParameterViewModel>())
            {
                viewModel.Changed -= ParameterOnChanged;
            }

            _parameters.Clear();
            var paramCol = ModelGetParameters();

            foreach (var value in paramCol.Parameters)
            {
                var parameterViewModel = ParameterFactory.CreateFromParameter(value);
                parameterViewModel.Changed += ParameterOnChanged;
                _parameters.Add(parameterViewModel);
            }
            
            // The group rebuild clears _parametersGroups, so ungrouped parameters can only be
            // appended after it has run.
            RebuildParametersGroups();

            // Добавляем к основной коллекции параметров, только те параметры, которые не входят в группы
            foreach (var parameterVm in Parameters)
            {
                if (((ParameterViewModel)parameterVm).GroupId == null)
                {
                    _parametersGroups.Add(parameterVm);
                }
            }
        }

        public void RebuildParametersGroups()
        {
            var paramsGroupsCol = ModelGetParametersGroups();
            foreach (var groupVm in _parametersGroupVms)
            {
                // Every stored header is detached, including those never attached; removing a
                // handler that is not attached has no effect.
                groupVm.OptionalHeader.Changed -= OptionalHeaderChanged;
            }
            _parametersGroupVms.Clear();
            _parametersGroups.Clear();
            // If the model has no groups, the group list is left empty and the minimum-one
            // check is not run.
            if (paramsGroupsCol != null)
            {
                // Groups are passed sorted by Order. The recursion starts at parentId null, so
                // only groups whose ParentId is null become roots.
                BuildParametersGroups(_parametersGroups, paramsGroupsCol.Children.OrderBy(x => x.Order).ToArray());
                CheckAtLeastOneParameter();
            }
        }

        /// <summary>
        /// Recursively builds the group tree. Each call takes the groups whose ParentId equals
        /// parentId, with level starting at 1 and growing by one per depth. Subgroups are added to
        /// a group's Children before that group's own parameters.
        /// </summary>
        private void BuildParametersGroups(ParametersVmGroups parametersGroups, IReadOnlyList<ParametersGroup> groups, string parentId = null, int level = 1)
        {
            foreach (var item in groups.Where(x => x.ParentId == parentId).OrderBy(x => x.Order))
            {
                var group = new ParametersGroupVm(item.Id, item.ParentId, item.Title, level)
                {
                    OptimizationGroupName = item.OptimizationGroupName,
                    DisplayDividerLine = Visibility.Collapsed
                };
                parametersGroups.Add(group);

                BuildParametersGroups(group.Children, groups, group.Id, level + 1);

                foreach (var parameterVm in Parameters.Cast<ParameterViewModel>().Where(x => x.GroupId == group.Id))
                {

                    // The parameter whose key matches the group's NameOfOptionalParameter is not
                    // listed as a child; it becomes the group's bool header.
                    if (parameterVm.Model.Key != item.NameOfOptionalParameter)
                    {
                        group.Children.Add(parameterVm);
                        group.DisplayDividerLine = Visibility.Collapsed;
                        // When an optimization parameter is added and an optional-header group
                        // already exists, only the most recently registered optional group shows
                        // its divider line. For example, with optional groups A then B registered,
                        // A's line is hidden and B's is shown.
                        if (_parametersGroupVms.Any() && parameterVm.IsUsedInOptimization)
                        {
                            foreach (var groupVm in _parametersGroupVms)
                            {
                                groupVm.DisplayDividerLine = Visibility.Collapsed;
                            }

                            _parametersGroupVms.Last().DisplayDividerLine = Visibility.Visible;
                        }
                    }
                    else
                    {
                        group.OptionalHeader = (BoolParameter)parameterVm;
                        // Only headers of groups flagged AtLeastOneIsChecked take part in keeping
                        // one header checked. Groups without the flag are still added to the list,
                        // and their headers count as checked in OptionalHeaderChanged.
                        if (item.AtLeastOneIsChecked)
                        {
                            group.OptionalHeader.Changed += OptionalHeaderChanged;
                        }
                        _parametersGroupVms.Add(group);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers every parameter used in optimization and checks the first one if none is
        /// checked. Parameters are looked up two levels below top-level groups and optional groups,
        /// and again in the flat list. Duplicates do not matter, because only whether the count is
        /// zero is used.
        /// </summary>
        private void CheckAtLeastOneParameter()
        {
            var allGvm = new List<ParametersGroupVm>();
            var allPVm = new List<ParameterViewModel>();

            foreach (var item in _parametersGroups)
            {
                var gVm = item as ParametersGroupVm;
                if (gVm != null)
                {
                    allGvm.Add(gVm);
                }
            }

            // Optional groups may also be top-level groups; a group appearing twice only adds
            // duplicate entries.
            allGvm.AddRange(_parametersGroupVms);

            foreach (var gVM in allGvm)
            {
                foreach (var subItem in gVM.Children)
                {
                    var subGvm = subItem as ParametersGroupVm;
                    if (subGvm != null)
                    {
                        foreach (var subSubItem in subGvm.Children)
                        {
                            var param = ExtractParameters(subSubItem);
                            if (param != null)
                            {
                                allPVm.Add(param);
                            }
                        }

                        continue;
                    }

                    var pVM = ExtractParameters(subItem);
                    if (pVM != null)
                    {
                        allPVm.Add(pVM);
                    }
                }
            }
            foreach (var parameter in _parameters)
            {
                var pVM = ExtractParameters(parameter);
                if (pVM != null)
                {
                    allPVm.Add(pVM);
                }
            }

            // Only parameters that are both used in optimization and checked count as active.
            var activeParameters = allPVm.Count(p => p.IsCheckedInOptimization && p.IsUsedInOptimization);

            if (activeParameters > 0)
                return;

            // allPVm[0] is the first optimization parameter found, which comes from the first
            // top-level group when groups exist.
            if (allPVm.Count >= 1)
            {
                // The handler is detached around the forced check. This keeps the change from
                // setting IsParametersChanged or re-entering this method.
                allPVm[0].Changed -= ParameterOnChanged;
                allPVm[0].IsCheckedInOptimization = true;
                allPVm[0].OptimizationCheckBoxToolTip = "Минимум один параметр должен использоваться в процессе оптимизации";
                allPVm[0].Changed += ParameterOnChanged;

            }
        }

        /// <summary>
        /// Returns the object only if it is a parameter used in optimization. It also clears that
        /// parameter's warning tooltip, so a parameter forced on earlier loses the warning once the
        /// check runs again.
        /// </summary>
        private ParameterViewModel ExtractParameters(object paramGvm)
        {
            var pVm = paramGvm as ParameterViewModel;
            if (pVm != null && pVm.IsUsedInOptimization)
            {
                pVm.OptimizationCheckBoxToolTip = null;
                return pVm;
            }
            return null;
        }

        /// <summary>
        /// Keeps at least one optional group header checked when the user unchecks the last one.
        /// </summary>
        private void OptionalHeaderChanged(object sender, EventArgs e)
        {

            if (_parametersGroupVms.Any(p => p.OptionalHeader.IsChecked))
                return;

            // With a single optional group, the header that was just unchecked is checked again.
            if (_parametersGroupVms.Count == 1)
            {
                _parametersGroupVms[0].OptionalHeader.IsChecked = true;
                return;
            }


            // Finds the unchecked header's position. If the sender is not found, step stays 0 and
            // is handled like the first header.
            var step = 0;
            for (var i = 0; i < _parametersGroupVms.Count; i++)
            {
                if (sender.Equals(_parametersGroupVms[i].OptionalHeader))
                {
                    step = i;
                    break;
                }
            }

            // Unchecking any header other than the first re-checks the first. For example, with
            // three groups and index 2 unchecked, index 0 is checked; unchecking index 0 checks
            // index 1.
            if (step != 0)
            {
                _parametersGroupVms[0].OptionalHeader.IsChecked = true;
                return;
            }

            _parametersGroupVms[step + 1].OptionalHeader.IsChecked = true;
        }

        /// <summary>
        /// Sets the selected set through its field, so the model is not changed, the parameters are
        /// not rebuilt and no notification for SelectedParameterSet is raised.
        /// </summary>
        protected void InitParameterSet(ParameterSetVm set)
        {
            AppliedParameterSet = set;
            _selectedParameterSet = set;
        }

        /// <summary>
        /// Any parameter edit marks unsaved changes until the next selection resets the flag, and
        /// it reruns the check that keeps one optimization parameter checked.
        /// </summary>
        private void ParameterOnChanged(object sender, EventArgs eventArgs)
        {
            IsParametersChanged = true;
            CheckAtLeastOneParameter();
        }

        protected override void OnDispose()
        {
            // Each item is cast to ParameterViewModel in the foreach, then detached and disposed
            // before the list is cleared.
            foreach (ParameterViewModel viewModel in _parameters)
            {
                viewModel.Changed -= ParameterOnChanged;
                viewModel.Dispose();
            }
            foreach (var parametersGroupVm in _parametersGroupVms)
            {
                parametersGroupVm.OptionalHeader.Changed -= OptionalHeaderChanged;
            }
            _parameters.Clear();
            base.OnDispose();
        }

        public abstract ParameterSetVm CreateNewSet(string name, string description);

        public abstract void AddParameterSet(ParameterSetVm setVm);

        public abstract void RemoveParameterSet(ParameterSetVm setVm);

        /// <summary>
        /// Subclasses read the current parameters, groups and set application from the model;
        /// RebuildParameters and the SelectedParameterSet setter call these.
        /// </summary>
        protected abstract ParameterCollection ModelGetParameters();

        protected abstract ParametersGroups ModelGetParametersGroups();

        protected abstract void ModelApplyParameterSet(ParameterSet set);
    }
}
