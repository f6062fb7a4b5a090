using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// Makes the programs of a repository for an environment: an indicator through the indicators
    /// manager; a trade system from its type, initialised on the environment's bars, data and
    /// execution controller as the manager initialises an indicator.
    /// </summary>
    public sealed class ProgramFactory
    {
        private readonly IBinariesRepository _repository;

        public ProgramFactory(IBinariesRepository repository)
        {
            _repository = repository;
        }

        public Indicator CreateProgram(IndicatorInfo info, IBarSeries barSeries, IChart chart, IProgramDataProvider dataProvider,
            IIndicatorsManager indicatorsManager)
        {
            return indicatorsManager.Create(info.Id, barSeries, chart);
        }

        public TradeSystem CreateProgram(TradeSystemInfo info, IBarSeries barSeries, IChart chart, IProgramDataProvider dataProvider,
            IIndicatorsManager indicatorsManager, IExecutionController executionController)
        {
            var tradeSystem = (TradeSystem)Activator.CreateInstance(FindType(info.TypeName, info.TypeAssemblyName));
            tradeSystem.Init(info, barSeries, null, dataProvider, indicatorsManager, executionController, chart);
            return tradeSystem;
        }

        /// <summary>
        /// The user's source repository, handed on by the host at start: the compiler writes a
        /// program's assembly into the folder of its source's type.
        /// </summary>
        public static IUserSourceRepository UserSources { get; set; }

        /// <summary>
        /// A program's type by its name and its assembly's; a compiled program's assembly, loaded
        /// from its path, is found among those loaded, the last loaded first, and one not loaded yet
        /// (after a restart) is loaded from the user's source folder the compiler wrote it to.
        /// </summary>
        internal static Type FindType(string typeName, string assemblyName)
        {
            return Type.GetType(typeName + ", " + assemblyName,
                name => AppDomain.CurrentDomain.GetAssemblies().LastOrDefault(a => a.FullName == name.FullName) ?? LoadCompiled(name) ?? Assembly.Load(name), null, true);
        }

        /// <summary>
        /// A compiled program's assembly, named as the compiler names it after its source, from the
        /// folder of whichever type of source it was compiled from; null when none holds it.
        /// </summary>
        private static Assembly LoadCompiled(AssemblyName name)
        {
            var path = new[] { ProgramType.Indicator, ProgramType.TradeSystem, ProgramType.Library }
                .Select(type => Path.Combine(UserSources.GetLocation(type), name.Name + ".dll")).FirstOrDefault(File.Exists);
            return path == null ? null : Assembly.LoadFrom(path);
        }
    }
}
