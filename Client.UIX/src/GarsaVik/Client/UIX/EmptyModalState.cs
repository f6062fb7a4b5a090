/*
 * A placeholder view state that passes no name to its base, has a fixed caption, and creates its
 * control on first access and then reuses it.
 */
using System.Runtime.Serialization;
using System.Windows;
using Client.UIX;
using GarsaVik.Client.Contracts;

namespace GarsaVik.Client.UIX
{
    [DataContract]
    sealed class EmptyModalState : ViewStateBase
    {
        public EmptyModalState()
            : base((string)null)
        {
        }
        #region Property

        public override string Caption
        {
            get
            {
                return MemoryTreeTreeNodeEditor.FreeDatabase(194);
            }
        }
       
        private FrameworkElement _control;
        public override FrameworkElement Control
        {
            // Created on the first read and cached in _control for later reads.
            get { return _control ?? (_control = DomainSettingsTreeNodeEditor.FreeDatabase()); }
        }

        #endregion
    }
}
