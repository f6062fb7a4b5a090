using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarsaVik.Model.Client.Development.Compilation.Source;
using Model;
using Model.Client;

// ReSharper disable once CheckNamespace
namespace GarsaVik.Client.Infrastructure.Development.Compilation
{
    /// <summary>
    /// Program sources kept as plain files, one folder per program type; a source's name is its file
    /// name.
    /// </summary>
    public abstract class SourceRepositoryBase : RepositoryBase
    {
        protected SourceRepositoryBase(global::Client.ProgramSettings.IProgramSettings programSettings, IEventManager domainEventManager)
            : base(programSettings, domainEventManager)
        {
        }

        protected IList<ProgramSourceFile> LoadAll(ProgramType type)
        {
            return Directory.GetFiles(GetDir(type))
                .Select(file => new ProgramSourceFile(Path.GetFileName(file), type, IsStandard) { FileInfo = new FileInfo(file) })
                .ToList();
        }

        protected ProgramSourceFile Load(ProgramType type, string name)
        {
            return LoadAll(type).SingleOrDefault(source => source.Name == name);
        }

        /// <summary>
        /// Creates the source's file empty, replacing a file of that name.
        /// </summary>
        protected void SaveEmpty(ProgramSourceFile item)
        {
            var fileName = Path.Combine(GetDir(item.Type), item.Name);
            File.WriteAllText(fileName, string.Empty);
            item.FileInfo = new FileInfo(fileName);
        }
    }
}
