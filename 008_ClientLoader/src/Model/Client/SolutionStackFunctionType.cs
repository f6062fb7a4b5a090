using GarsaVik.Model.Client.Development.ProgramManagement;

namespace Model.Client
{
    /// <summary>
    /// Made by the MEF host and handed to the charts' project dictionary; no member of it is called
    /// in the build.
    /// </summary>
    public sealed class SolutionStackFunctionType
    {
        public SolutionStackFunctionType(MemorySetFunctionType eventManager, DeviceAttributeFunctionType instrumentsProcessor, BuilderTreeFunctionType builderTree,
            IProgramsManager programsManager)
        {
        }
    }
}
