using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;
using Microsoft.CSharp;
using Model.Client;

namespace GarsaVik.Model.Client.Development.Compilation.Source
{
    /// <summary>
    /// Compiles a user program from its source.
    /// </summary>
    public interface IProgramCompiler
    {
        ProgramCompilationResult Compile(ProgramSourceFile source);
    }

    /// <summary>
    /// What a compilation gives: the compiler's messages and the programs compiled.
    /// </summary>
    public sealed class ProgramCompilationResult
    {
        public ProgramCompilationResult(IEnumerable<CompilationOutput> outputs, ProgramBinary[] compiledFiles)
        {
            Outputs = outputs;
            CompiledFiles = compiledFiles;
        }

        public IEnumerable<CompilationOutput> Outputs { get; }

        public ProgramBinary[] CompiledFiles { get; }
    }

    /// <summary>
    /// Checks what a user program may call.
    /// </summary>
    public sealed class CommandVerifier
    {
    }

    /// <summary>
    /// Compiles a source of the user's programs together with the user's libraries into an
    /// assembly beside the source, and makes a program of each indicator and trade system in it.
    /// The file is saved first, so the compiler reads the text the user sees.
    /// </summary>
    public sealed class ProgramCompiler : IProgramCompiler
    {
        private readonly IUserSourceRepository _userSources;
        private readonly Action<ProgramSourceFile> _saveFile;

        public ProgramCompiler(IUserSourceRepository userSources, IExampleSourceRepository exampleSources, CommandVerifier verifier,
            ISystemLog systemLog, Action<ProgramSourceFile> saveFile)
        {
            _userSources = userSources;
            _saveFile = saveFile;
        }

        public ProgramCompilationResult Compile(ProgramSourceFile source)
        {
            _saveFile(source);
            var sources = new List<string> { _userSources.GetContent(source) };
            if (source.Type != ProgramType.Library)
                sources.AddRange(_userSources.GetByType(ProgramType.Library).Select(_userSources.GetContent));

            var parameters = new CompilerParameters
            {
                OutputAssembly = Path.Combine(_userSources.GetLocation(source.Type), source.Name + ".dll"),
                GenerateInMemory = false
            };
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add("System.Core.dll");
            parameters.ReferencedAssemblies.Add(typeof(Indicator).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(global::Model.IOrder).Assembly.Location);

            CompilerResults results;
            using (var provider = new CSharpCodeProvider())
                results = provider.CompileAssemblyFromSource(parameters, sources.ToArray());

            var outputs = results.Errors.Cast<CompilerError>()
                .Select(e => new CompilationOutput(e.FileName, e.Line, e.Column, e.ErrorNumber, e.ErrorText, e.IsWarning)).ToList();
            if (results.Errors.HasErrors)
                return new ProgramCompilationResult(outputs, new ProgramBinary[0]);

            var binaries = new List<ProgramBinary>();
            foreach (var type in results.CompiledAssembly.GetTypes().Where(t => !t.IsAbstract))
            {
                if (typeof(Indicator).IsAssignableFrom(type))
                    binaries.Add(new IndicatorBinary(new IndicatorInfo(source.Id, false, type)) { Name = type.Name });
                else if (typeof(TradeSystem).IsAssignableFrom(type))
                    binaries.Add(new TradeSystemBinary(new TradeSystemInfo(source.Id, false, type)) { Name = type.Name });
            }
            return new ProgramCompilationResult(outputs, binaries.ToArray());
        }
    }
}
