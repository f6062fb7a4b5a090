namespace GarsaVik.Server.DTO
{
    /// <summary>
    /// Represents the source of the call (whether the call was from mobile client or desktop one)
    /// </summary>
    public enum BarGetCallSource
    {
        /// <summary>
        /// Desktop call source
        /// </summary>
        Desktop = 1,

        /// <summary>
        /// Mobile call source
        /// </summary>
        Mobile = 2
    }
}
