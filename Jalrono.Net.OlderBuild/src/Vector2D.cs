/*
 * Two-component double vector with component-wise add and subtract, scalar multiply and divide,
 * length, distance and text output. It is a struct, so assignment and passing copy the value.
 */
using Jalrono.InteropNet.Runtime28;
using Jalrono.Net;

namespace Jalrono.Net
{
    public struct Vector2D
    {
        public double X;
        public double Y;

        public Vector2D(double _X, double _Y)
        {
            this.X = _X;
            this.Y = _Y;
        }

        public void Set(double _X, double _Y)
        {
            this.X = _X;
            this.Y = _Y;
        }

        public static Vector2D operator -(Vector2D vA, Vector2D vB)
        {
            Vector2D vX;
            vX.X = vA.X - vB.X;
            vX.Y = vA.Y - vB.Y;
            return vX;
        }

        public static Vector2D operator +(Vector2D vA, Vector2D vB)
        {
            Vector2D vX;
            vX.X = vA.X + vB.X;
            vX.Y = vA.Y + vB.Y;
            return vX;
        }

        /// <summary>
        /// With the scalar on the left, the call is passed to the right-hand form, so both orders
        /// give the same result.
        /// </summary>
        public static Vector2D operator *(double dScalar, Vector2D vA)
        {
            return vA * dScalar;
        }

        public static Vector2D operator *(Vector2D vA, double dScalar)
        {
            Vector2D vX;
            vX.X = vA.X * dScalar;
            vX.Y = vA.Y * dScalar;
            return vX;
        }

        /// <summary>
        /// Dividing by zero yields infinity or NaN components, not an exception, as with any double
        /// division.
        /// </summary>
        public static Vector2D operator /(Vector2D vA, double dScalar)
        {
            Vector2D vX;
            vX.X = vA.X / dScalar;
            vX.Y = vA.Y / dScalar;
            return vX;
        }

        /// <summary>
        /// Example: (3, 4) has length 5.
        /// </summary>
        public static double Length(Vector2D vA)
        {
            double Sq = vA.X * vA.X + vA.Y * vA.Y;
            return System.Math.Sqrt(Sq);
        }

        public static double Distance(Vector2D vA, Vector2D vB)
        {
            Vector2D vTmp = vA - vB;
            double Sq = vTmp.X * vTmp.X + vTmp.Y * vTmp.Y;
            return System.Math.Sqrt(Sq);
        }

        public override string ToString()
        {
            // Formats with the current culture, so the decimal separator may be a comma.
            return string.Format("{0}, {1}", X, Y);
        }
    }
}
