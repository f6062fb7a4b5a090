/*
 * Defines the workspace contracts. IWorkspaceManagement lists, creates, merges and translates
 * workspaces, finds their view factories and docks view states at a ViewDockPosition. IViewState
 * is a disposable tree of named views, where each node holds a WPF control and children that can
 * be indexed. WorkspaceTab numbers the workspaces and adds other names for some of them.
 */
using System;
using System.Collections.Generic;
using GarsaVik.Client.Contracts;

namespace Client.Contracts {
    public interface IWorkspaceManagement {
        WorkspaceTab SelectedWorkspace {
            get;
        }
        IList<IViewState> CreateDefaultWorkspaces();
        IList<string> GetWorkspaceNames();
        IEnumerable<IViewState> MergeSavedWorkspaces(IViewState viewState);
        IList<IViewFactory> GetWorkspaceViewFactories(string name);
        /// <summary>
        /// Takes both the workspace name and the caption to choose one factory.
        /// </summary>
        IViewFactory FindWorkspaceViewFactory(string name, string caption);
        string TranslateWorkspaceName(string name);
        void DockViewInWorkspace(IEnumerable<IViewState> viewStates, IViewState target, ViewDockPosition position);
        void ResetWorkspaceToolMenu(IEnumerable<IViewState> viewStates, IViewState target);
    }
}

namespace GarsaVik.Client.Contracts {
    public interface IViewState : IDisposable {
        string Caption {
            get;
        }
        string Name {
            get;
        }
        System.Windows.FrameworkElement Control {
            get;
        }
        void Add(IViewState viewState);
        void Remove(IViewState viewState);
        /// <summary>
        /// from and to are child indexes, the same kind of index that GetChild takes.
        /// </summary>
        void SwapItems(int from, int to);
        int Count {
            get;
        }
        IViewState GetChild(int number);
        IEnumerable<IViewState> ChildViews {
            get;
        }
        void CopyState();
        void Close();
    }
    /// <summary>
    /// Values run from 0 for None to 11 for AccountHistory, and the other names below add no new
    /// numbers.
    /// </summary>
    public enum WorkspaceTab {
        None,
        MarketAnalysis,
        Reports,
        Trade,
        Programming,
        Testing,
        TestingReports,
        Optimization,
        TradeSystems,
        RemoteTesting,
        DiskWorkspace,
        AccountHistory,
        // Names the workspace selector and the main window use. The selector calls the strategy
        // testing workspace (the testing charts) AutoTradingWorkspace and the testing reports one
        // TestingWorkspace.
        NoneWorkspace = None, ReportsWorkspace = Reports, TradingWorkspace = Trade, ProgrammingWorkspace = Programming,
        /// <summary>
        /// Each extra name is equal to its target, so TestingWorkspace equals TestingReports (6),
        /// and ToString on such a value may print either name.
        /// </summary>
        AutoTradingWorkspace = Testing, TestingWorkspace = TestingReports, OptimizationWorkspace = Optimization
    }
}
