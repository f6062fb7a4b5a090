/*
 * Binary repository for the current user's non-standard tester programs. On each user change it
 * rebuilds its working directory under the roaming application-data folder, then the base class's
 * folder name, the user name and a fixed subfolder from FreeDatabase, and then calls
 * BuildStructure.
 */
using Client.ProgramSettings;
using GarsaVik.Client.Infrastructure.Development.Compilation;
using Model;
using Environment = System.Environment;
using Path = System.IO.Path;

namespace Client.Infrastructure
{
    internal sealed class CustomTesterRepository : BinaryRepositoryBase
    {
        private const string CustomTesterDirectory = "Tester\\\\Custom";

        private string workingDirectory;

        public CustomTesterRepository(IProgramSettings programSettings, IEventManager domainEventManager)
            : base(programSettings, domainEventManager)
        {
        }

        protected override void OnUserChanged()
        {
            base.OnUserChanged();
            // The path is derived from UserName, so it is valid only after base.OnUserChanged has
            // run on the line above.
            workingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GarsavikDirectory, UserName, ContextLoaderTreeNodeEditor.FreeDatabase(726));
            // Runs after the field is set, because WorkingDir returns this field and the base
            // class works from it.
            BuildStructure();
        }

        protected override bool IsStandard
        {
            get { return false; }
        }

        protected override string WorkingDir
        {
            get { return workingDirectory; }
        }
    }
}
