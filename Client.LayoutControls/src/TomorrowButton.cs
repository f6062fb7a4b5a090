using System.Windows;

namespace GarsaVik.Client.LayoutControls
{
    /// <summary>
    /// Style keys of the date picker's Today button: allowed, or denied when today cannot be picked.
    /// </summary>
    public static class TomorrowButton
    {
        public static readonly ComponentResourceKey TomorrowButtonAllowStyleKey =
            new ComponentResourceKey(typeof(TomorrowButton), "TomorrowButtonAllowStyle");

        public static readonly ComponentResourceKey TomorrowButtonDeniedStyleKey =
            new ComponentResourceKey(typeof(TomorrowButton), "TomorrowButtonDeniedStyle");
    }
}
