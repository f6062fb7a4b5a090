using GarsaVik.Model.Client.Development.ProgramManagement;

namespace Model.Client
{
    /// <summary>
    /// The programs manager of the tester, which copies the programs into a test's data provider.
    /// </summary>
    public interface FileConverterFunctionType : IProgramsManager
    {
        void UseDataProvider(IProgramDataProvider dataProvider);
    }
}
