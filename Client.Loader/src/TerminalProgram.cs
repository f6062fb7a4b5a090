using System;
using System.Configuration;
using Client.Contracts;
using Client.UIX;
using GarsaVik.Client.Infrastructure.Errors;
using GarsaVik.Client.UIX.ResourcesLocalization;
using NLog;

namespace Client.Loader
{
    internal sealed class TerminalProgram
    {
        private const int MinimumWindowsMajorVersion = 6;

        private static Logger log;

        private static UnhandledExceptionHandler application;

        [System.STAThread]
        [System.LoaderOptimizationAttribute(System.LoaderOptimization.MultiDomain)]
        private static void Main(string[] args)
        {
            if (ConnectionQueueTreeNodeEditor.FreeDatabase(TextFileSiteTreeNodeEditor.FreeDatabase(ActivityStreamTreeNodeEditor.FreeDatabase())) < MinimumWindowsMajorVersion)
            {
                ControlFactoryTreeNodeEditor.FreeDatabase(ReferenceHelperTreeNodeEditor.FreeDatabase(Resources.Program_Incompatibility, Resources.Program_PleaseInstallWin7));
                return;
            }

            try
            {
                Client.ProgramSettings.ProgramSettings settings = ViewAttributeTreeNodeEditor.FreeDatabase();

                MethodFactoryTreeNodeEditor.FreeDatabase(DeploymentManagerTreeNodeEditor.FreeDatabase(55), PaneCollectionTreeNodeEditor.FreeDatabase(settings));

                log = DomainEventArgsTreeNodeEditor.FreeDatabase();
                application = new UnhandledExceptionHandler();

                ProjectInvokerTreeNodeEditor.FreeDatabase(log, DeploymentManagerTreeNodeEditor.FreeDatabase(96));

                if (args.Length > 0)
                {
                    if (ActivityProviderTreeNodeEditor.FreeDatabase(args[0], PathProviderTreeNodeEditor.FreeDatabase()))
                    {
                        BuilderManagerTreeNodeEditor.FreeDatabase(args[1], args[2],
                            args[3], args[4],
                            args[5], args[6],
                            args[7], args[8],
                            args.Length > 9 ? args[9] : string.Empty);
                    }
                }

                if (BookmarkLoaderTreeNodeEditor.FreeDatabase() == null)
                    DatabaseLayoutTreeNodeEditor.FreeDatabase();

                var loader = new TerminalMefHost(settings);

                loader.ShowResource(application);

                ProjectInvokerTreeNodeEditor.FreeDatabase(log, DeploymentManagerTreeNodeEditor.FreeDatabase(147));

                loader.SplitAddin(application.AppCreated);
            }
            catch (ApplicationAlreadyStartedException)
            {
            }
            catch (CreateProxyException ex)
            {
                log.Error(ex);
                ControlFactoryTreeNodeEditor.FreeDatabase(ReferenceHelperTreeNodeEditor.FreeDatabase(DeploymentManagerTreeNodeEditor.FreeDatabase(184), PartitionLoaderTreeNodeEditor.FreeDatabase(ex.Exception)));
            }
            catch (ConfigurationErrorsException ex)
            {
                ControlFactoryTreeNodeEditor.FreeDatabase(ReferenceHelperTreeNodeEditor.FreeDatabase(DeploymentManagerTreeNodeEditor.FreeDatabase(416), PartitionLoaderTreeNodeEditor.FreeDatabase(ex)));
            }
            catch (Exception ex)
            {
                if (log != null)
                    log.Error(ex);
                ControlFactoryTreeNodeEditor.FreeDatabase(PartitionLoaderTreeNodeEditor.FreeDatabase(ex));
            }
        }
    }
}
