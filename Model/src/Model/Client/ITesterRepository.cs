using GarsaVik.Model.Client.Development.Compilation.Source;

namespace Model.Client
{
    /// <summary>
    /// Repository of the tester setups, standard and the user's together.
    /// </summary>
    public interface ITesterRepository : MethodOptionsFunctionType<ProgramBinary>, PageResolverFunctionType<ProgramBinary>
    {
        ProgramBinary[] GetByType(ProgramType type, bool isStandard);
    }
}
