/*
 * Holds a line as Ax+By+C=0, built from its coefficients or from two points on it.
 */
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Mathematica {
  /// <summary>
  ///   Предоставляет данные о линии - уравнение Ax+By+C=0
  /// </summary>
  internal class Line {
    public Line(double a, double b, double c) {
      A = a;
      B = b;
      C = c;
    }

    /// <summary>
    /// For example, (0,0) and (1,1) give A=-1, B=1 and C=0, and both points satisfy the equation.
    /// Two identical points give A=B=0.
    /// </summary>
    public Line(double x1, double y1, double x2, double y2) {
      A = y1 - y2;
      B = x2 - x1;
      C = -A * x2 - B * y2;
    }

    public double A { get; private set; }
    public double B { get; private set; }
    public double C { get; private set; }
  }
}
