using System.Linq;
using System.Windows;
using System.Windows.Media;
using SharpDX;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;

namespace GarsaVik.Client.GFX.Tools
{
    /// <summary>
    /// Conversions from WPF values to the Direct2D ones.
    /// </summary>
    internal static class D2DHelper
    {
        internal static Color4 Color4(this Color color)
        {
            return new Color4(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }

        internal static Vector2 Vector2(Point point)
        {
            return new Vector2((float) point.X, (float) point.Y);
        }

        internal static float[] ToFloatArray(DoubleCollection values)
        {
            return values.Select(v => (float) v).ToArray();
        }

        /// <summary>
        /// Left, Top, Right and Bottom keep the thickness of each side.
        /// </summary>
        internal static RectangleF RectangleF(this Thickness thickness)
        {
            return new RectangleF
            {
                Left = (float) thickness.Left,
                Top = (float) thickness.Top,
                Right = (float) thickness.Right,
                Bottom = (float) thickness.Bottom
            };
        }
    }
}
