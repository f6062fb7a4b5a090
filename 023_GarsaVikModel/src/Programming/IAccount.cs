namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// Рабочий торговый счет.
    /// </summary>
    public interface IAccount
    {
    }
}
