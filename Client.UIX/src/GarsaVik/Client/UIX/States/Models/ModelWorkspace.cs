/*
 * Data-contract state for a workspace that stores the version of the assembly that last changed
 * it. Its control is built lazily: the first read of Control creates a WorkspaceControl and
 * attaches the child views added so far. Add attaches a child view only after that point. Caption
 * is taken from an IWorkspaceManagement that MEF imports.
 */
using System.ComponentModel.Composition;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.UIX.States.Views;

namespace GarsaVik.Client.UIX.States.Models
{
    [DataContract]
    internal sealed class ModelWorkspace : ViewStateBase
    {
        [DataMember]
        private string _lastViewStateModifyVersion;

        private FrameworkElement _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelWorkspace" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ModelWorkspace(string name)
            : base(name)
        {
            // Records the version string of the executing assembly at creation.
            this._lastViewStateModifyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        internal string LastViewStateModifyVersion
        {
            get
            {
                // Deserialization skips the constructor, so data without this member leaves the
                // field null, and the current version is filled in on first read.
                if (this._lastViewStateModifyVersion == null)
                {
                    this._lastViewStateModifyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }
                return this._lastViewStateModifyVersion;
            }
            set
            {
                this._lastViewStateModifyVersion = value;
            }
        }

        /// <summary>
        /// Set only when MEF composes this instance; Caption needs it.
        /// </summary>
        [Import]
        private global::Client.Contracts.IWorkspaceManagement WorkspaceManagement { get; set; }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public override string Caption
        {
            get
            {
                return this.WorkspaceManagement.TranslateWorkspaceName(this.Name);
            }
        }

        /// <summary>
        /// Gets the state control.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                // Later reads return the cached control, so the child views are attached only
                // once.
                if (this._control != null)
                {
                    return this._control;
                }
                this._control = new WorkspaceControl();
                // AttachView sets Content, which holds one element, so after this loop the last
                // child's control is the one shown.
                foreach (var viewState in base.ChildViewList)
                {
                    this.AttachView(viewState);
                }
                return this._control;
            }
        }

        private void AttachView(IViewState viewState)
        {
            ((UserControl)this.Control).Content = viewState.Control;
        }

        /// <summary>
        /// Adds the specified view state.
        /// </summary>
        /// <param name="viewState">The view state.</param>
        public override void Add(IViewState viewState)
        {
            base.Add(viewState);
            // Before the control exists, the child is only stored, and the Control getter attaches
            // it later.
            if (this._control != null)
            {
                this.AttachView(viewState);
            }
        }
    }
}
