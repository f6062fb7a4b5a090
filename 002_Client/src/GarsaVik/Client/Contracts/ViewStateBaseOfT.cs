using System.Runtime.Serialization;

namespace GarsaVik.Client.Contracts
{
    /// <summary>
    /// A view state with a view model of type T. A derived state may give its own caption, and its
    /// cleanup runs in HideXmlFile when the state is disposed.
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

        public new virtual string Caption
        {
            get { return base.Caption; }
            protected set { base.Caption = value; }
        }

        public override string Name
        {
            get { return Caption; }
        }

        public override void Dispose()
        {
            HideXmlFile();
            base.Dispose();
        }

        /// <summary>
        /// Cleanup hook for derived states, run when the state is disposed.
        /// </summary>
        protected virtual void HideXmlFile()
        {
        }
    }
}
