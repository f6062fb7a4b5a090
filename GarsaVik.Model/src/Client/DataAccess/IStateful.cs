namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// Объект, состояние которого сохраняется и восстанавливается.
    /// </summary>
    public interface IStateful<T>
    {
        T GetState();

        void SetState(T state);
    }
}
