using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

using Client.Contracts;
using GarsaVik.Client.Infrastructure;
using GarsaVik.Client.UIX.States.Models;
using JetBrains.Annotations;
using NLog;

namespace Client.UIX
{
    internal sealed class LayoutStorage
    {
        private static readonly Logger log = BookmarkSiteTreeNodeEditor.FreeDatabase();

        private readonly object syncRoot = new object();
        private bool isSaving;

        public LayoutStorage(string path, string oldPath)
        {
            Path = CommandScopeClientScope.FreeDatabase(path);
            OldPath = CommandScopeClientScope.FreeDatabase(oldPath);
        }

        public string Path { get; private set; }

        public string OldPath { get; private set; }

        public bool IsTimerNeedToStop { get; private set; }

        public void ConnectBookmark(ModelMainForm model, IClientSettingsProvider options)
        {
            if (model == null || model.WindowStates == null
                              || options == null)
            {
                log.Error(MemoryTreeTreeNodeEditor.FreeDatabase(4228),
                    model == null, model != null
                                   && model.WindowStates == null, options == null);
                return;
            }

            if (isSaving)
            {
                return;
            }

            bool lockTaken = false;
            object lockObject = default(object);
            try
            {
                SolutionClientScope.FreeDatabase(lockObject = syncRoot, ref lockTaken);
                isSaving = true;
                // The user's settings sit in the layout's own folder, beside the layout and its
                // copies, so they are saved under no suffix: the file that the start reads back.
                options.WriteSettingsFile(null);
                try
                {
                    if (!BookmarkTypeTreeNodeEditor.FreeDatabase(OldPath) &&
                        BookmarkTypeTreeNodeEditor.FreeDatabase(Path))
                    {
                        ComponentServiceClientScope.FreeDatabase(Path, FileAttributes.Normal);
                        DriveInfoClientScope.FreeDatabase(Path, OldPath);
                        ComponentServiceClientScope.FreeDatabase(OldPath, FileAttributes.Normal);
                    }
                }
                catch (IOException ex)
                {
                    AspectLoaderTreeNodeEditor.FreeDatabase(log, MenuManagerTreeNodeEditor.FreeDatabase(ex));
                }
                catch (UnauthorizedAccessException ex)
                {
                    AspectLoaderTreeNodeEditor.FreeDatabase(log, MenuManagerTreeNodeEditor.FreeDatabase(ex));
                }

                NetDataContractSerializer created = StoreTokenClientScope.FreeDatabase();
                ImageResolverClientScope.FreeDatabase(created, FormatterAssemblyStyle.Simple);
                NetDataContractSerializer serializer = created;
                try
                {
                    using (Stream stream = XmlFileDictionaryTreeNodeEditor.FreeDatabase(Path, FileMode.Create))
                    {
                        DeploymentSetClientScope.FreeDatabase(serializer, stream, model);
                    }

                    if (BookmarkTypeTreeNodeEditor.FreeDatabase(OldPath))
                    {
                        ComponentServiceClientScope.FreeDatabase(OldPath, FileAttributes.Normal);
                        ReferenceFactoryTreeNodeEditor.FreeDatabase(OldPath);
                    }
                }
                catch (IOException ex)
                {
                    AspectLoaderTreeNodeEditor.FreeDatabase(log, MenuManagerTreeNodeEditor.FreeDatabase(ex));
                }
                catch (SerializationException ex)
                {
                    PackageSerializerTreeNodeEditor.FreeDatabase(log,
                        MemoryTreeTreeNodeEditor.FreeDatabase(4362), ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    AspectLoaderTreeNodeEditor.FreeDatabase(log, MenuManagerTreeNodeEditor.FreeDatabase(ex));
                    IsTimerNeedToStop = true;
                    if (BookmarkTypeTreeNodeEditor.FreeDatabase(OldPath))
                    {
                        FileAttributes attributes = ActionTreeClientScope.FreeDatabase(OldPath);
                        string message = FormInvokerTreeNodeEditor.FreeDatabase(
                            MemoryTreeTreeNodeEditor.FreeDatabase(4411), attributes);
                        FakeErrorSender.SendFakeError(new ExceptionEventArgs(message, ex),
                            MemoryTreeTreeNodeEditor.FreeDatabase(4478));
                    }
                }

                isSaving = false;
            }
            finally
            {
                if (lockTaken)
                {
                    MethodTableClientScope.FreeDatabase(lockObject);
                }
            }
        }

        [CanBeNull]
        public ModelMainForm ShowPane(string path, bool considerVersion)
        {
            ModelMainForm result = null;
            if (BookmarkTypeTreeNodeEditor.FreeDatabase(path))
            {
                TemplateTokenTreeNodeEditor.FreeDatabase(
                    log, MemoryTreeTreeNodeEditor.FreeDatabase(4517));
                try
                {
                    LayoutTypeBinder versionReader =
                        new LayoutTypeBinder
                        {
                            NeedConsiderVersion = considerVersion
                        };
                    NetDataContractSerializer created = StoreTokenClientScope.FreeDatabase();
                    WindowTreeClientScope.FreeDatabase(created, versionReader);
                    ImageResolverClientScope.FreeDatabase(created, FormatterAssemblyStyle.Simple);
                    NetDataContractSerializer serializer = created;
                    using (Stream stream = XmlFileDictionaryTreeNodeEditor.FreeDatabase(path, FileMode.Open))
                    using (Stream payload = versionReader.ReplaceStream(stream))
                    {
                        BuilderFactoryClientScope.FreeDatabase(DialogHelperTreeNodeEditor.FreeDatabase(),
                            OnAssemblyResolve);
                        result = (ModelMainForm) ResourceHelperClientScope.FreeDatabase(serializer, payload);
                        ReferenceServiceClientScope.FreeDatabase(DialogHelperTreeNodeEditor.FreeDatabase(),
                            OnAssemblyResolve);
                    }
                }
                catch (SerializationException ex)
                {
                    PackageSerializerTreeNodeEditor.FreeDatabase(log,
                        MemoryTreeTreeNodeEditor.FreeDatabase(4546), ex);
                    if (ActionTokenTreeNodeEditor.FreeDatabase(path, OldPath))
                    {
                        result = null;
                    }
                    else if (BookmarkTypeTreeNodeEditor.FreeDatabase(OldPath))
                    {
                        result = ShowPane(OldPath, considerVersion);
                    }
                }
                catch (Exception ex)
                {
                    PackageSerializerTreeNodeEditor.FreeDatabase(log,
                        MemoryTreeTreeNodeEditor.FreeDatabase(4546), ex);
                    if (ActionTokenTreeNodeEditor.FreeDatabase(path, OldPath))
                    {
                        result = null;
                    }
                    else if (BookmarkTypeTreeNodeEditor.FreeDatabase(OldPath))
                    {
                        result = ShowPane(OldPath, considerVersion);
                    }
                }
            }

            return result;
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            try
            {
                DockingPaneSetTreeNodeEditor.FreeDatabase(
                    log, MemoryTreeTreeNodeEditor.FreeDatabase(4599));
                string assemblyName = FormInvokerTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(4634),
                    NodeAttributeClientScope.FreeDatabase(
                        NetworkListClientScope.FreeDatabase(args), 0,
                        PackageSettingsClientScope.FreeDatabase(
                            NetworkListClientScope.FreeDatabase(args),
                            MemoryTreeTreeNodeEditor.FreeDatabase(4649), StringComparison.Ordinal)));
                assembly = QueueProviderClientScope.FreeDatabase(assemblyName);
            }
            catch (Exception ex)
            {
                DockingPaneSetTreeNodeEditor.FreeDatabase(
                    log, MemoryTreeTreeNodeEditor.FreeDatabase(4652));
                PackageSerializerTreeNodeEditor.FreeDatabase(log,
                    MenuManagerTreeNodeEditor.FreeDatabase(ex), ex);
            }

            return assembly;
        }
    }
}
