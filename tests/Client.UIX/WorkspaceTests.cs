using GarsaVik.Client.Contracts;
using Xunit;

namespace Tests.UIX
{
    /// <summary>
    /// The values the domain context selects for the workspaces (WorkspaceManagement's
    /// SelectWorkspace), as the main window and the testing and program management contexts compare
    /// them. The readers themselves hold WPF types and do not load under Mono.
    /// </summary>
    public class WorkspaceTests
    {
        [Fact]
        public void StrategyTestingWorkspaceIsTheTestingOneAndTestingReportsIsNot()
        {
            // MainWindow.IsTestingWorkspace, TestingContext.IsTestingTab and
            // ProgramManagementContext.IsTestingTabs read Testing for the workspace with the
            // testing charts.
            Assert.Equal(WorkspaceTab.Testing, WorkspaceTab.AutoTradingWorkspace);
            Assert.Equal(WorkspaceTab.TestingReports, WorkspaceTab.TestingWorkspace);
        }
    }
}
