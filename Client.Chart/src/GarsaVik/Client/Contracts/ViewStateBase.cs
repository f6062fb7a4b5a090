using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;

namespace GarsaVik.Client.Contracts
{
    /// <summary>
    /// Base of the views that the workspace keeps as states: a caption, the control that shows
    /// the view and the child views.
    /// </summary>
    [DataContract]
    public abstract class ViewStateBase : IViewState
    {
        [DataMember]
        private readonly List<IViewState> _childViews = new List<IViewState>();

        protected ViewStateBase(string caption)
        {
            Caption = caption;
        }

        [DataMember]
        public virtual string Caption { get; set; }

        public virtual string Name
        {
            get { return Caption; }
        }

        public abstract FrameworkElement Control { get; }

        public int Count
        {
            get { return _childViews.Count; }
        }

        public IEnumerable<IViewState> ChildViews
        {
            get { return _childViews; }
        }

        /// <summary>
        /// The child views themselves, for derived states that rearrange them.
        /// </summary>
        protected IList<IViewState> ChildViewList
        {
            get { return _childViews; }
        }

        public virtual void Add(IViewState viewState)
        {
            _childViews.Add(viewState);
        }

        public virtual void Remove(IViewState viewState)
        {
            _childViews.Remove(viewState);
        }

        public void SwapItems(int from, int to)
        {
            IViewState item = _childViews[from];
            _childViews[from] = _childViews[to];
            _childViews[to] = item;
        }

        public IViewState GetChild(int number)
        {
            return _childViews[number];
        }

        /// <summary>
        /// Cleanup hook for derived states, run when the state is disposed.
        /// </summary>
        protected virtual void OnDisposing()
        {
        }

        public virtual void CopyState()
        {
        }

        public virtual void Close()
        {
        }

        public virtual void Dispose()
        {
            OnDisposing();
            foreach (IViewState child in _childViews)
            {
                child.Dispose();
            }
        }
    }
}
