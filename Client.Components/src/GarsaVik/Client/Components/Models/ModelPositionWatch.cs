/*
 * Provides the position-watch panel model. It has no members of its own, so all behavior comes
 * from BaseTradeModel with PositionWatchViewModel.
 */
using System.Runtime.Serialization;
using GarsaVik.Client.Components.ViewModels;
using Model;
using Model.Client;
using Model.Programming;
using System.ComponentModel.Composition;
using Model.Client20.DataAccess;


namespace GarsaVik.Client.Components.Models
{
    [DataContract]
    internal sealed class ModelPositionWatch : BaseTradeModel<PositionWatchViewModel>
    {
        #region .ctor

        public ModelPositionWatch()
        {
        }

        #endregion
    }
}
