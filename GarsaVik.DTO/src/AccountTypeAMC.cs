/*
 * Account kinds with fixed integer codes: Demo 0, Trader 1, IPamm 3.
 */
namespace GarsaVik.DTO
{
    public enum AccountTypeAMC
    {
        Demo=0,
        Trader=1,
        IPamm=3
    }

}
