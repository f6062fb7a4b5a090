/*
 * Contract for a factory that describes a view by caption, description and allowed dock positions,
 * and that creates its IViewState and supplies its view type and resource dictionary Uri.
 */
using System;
using GarsaVik.Client.Contracts;

namespace Client.Contracts {
    public interface IViewFactory {
        /// <summary>
        /// This is a flags value, so one factory can allow several dock positions.
        /// </summary>
        ViewDockPosition ValidDockPosition {
            get;
        }
        string Caption {
            get;
        }
        string Description {
            get;
        }
        IViewState CreateViewState();
        Uri GetResourceDictionaryUri();
        Type GetTypeOfView {
            get;
        }
    }
}
