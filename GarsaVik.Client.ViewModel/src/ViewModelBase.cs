/*
 * Adds a typed Model, set at construction and hidden from property browsers, to ViewModelBase.
 */
using System.ComponentModel;
using Model;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// ViewModel base class
    /// </summary>
    public abstract class ViewModelBase<T> : ViewModelBase
    {
        protected ViewModelBase(T model, IEventManager domainEventManager)
            :base(domainEventManager)
        {
            Model = model;
        }

        protected ViewModelBase(T model)
            : this(model, null)
        {
        }

        [Browsable(false)]
        public T Model { get; protected set; }

        #region Event Handlers
        protected override void OnDispose()
        {
            base.OnDispose();
            // The model is cleared after base disposal, so base cleanup can still see it.
            Model = default(T);
        }
        #endregion
    }
}
