/*
 * Keeps the current user's program source files on disk under the Personal documents folder. The
 * directory is rebuilt on every user change. Loading goes through the base class per program type.
 * FindAll concatenates indicators, trade systems and testers in that order, and FindBy(Guid) scans
 * that list. Content is read and written directly through a ProgramSourceFile's FileInfo, which
 * must be set before either call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Client.Infrastructure;
using Client.ProgramSettings;
using GarsaVik.Model.Client.Development.Compilation.Source;
using Model;
using Model.Client;

namespace GarsaVik.Client.Infrastructure.Development.Compilation
{
    [Export(typeof(IUserSourceRepository))]
    public sealed class UserSourceRepository : SourceRepositoryBase, IUserSourceRepository, MethodOptionsFunctionType<ProgramSourceFile>, PageResolverFunctionType<ProgramSourceFile>
    {
        private const string SourceDirectoryName = "Development";

        private string workingDirectory;

        public UserSourceRepository(IProgramSettings programSettings, IEventManager domainEventManager)
            : base(programSettings, domainEventManager)
        {
        }

        protected override void OnUserChanged()
        {
            base.OnUserChanged();
            // Derived from UserName, so this must follow base.OnUserChanged. BuildStructure then
            // runs against the new directory.
            workingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), GarsavikDirectory, UserName, ContextLoaderTreeNodeEditor.FreeDatabase(501));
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

        public ProgramSourceFile FindBy(Guid key)
        {
            // SingleOrDefault returns null when no file matches and throws
            // InvalidOperationException when two or more match. Keys must be unique across all
            // three program types.
            return FindAll().SingleOrDefault(e => ControlEditorTreeNodeEditor.FreeComponent(e.Id, key));
        }

        public IEnumerable<ProgramSourceFile> FindAll()
        {
            var result = new List<ProgramSourceFile>();
            // Order matters for callers that rely on position: indicators, then trade systems,
            // then testers.
            result.AddRange(LoadAll(ProgramType.Indicator));
            result.AddRange(LoadAll(ProgramType.TradeSystem));
            result.AddRange(LoadAll(ProgramType.Tester));
            return result;
        }

        public void Add(ProgramSourceFile item)
        {
            // Goes through the base class's SaveEmpty, so adding stores a file without
            // caller-supplied content. Text is set later through SetContent.
            SaveEmpty(item);
        }

        public void Update(ProgramSourceFile item)
        {
            // Updating in place is not supported. Every call throws, so content changes must go
            // through SetContent.
            throw new NotSupportedException(ContextLoaderTreeNodeEditor.FreeDatabase(524));
        }

        public void Remove(ProgramSourceFile item)
        {
            var fileName = item.FileInfo.FullName;
            // File.Delete does not throw when the file is already gone. After that, FileInfo is
            // replaced so the item no longer points at the deleted path.
            File.Delete(fileName);
            item.FileInfo = ResourceSetTreeNodeEditor.versionList;
        }

        public IList<ProgramSourceFile> GetByType(ProgramType type)
        {
            // Reloads from disk on every call; nothing is cached here.
            return LoadAll(type);
        }

        public ProgramSourceFile GetByName(string name, ProgramType type)
        {
            return Load(type, name);
        }

        public string GetLocation(ProgramType type)
        {
            // GetFullPath resolves a relative GetDir result against the process's current
            // directory.
            return Path.GetFullPath(GetDir(type));
        }

        public string GetContent(ProgramSourceFile file)
        {
            // A file with no FileInfo, for example one just passed to Remove, cannot be read.
            if (file.FileInfo == null)
            {
                throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(623));
            }
            var fileName = file.FileInfo.FullName;
            return File.ReadAllText(fileName);
        }

        public void SetContent(ProgramSourceFile file, string content)
        {
            if (file.FileInfo == null)
            {
                throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(623));
            }
            var fileName = file.FileInfo.FullName;
            // Creates the file if missing and overwrites any existing text completely.
            File.WriteAllText(fileName, content);
        }
    }
}
