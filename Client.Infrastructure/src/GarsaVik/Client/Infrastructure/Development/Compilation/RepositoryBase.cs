using System;
using System.IO;
using Model;
using Model.Client;

// ReSharper disable once CheckNamespace
namespace GarsaVik.Client.Infrastructure.Development.Compilation
{
    public abstract class RepositoryBase
    {
        public const string TradeSystemDirName = "TradeSystems";
        public const string LibraryDirName = "Libraries";
        public const string IndicatorDirName = "Indicators";

        private string userName;

        private readonly string garsavikDir;

        protected abstract bool IsStandard { get; }

        protected abstract string WorkingDir { get; }

        /// <summary>
        /// Конструктор
        /// </summary>
        protected RepositoryBase(global::Client.ProgramSettings.IProgramSettings programSettings, IEventManager domainEventManager)
        {
            // The subscription is made in the base constructor, so a user change can reach
            // OnUserChanged before the derived constructor has finished.
            domainEventManager.ShowPane<UserChangedEvent>(HandleUserChanged);
            garsavikDir = programSettings.ProgramDirectoryName;
        }

        /// <summary>
        /// Имя папки сборки с информацией об Garsavik
        /// </summary>
        public string GarsavikDirectory { get { return garsavikDir; } }

        /// <summary>
        /// Обработчик изменения имени пользователя
        /// </summary>
        private void HandleUserChanged(UserChangedEvent userInfo)
        {
            // UserName stays null until the first notification arrives.
            userName = userInfo.rootLog;
            OnUserChanged();
        }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        protected string UserName { get { return userName; } }

        /// <summary>
        /// Путь к папке с торговыми стратегиями
        /// </summary>
        protected string TradeSystemDir { get { return Path.Combine(WorkingDir, global::Client.Infrastructure.ContextLoaderTreeNodeEditor.FreeDatabase(56)); } }

        /// <summary>
        /// Путь к папке с вспомогательными функциями
        /// </summary>
        protected string LibraryDir { get { return Path.Combine(WorkingDir, global::Client.Infrastructure.ContextLoaderTreeNodeEditor.FreeDatabase(102)); } }

        /// <summary>
        /// Путь к папке с индикаторами
        /// </summary>
        protected string IndicatorDir { get { return Path.Combine(WorkingDir, global::Client.Infrastructure.ContextLoaderTreeNodeEditor.FreeDatabase(81)); } }

        /// <summary>
        /// Создает структуру каталогов
        /// </summary>
        protected void BuildStructure()
        {
            // Each folder is checked and created separately, so a partial structure left by an
            // earlier run is completed without touching folders that already exist.
            if (!Directory.Exists(TradeSystemDir))
            {
                // CreateDirectory also creates any missing parent folders, including WorkingDir
                // itself.
                Directory.CreateDirectory(TradeSystemDir);
            }
            if (!Directory.Exists(IndicatorDir))
            {
                Directory.CreateDirectory(IndicatorDir);
            }
            if (!Directory.Exists(LibraryDir))
            {
                Directory.CreateDirectory(LibraryDir);
            }
        }

        /// <summary>
        /// Получить путь к папке, в зависимости от типа программы
        /// </summary>
        /// <param name="type">Тип программы</param>
        /// <returns>Путь</returns>
        protected string GetDir(Model.Client.Development.Compilation.Source.ProgramType type)
        {
            // Each program type maps to its own subfolder of WorkingDir, so the result changes
            // whenever WorkingDir changes.
            switch (type)
            {
                case Model.Client.Development.Compilation.Source.ProgramType.Strategy:
                    return TradeSystemDir;
                case Model.Client.Development.Compilation.Source.ProgramType.Indicator:
                    return IndicatorDir;
                case Model.Client.Development.Compilation.Source.ProgramType.Library:
                    return LibraryDir;
                default:
                    // An unknown program type is rejected instead of falling back to some default
                    // folder.
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Триггер на событие изменения пользователя
        /// </summary>
        protected virtual void OnUserChanged()
        {
        }
    }
}
