using System;

namespace GarsaVik
{
    /// <summary>
    /// An error of the terminal itself, such as a setting with an unknown value.
    /// </summary>
    public class GarsaVikException : Exception
    {
        public GarsaVikException(string message)
            : base(message)
        {
        }
    }
}
