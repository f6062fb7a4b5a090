namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// Рабочий торговый счет.
    /// </summary>
    public interface IAccount
    {
        /// <summary>
        /// Номер счета.
        /// </summary>
        string Number { get; }
    }
}
