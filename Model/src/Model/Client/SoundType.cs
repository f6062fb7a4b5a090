namespace GarsaVik.Model.Client.Signals
{
    /// <summary>
    /// Sound of a signal; the numbers are the server's sound levels.
    /// </summary>
    public enum SoundType
    {
        None = 0,
        Quiet = 1,
        Soft = 2,
        Loud = 3
    }
}
