using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming;
using Microsoft.CSharp;
using Model.Client;
using Xunit;

namespace Tests.ViewModel
{
    /// <summary>The user's compiled programs after a restart: their assemblies, not loaded yet, are found in the folders the compiler wrote them to.</summary>
    public class UserProgramsAfterRestartTests
    {
        private const string TradeSystemSource = @"using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.TradeSystems
{
    [TradeSystem(""Probe"")]
    public class Probe : TradeSystem
    {
    }
}";

        /// <summary>
        /// A trade system compiled as ProgramCompiler compiles it (its own Compile does not load under Mono: it makes the
        /// indicators' infos, which hold a WPF image) into the folder of its source's type, an indicator's source too,
        /// and never loaded: the binaries store keeps only the names, by which the program finds it again.
        /// </summary>
        [Theory]
        [InlineData(ProgramType.TradeSystem)]
        [InlineData(ProgramType.Indicator)]
        public void ProgramNotLoadedYetIsFoundInTheFolderTheCompilerWroteItTo(ProgramType sourceType)
        {
            var sources = new UserSources();
            var source = new ProgramSourceFile("Probe" + Guid.NewGuid().ToString("N") + ".cs", sourceType, false);
            var parameters = new CompilerParameters { OutputAssembly = Path.Combine(sources.GetLocation(source.Type), source.Name + ".dll") };
            parameters.ReferencedAssemblies.AddRange(new[] { "System.dll", "System.Core.dll", typeof(TradeSystem).Assembly.Location, typeof(Model.IOrder).Assembly.Location });
            CompilerResults compiled;
            using (var compiler = new CSharpCodeProvider())
                compiled = compiler.CompileAssemblyFromSource(parameters, TradeSystemSource);
            Assert.Empty(compiled.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ErrorText));
            var assemblyName = AssemblyName.GetAssemblyName(parameters.OutputAssembly).FullName;
            Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => a.FullName == assemblyName);

            var before = ProgramFactory.UserSources;
            ProgramFactory.UserSources = sources;
            try
            {
                var type = ProgramFactory.FindType("GarsaVik.TradeSystems.Probe", assemblyName);

                Assert.Equal(assemblyName, type.Assembly.FullName);
                Assert.Equal(parameters.OutputAssembly, type.Assembly.Location);
                Assert.True(typeof(TradeSystem).IsAssignableFrom(type));
                // Found again among those loaded.
                Assert.Same(type, ProgramFactory.FindType("GarsaVik.TradeSystems.Probe", assemblyName));
            }
            finally
            {
                ProgramFactory.UserSources = before;
            }
        }

        /// <summary>The user's source repository: a folder of its own for each type of source, under a temp folder.</summary>
        private sealed class UserSources : IUserSourceRepository
        {
            private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            public string GetLocation(ProgramType type)
            {
                return Directory.CreateDirectory(Path.Combine(root, type.ToString())).FullName;
            }

            public ProgramSourceFile FindBy(Guid key) => throw new NotSupportedException();
            public IEnumerable<ProgramSourceFile> FindAll() => throw new NotSupportedException();
            public void Add(ProgramSourceFile item) => throw new NotSupportedException();
            public void Update(ProgramSourceFile item) => throw new NotSupportedException();
            public void Remove(ProgramSourceFile item) => throw new NotSupportedException();
            public IList<ProgramSourceFile> GetByType(ProgramType type) => throw new NotSupportedException();
            public ProgramSourceFile GetByName(string name, ProgramType type) => throw new NotSupportedException();
            public string GetContent(ProgramSourceFile file) => throw new NotSupportedException();
            public void SetContent(ProgramSourceFile file, string content) => throw new NotSupportedException();
        }
    }
}
