using GarsaVik.Model.Client.Development.ProgramManagement;

namespace Model.Client
{
    /// <summary>
    /// Made by the MEF host with the charts repository, the instruments processor and the programs
    /// manager; no member of it is called in the build.
    /// </summary>
    public sealed class ProjectDictionaryFunctionType
    {
        public ProjectDictionaryFunctionType(SolutionStackFunctionType solutionStack, ConditionManagerFunctionType chartsRepository,
            DeviceAttributeFunctionType instrumentsProcessor, BuilderTreeFunctionType builderTree, IProgramsManager programsManager, MemorySetFunctionType eventManager)
        {
        }
    }
}
