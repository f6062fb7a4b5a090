using GarsaVik.Model.Client.Development.ProgramManagement;
using Model;
using Model.Client;

namespace Client.Loader
{
    /// <summary>
    /// The programs manager of the tester: the programs of the tester setups, made into indicators
    /// on the data provider of the test environment selected.
    /// </summary>
    internal sealed class FileConverterFunctionType : ProgramsManager, Model.Client.FileConverterFunctionType
    {
        public FileConverterFunctionType(IEventManager eventManager, IBinariesRepository testerRepository, IExampleSourceRepository examples)
            : base(eventManager, testerRepository)
        {
        }

        public void UseDataProvider(IProgramDataProvider dataProvider)
        {
            DataProvider = dataProvider;
        }
    }
}
