namespace GarsaVik.DTO
{
    /// <summary>
    /// ModuleConnectionDecisionType
    /// </summary>
    public enum ModuleConnectionDecisionType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Allow
        /// </summary>
        Allow = 1,
        /// <summary>
        /// Deny
        /// </summary>
        Deny = 2,
        /// <summary>
        /// Limited
        /// </summary>
        Limited = 3
    }
}
