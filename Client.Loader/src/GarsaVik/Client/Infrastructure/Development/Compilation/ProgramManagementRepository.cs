using System;
using System.ComponentModel.Composition;
using System.IO;
using Client.ProgramSettings;
using Model;
using Model.Client;

namespace GarsaVik.Client.Infrastructure.Development.Compilation
{
    /// <summary>
    /// The binaries of the indicators and trade systems that the user sent to program management,
    /// kept per user under Application Data.
    /// </summary>
    [Export(typeof(IBinariesRepository))]
    public sealed class ProgramManagementRepository : BinaryRepositoryBase
    {
        private const string ProgramManagementDirectory = "ProgramManagement";

        private string workingDirectory;

        public ProgramManagementRepository(IProgramSettings programSettings, IEventManager domainEventManager)
            : base(programSettings, domainEventManager)
        {
        }

        protected override void OnUserChanged()
        {
            base.OnUserChanged();
            workingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GarsavikDirectory, UserName, ProgramManagementDirectory);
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
