/*
 * Pairs an ExecutionRule with a display title; both are set once in the constructor and have
 * private setters, so an instance keeps them for its lifetime.
 */
using GarsaVik.Model.Trade;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
    public sealed class OrderTypeViewModel : ViewModelBase
    {
        #region Constructors

        public OrderTypeViewModel(ExecutionRule orderType, string title)
        {
            ExecutionRule = orderType;
            Title = title;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Тип ордера.
        /// </summary>
        public ExecutionRule ExecutionRule { get; private set; }
        /// <summary>
        /// Заголовок.
        /// </summary>
        public string Title { get; private set; }

        #endregion
    }
}
