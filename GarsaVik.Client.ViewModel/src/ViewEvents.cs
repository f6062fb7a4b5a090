namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// The windows whose editing state the views announce.
    /// </summary>
    public enum WhatWindowActualType
    {
        TestingExplorer
    }

    /// <summary>
    /// A window became the one being edited.
    /// </summary>
    public sealed class EditWindowActualType : global::Model.DomainEvent
    {
        public EditWindowActualType(WhatWindowActualType window)
        {
            Window = window;
        }

        public WhatWindowActualType Window { get; }
    }
}
