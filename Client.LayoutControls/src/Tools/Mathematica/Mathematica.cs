using System;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Mathematica
{
    /// <summary>
    /// The Mathematica Helper class.
    /// </summary>
    public class Mathematica
    {
        //-------------------------------------------- DEFINES -----------------------------------------------

        /// <summary>
        /// Epsilon = 0.000000001
        /// </summary>
        private const double Epsfl = 0.000000001;

        //-------------------------------------------- PRIVATE CLASS --------------------------------------------
        private sealed class LineEquation
        {
            //----------------------------------- Matrix -----------------------------------
            public double A
            {
                get;
                private set;
            }
            public double B
            {
                get;
                private set;
            }
            public double C
            {
                get;
                private set;
            }

            //--------------------------------- Constructor ---------------------------------
            public LineEquation(double a, double b, double c)
            {
                this.A = a;
                this.B = b;
                this.C = c;
            }

            /// <summary>
            /// Builds Ax + By + C = 0 through both points. For (0,0) and (2,2): A = -2, B = 2, C =
            /// 0.
            /// </summary>
            public LineEquation(double x1, double y1, double x2, double y2)
            {
                this.A = y1 - y2;
                this.B = x2 - x1;
                this.C = -this.A * x2 - this.B * y2;
            }
        }

        //--------------------------------------- PUBLIC METHODS -------------------------------------

        /// <summary>
        /// Calculates coordinate of intersection 2 lines.
        /// </summary>
        /// <param name="a1"></param>
        /// <param name="b1"></param>
        /// <param name="a2"></param>
        /// <param name="b2"></param>
        /// <returns></returns>
        public static Point? GetIntersectionOfTwoLines(Point a1, Point b1, Point a2, Point b2)
        {
            //  set x,y coordinate variables
            var x1 = a1.X;
            // Parallel or coincident lines (|wdet| below 1e-9) give null. The threshold is
            // absolute, so lines with very short direction vectors may also count as parallel.
            var y1 = a1.Y;

            //------------------------------ Calculate Matrix for line 1-2L ------------------------
            var m1 = new LineEquation(x1, y1, b1.X, b1.Y);

            //------------------------------ Calculate Matrix for line 2-2L ------------------------
            var m2 = new LineEquation(a2.X, a2.Y, b2.X, b2.Y);

            //-------------------------------------- Calculate Wdet --------------------------------
            var wdet = Determinant(m1.A, m1.B, m2.A, m2.B);

            //---------------------------- if lines are parallel -> Exit ---------------------------
            if (Math.Abs(wdet) < Epsfl)
                return null;

            //-------------------------------------- Calculate coordinates -------------------------
            var xdet = -Determinant(m1.C, m1.B, m2.C, m2.B);
            // Cramer's rule on Ax + By = -C, which is why both numerator determinants are negated.
            var ydet = -Determinant(m1.A, m1.C, m2.A, m2.C);

            // For (0,0)-(2,2) and (0,2)-(2,0): wdet = -8, xdet = -8, ydet = -8, giving (1,1). The
            // lines are treated as infinite, so the point may lie outside both segments.
            var x = xdet / wdet;
            var y = ydet / wdet;

            //--------------------------------------- Return coordinate ---------------------------
            var p0 = new Point(x, y);
            return p0;
        }

        /// <summary>
        /// Computes the position of the point.
        /// </summary>
        /// <param name="angle">The angle.</param>
        /// <param name="radius">The radius.</param>
        /// <returns>The coordinate or the point representing a given position, angle and radius.</returns>
        public static Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // Convert to radians and correct for the fact that 12 o'clock is the start of the angle.
            var angleRad = (Math.PI / 180.0) * (angle - 90);

            // convert to cartesian coordinates
            var x = radius * Math.Cos(angleRad);
            // Angle is in degrees, measured clockwise from 12 o'clock in WPF's y-down coordinates.
            // Angle 0 gives (0, -radius), straight up; angle 90 gives (radius, 0).
            var y = radius * Math.Sin(angleRad);

            //Return coordinate
            return new Point(x, y);
        }

        //------------------------ private methods ------------------

        private static double Determinant(double x1, double y1, double x2, double y2)
        {
            // 2x2 determinant of rows (x1, y1) and (x2, y2).
            return x1 * y2 - y1 * x2;
        }
    }
}
