/*
 * Provides the tester toolbar view state. MEF imports a testing context, and the first read of
 * Control builds a ViewMainToolBar bound to that context's chart view manager; later reads reuse
 * the same control. TestingContext must be imported before that first read, because the getter
 * reads it directly.
 */
#region using

using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.ViewModel.Testing;

#endregion

namespace GarsaVik.Client.Chart.UI
{
    [DataContract]
    internal sealed class ModelTesterMainToolBar : Client.Contracts.ViewStateBase
    {
        public ModelTesterMainToolBar(String caption)
            : base( caption )
        {
            Caption = caption;
        }

        [Import]
        private ITestingContext TestingContext
        {
            get;
            set;
        }

        public override FrameworkElement Control 
        {
            get => _control ?? (_control = new ViewMainToolBar(){ DataContext = TestingContext.ChartViewManager } );
        }

        private FrameworkElement _control;
    }
}
