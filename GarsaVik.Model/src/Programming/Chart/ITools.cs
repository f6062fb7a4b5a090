namespace GarsaVik.Model.Programming.Chart
{
    /// <summary>
    /// Инструменты для торговли и построения графиков.
    /// </summary>
    public interface ITools
    {
    }
}
