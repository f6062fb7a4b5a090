/*
 * Adds commission, an overnight amount and a nullable MagicNumber to its base interface.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    public interface IReportPositionVm : global::Model.BitmapConverterFunctionType
    {
        decimal Comission { get; }
        decimal OverNight { get; }
        int? MagicNumber { get; }
    }
}
