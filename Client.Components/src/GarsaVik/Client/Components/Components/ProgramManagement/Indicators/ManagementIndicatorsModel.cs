/*
 * Holds indicator-list state for program management. It inherits all behaviour from
 * ModelIndicatorsBase and overrides only the chart manager, so that MEF fills it from the
 * IManagementChartViewManager contract.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Contracts;
using GarsaVik.Client.Components.Models;
using Model.Client;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Chart;


namespace GarsaVik.Client.Components.Components.ProgramManagement.Indicators
{
   [DataContract]
   internal sealed class ManagementIndicatorsModel : ModelIndicatorsBase
   {
       #region Aggregation Fields

       private IChartManager _chartManager;


        #endregion


       #region Constructors

       public ManagementIndicatorsModel()
       {
       }

        /// <summary>
        /// The import uses the IManagementChartViewManager contract, but the value is stored as the
        /// base IChartManager type.
        /// </summary>
        [Import(typeof(IManagementChartViewManager))]
        protected override IChartManager ChartManager
        {
            get { return _chartManager; }
            set { _chartManager = value; }
        }

        #endregion
       
    }
}
