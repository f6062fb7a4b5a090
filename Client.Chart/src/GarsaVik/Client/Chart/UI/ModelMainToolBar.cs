/*
 * Provides the main toolbar view state. A generic base gets its chart view manager from an MEF
 * import, and a closed version fixes the type to IChartViewManager. The first read of Control
 * creates the toolbar with that manager as its DataContext, and later reads return the same
 * control. A manager imported after that first read never reaches the control.
 */
#region using

using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.ViewModel.Chart;

#endregion

namespace GarsaVik.Client.Chart.UI
{
    [DataContract]
    internal sealed class ModelMainToolBar : ModelMainToolBar<IChartViewManager>
    {
        public ModelMainToolBar(String caption)
            : base( caption )
        {
            
        }
    }

    [DataContract]
    public class ModelMainToolBar<TChartViewManager> : Client.Contracts.ViewStateBase where TChartViewManager : IChartViewManager
    {
        public ModelMainToolBar(String caption)
            : base( caption )
        {
            Caption = caption;
        }

        [Import]
        private TChartViewManager ChartViewManager
        {
            get;
            set;
        }

        public override FrameworkElement Control 
        {
            get => _control ?? (_control = new ViewMainToolBar(){ DataContext = ChartViewManager } );
        }

        private FrameworkElement _control;
    }
}
