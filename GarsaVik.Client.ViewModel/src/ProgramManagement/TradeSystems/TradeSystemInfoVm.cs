/*
 * Wraps a trade system description for display and for parameter-set editing. The constructor
 * rebuilds the parameters, wraps each model parameter set in a ParameterSetVm and initializes the
 * first one. Adding or removing a set changes the model first, then passes the model to the update
 * callback supplied at construction, and only then changes the visible collection. Parameters and
 * groups are read from the model's own properties, and sets are applied to the model through
 * ParameterSetExt.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems
{
    using System;
    using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
    using GarsaVik.Model.Client.Development.Compilation.Source;
    using GarsaVik.Model.Client.Development.ProgramManagement;
    using GarsaVik.Model.Programming;
    using GarsaVik.Model.Programming.TradeSystems;

    public class TradeSystemInfoVm : ProgramInfoVmBase<TradeSystemInfo>
    {
        /// <summary>
        /// Invoked with the model after each parameter set is added or removed.
        /// </summary>
        private readonly Action<TradeSystemInfo> updateSetsAction;

        /// <summary>
        /// Holds one view model per model parameter set, in the model's order at construction.
        /// </summary>
        private readonly ParameterSetVmCollection parameterSets = new ParameterSetVmCollection();

        public TradeSystemInfoVm(TradeSystemInfo model, Action<TradeSystemInfo> updateSetsAction) : base(model)
        {
            this.updateSetsAction = updateSetsAction;

            this.SetData();
        }

        private void SetData()
        {
            this.RebuildParameters();
            foreach (var set in this.Model.ParameterSets)
            {
                this.parameterSets.Add(new ParameterSetVm(set));
            }

            // Assumes the model has at least one parameter set; the first one in model order
            // becomes the initial set.
            this.InitParameterSet(this.ParameterSets[0]);
        }

        #region -- Properties --

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public override Guid Id
        {
            get
            {
                return this.Model.Id;
            }
        }

        /// <summary>
        /// Gets the type of the program.
        /// </summary>
        /// <value>The type of the program.</value>
        public override ProgramType ProgramType
        {
            get
            {
                return ProgramType.TradeSystem;
            }
        }

        public override string Header
        {
            get
            {
                return this.Model.Name;
            }

            set
            {
                return;
            }
        }

        public override string Description
        {
            get
            {
                return this.Model.Description;
            }
        }

        public override bool IsStandard
        {
            get
            {
                return this.Model.IsStandard;
            }
        }

        public override bool IsBuiltIn
        {
            get
            {
                return this.Model.IsBuiltIn;
            }
        }

        public override bool IsInfo
        {
            get
            {
                return true;
            }
        }

        public override ParameterSetVmCollection ParameterSets
        {
            get
            {
                return this.parameterSets;
            }
        }

        #endregion

        public override ParameterSetVm CreateNewSet(string name, string description)
        {
            // ParameterSetExt builds the new set from the model's current values, but the set is
            // not added to the model or the collection here; AddParameterSet does that.
            ParameterSet set = ParameterSetExt.ExtractCurrentSet(this.Model, name, description);
            return new ParameterSetVm(set);
        }

        public override void AddParameterSet(ParameterSetVm setVm)
        {
            var info = this.Model;
            // Order matters: the model changes first, the callback receives the updated model, and
            // only then does the view collection change.
            info.AddParameterSet(setVm.Model);
            this.updateSetsAction(info);
            this.ParameterSets.Add(setVm);
        }

        public override void RemoveParameterSet(ParameterSetVm setVm)
        {
            var info = this.Model;
            // Mirrors AddParameterSet, in the same order of model, callback, then collection.
            info.RemoveParameterSet(setVm.Model);
            this.updateSetsAction(info);
            this.ParameterSets.Remove(setVm);
        }

        #region Methods

        protected override ParameterCollection ModelGetParameters()
        {
            return this.Model.Properties;
        }

        protected override ParametersGroups ModelGetParametersGroups()
        {
            return this.Model.ParametersGroups;
        }

        protected override void ModelApplyParameterSet(ParameterSet set)
        {
            // Writes the set's values into the model itself through ParameterSetExt.
            ParameterSetExt.ApplytSet(this.Model, set);
        }

        protected override void OnDispose()
        {
            // Each set view model is disposed before the collection is cleared and the base class
            // cleans up.
            foreach (var set in this.ParameterSets)
            {
                set.Dispose();
            }

            this.parameterSets.Clear();
            base.OnDispose();
        }

        #endregion
    }
}
