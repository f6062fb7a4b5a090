using Client.ProgramSettings;

namespace Model.Client
{
    /// <summary>
    /// Made by the MEF host with the services a program runs on (trade and history processors,
    /// system log, user manager, program binaries, settings) and handed to the programs manager; no
    /// member of it is called in the build.
    /// </summary>
    public sealed class DatabaseFactoryFunctionType
    {
        public DatabaseFactoryFunctionType(MemorySetFunctionType eventManager, DriveLayoutFunctionType tradeProcessor, DeploymentQueueFunctionType historyProcessor,
            DatabaseCollectionFunctionType systemLog, BuilderTreeFunctionType builderTree, BitmapServiceFunctionType userManager, MethodOptionsFunctionType<WindowSetFunctionType> binaries,
            IProgramSettings programSettings)
        {
        }
    }
}
