using System.Runtime.Serialization;

namespace GarsaVik.Client.Contracts
{
    /// <summary>
    /// A view state with a view model of type T.
    /// </summary>
    [DataContract]
    public abstract class ViewStateBase<T> : ViewStateBase, IViewState
    {
        protected ViewStateBase()
            : base(null)
        {
        }

        protected ViewStateBase(string caption)
            : base(caption)
        {
        }

        public T ViewModel { get; protected set; }

        public override string Name
        {
            get { return Caption; }
        }

    }
}
