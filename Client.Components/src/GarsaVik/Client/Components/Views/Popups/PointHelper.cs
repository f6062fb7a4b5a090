using System;
using System.Windows;

namespace GarsaVik.Client.Components.Views.Popups
{
    /// <summary>
    /// Keeps the preview's selection frame inside the image area. No part declares this helper;
    /// ChartSavePreviewView calls it with the area's left and top margins as the limits' X and Y
    /// and the area's right and bottom edges as its Width and Height.
    /// </summary>
    internal static class PointHelper
    {
        /// <summary>
        /// Moves the point so that a box of the given size placed there stays within the limits.
        /// When the box is larger than the area, it is aligned to the left and top edges.
        /// </summary>
        public static void DisplaceLimits(ref Point point, Size size, Rect limits)
        {
            point.X = Math.Max(limits.X, Math.Min(point.X, limits.Width - size.Width));
            point.Y = Math.Max(limits.Y, Math.Min(point.Y, limits.Height - size.Height));
        }
    }
}
