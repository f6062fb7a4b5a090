/*
 * Contract for the application shell. It starts the app with an action, reports the current theme,
 * the view factories and the connection state, docks and removes views, and sends work to the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.UI;

namespace Client.Contracts {
    public interface IUserInterface {
        void RunApplication(Action action);
        Theme CurrentTheme {
            get;
        }
        IEnumerable<Client.Contracts.IViewFactory> ViewFactories {
            get;
        }
        void ShowView(IViewState viewState, ViewDockPosition position, Dock direction = Dock.Bottom);
        void RemoveDockedView(IViewState viewState);
        /// <summary>
        /// Takes a WPF DispatcherPriority, so the caller chooses where the action runs relative to
        /// other queued UI work.
        /// </summary>
        void BeginInvokeOnUIThread(Action action, DispatcherPriority priority);
        void InvokeOnUIThread(Action action);
        void ProcessPendingUIEvents();
        bool IsNotConnected {
            get;
        }
        bool CanOpenNewChart();
        string ApplicationVersion {
            get;
        }
    }
}
