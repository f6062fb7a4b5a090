using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Client.ProgramSettings;
using GarsaVik.Model.Client.Development.Compilation.Source;
using Model;
using Model.Client;

namespace GarsaVik.Client.Infrastructure.Development.Compilation
{
    /// <summary>
    /// The example sources of indicators and trade systems, shipped beside the program; read only.
    /// </summary>
    [Export(typeof(IExampleSourceRepository))]
    public sealed class ExampleSourceRepository : SourceRepositoryBase, IExampleSourceRepository
    {
        private const string ExamplesDirectory = "Examples";

        public ExampleSourceRepository(IProgramSettings programSettings, IEventManager domainEventManager)
            : base(programSettings, domainEventManager)
        {
        }

        protected override bool IsStandard
        {
            get { return true; }
        }

        protected override string WorkingDir
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExamplesDirectory); }
        }

        public ProgramSourceFile FindBy(Guid key)
        {
            return FindAll().SingleOrDefault(e => e.Id == key);
        }

        public IEnumerable<ProgramSourceFile> FindAll()
        {
            return GetByType(ProgramType.Indicator).Concat(GetByType(ProgramType.TradeSystem)).ToList();
        }

        /// <summary>
        /// Empty for a type no example is shipped for.
        /// </summary>
        public IList<ProgramSourceFile> GetByType(ProgramType type)
        {
            return Directory.Exists(GetDir(type)) ? LoadAll(type) : new List<ProgramSourceFile>();
        }
    }
}
