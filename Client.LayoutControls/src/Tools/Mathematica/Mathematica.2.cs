using System;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Mathematica {
  /// <summary>
  ///   Supplies the toolchain required to perform various elementary mathematical calculations.
  ///   Предоставляет набор инструментов для выполнения различных элементарных математических вычислений.
  /// </summary>
  public class Mathematica {
    private const double Eps = 0.000000001;

    #region Common

    /// <summary>
    ///   Определяет точку пересечения прямы линий
    /// </summary>
    /// <param name="a1">Коориднаты начала первой линии</param>
    /// <param name="b1">Coordinates of the end of the first line</param>
    /// <param name="a2">Coordinates of the beginning of the second line</param>
    /// <param name="b2">Coordinates of the end of the second line</param>
    /// <returns></returns>
    public static Point? GetIntersectionOfTwoLines(Point a1, Point b1, Point a2, Point b2) {
      var l1 = new Line(a1.X, a1.Y, b1.X, b1.Y);
      var l2 = new Line(a2.X, a2.Y, b2.X, b2.Y);
      // A zero determinant means the lines are parallel or coincident, and null is returned in
      // either case.
      var d = Determinant2(l1.A, l1.B, l2.A, l2.B);
      if (Math.Abs(d) < Eps)
        return null;
      var d1 = -Determinant2(l1.C, l1.B, l2.C, l2.B);
      var d2 = -Determinant2(l1.A, l1.C, l2.A, l2.C);
      // Cramer's rule for A1x+B1y=-C1, A2x+B2y=-C2. The result lies on the infinite lines and may
      // be outside both segments.
      return new Point(d1 / d, d2 / d);
    }

    /// <summary>
    ///   The coordinates of the points in Cartesian coordinates, depending on angle (degrees) and the radius
    /// </summary>
    /// <param name="angle">Angle (degree)</param>
    /// <param name="radius">радиус</param>
    /// <returns></returns>
    public static Point ComputeCartesianCoordinate(double angle, double radius) {
      // Angle 0 points along negative y, which is up in WPF screen coordinates. Example: angle 90,
      // radius 10 gives (10, 0).
      double angleInRadians = (Math.PI/180)*(angle - 90);
      var x = radius*Math.Cos(angleInRadians);
      var y = radius*Math.Sin(angleInRadians);
      return new Point(x, y);
    }

    private static double Determinant2(double a, double b, double c, double d) {
      return a*d - b*c;
    }

    #endregion
  }
}
