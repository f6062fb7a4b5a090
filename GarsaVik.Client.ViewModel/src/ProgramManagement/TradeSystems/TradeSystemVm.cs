/*
 * Wraps a trade system info view model together with its live TradeSystem, so that parameter
 * editing and parameter sets work against one program. Identity and descriptive properties and the
 * parameter-set collection come from the info model. Parameter values, groups and set application
 * go to TradeSystemModel. Construction rebuilds the parameters and copies optimization settings
 * from the info model's parameters when the two counts match. It then initialises the info model's
 * applied set if a set with that Id is in ParameterSets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems
{
    public class TradeSystemVm : ProgramInfoVmBase<TradeSystemInfoVm>
    {
        /// <summary>
        /// TradeSystemModel is assigned first because the parameter overrides below read it. Header
        /// is copied, so later edits to this Header leave model.Header unchanged.
        /// </summary>
        public TradeSystemVm(TradeSystemInfoVm model, TradeSystem tradeSystemModel) : base(model)
        {
            TradeSystemModel = tradeSystemModel;
            Header = model.Header;
            RebuildParameters();
            // SynchronizeOptimizationParameters pairs parameters by index, so it runs only when
            // both lists have the same length; otherwise it would read past the end of
            // model.Parameters.
            if (Parameters.Count == model.Parameters.Count)
                SynchronizeOptimizationParameters(model.Parameters);
            // SingleOrDefault throws if two sets share the applied Id and yields null when none
            // does, in which case no set is initialised. Model.AppliedParameterSet is dereferenced
            // without a check, so it must be present.
            var parameterSetVm = ParameterSets.SingleOrDefault(p => p.Model.Id == Model.AppliedParameterSet.Model.Id);
            if (parameterSetVm != null)
                InitParameterSet(parameterSetVm);
        }

        public override Guid Id
        {
            get { return Model.Id; }
        }
        public override ProgramType ProgramType
        {
            get { return Model.ProgramType; }
        }
        public override string Header { get; set; }
        public override string Description
        {
            get { return Model.Description; }
        }
        public override bool IsStandard
        {
            get { return Model.IsStandard; }
        }
        public override bool IsBuiltIn
        {
            get { return Model.IsBuiltIn; }
        }
        public override bool IsInfo
        {
            get { return false; }
        }

        protected override ParameterCollection ModelGetParameters()
        {
            return TradeSystemModel.Properties;
        }
        protected override ParametersGroups ModelGetParametersGroups()
        {
            return TradeSystemModel.ParametersGroups;
        }
        protected override void ModelApplyParameterSet(ParameterSet set)
        {
            TradeSystemModel.ApplytSet(set);
        }
        
        /// <summary>
        /// Copies optimization settings pairwise: Parameters[i] takes them from otherParameters[i].
        /// A slot where either side is not a ParameterViewModel is skipped, and otherParameters
        /// must hold at least Parameters.Count items.
        /// </summary>
        private void SynchronizeOptimizationParameters(IReadOnlyList<IBaseParameter> otherParameters)
        {
            for (var i = 0; i < Parameters.Count; i++)
            {
                var viewModel = Parameters[i] as ParameterViewModel;
                var otherOne = otherParameters[i] as ParameterViewModel;
                if (viewModel == null || otherOne == null)
                    continue;
                viewModel.SynchronizeOptimizationParameters(otherOne);
            }
        }
        public override ParameterSetVmCollection ParameterSets
        {
            get { return Model.ParameterSets; }
        }

        public TradeSystem TradeSystemModel { get; protected set; }

        /// <summary>
        /// Captures the trade system's current values as a new set. The result is not in
        /// ParameterSets until AddParameterSet is called with it.
        /// </summary>
        public override ParameterSetVm CreateNewSet(string name, string description)
        {
            var set = TradeSystemModel.ExtractCurrentSet(name, description);
            return new ParameterSetVm(set);
        }
        public override void AddParameterSet(ParameterSetVm setVm)
        {
            Model.AddParameterSet(setVm);
        }
        public override void RemoveParameterSet(ParameterSetVm setVm)
        {
            Model.RemoveParameterSet(setVm);
        }

        /// <summary>
        /// An AppDomainUnloadedException from disposing TradeSystemModel is swallowed so that
        /// base.OnDispose still runs.
        /// </summary>
        protected override void OnDispose()
        {
            try
            {
                if (TradeSystemModel != null)
                    TradeSystemModel.Dispose();
            }
            catch (AppDomainUnloadedException)
            {
            }

            base.OnDispose();
        }
    }
}
