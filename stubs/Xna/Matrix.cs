// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Matrix): real matrix math; not the real library.
using System;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// A 4x4 matrix with XNA's public fields and conventions: row vectors (v * M), right-handed
    /// coordinates, translation in M41..M43, a projection that maps depth to 0..1.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity
        {
            get
            {
                Matrix m = new Matrix();
                m.M11 = m.M22 = m.M33 = m.M44 = 1f;
                return m;
            }
        }

        /// <summary>A view matrix for a camera at <paramref name="cameraPosition"/> looking at <paramref name="cameraTarget"/>.</summary>
        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 zAxis = Vector3.Normalize(cameraPosition - cameraTarget);
            Vector3 xAxis = Vector3.Normalize(Vector3.Cross(cameraUpVector, zAxis));
            Vector3 yAxis = Vector3.Cross(zAxis, xAxis);

            Matrix m = new Matrix();
            m.M11 = xAxis.X; m.M12 = yAxis.X; m.M13 = zAxis.X;
            m.M21 = xAxis.Y; m.M22 = yAxis.Y; m.M23 = zAxis.Y;
            m.M31 = xAxis.Z; m.M32 = yAxis.Z; m.M33 = zAxis.Z;
            m.M41 = -Vector3.Dot(xAxis, cameraPosition);
            m.M42 = -Vector3.Dot(yAxis, cameraPosition);
            m.M43 = -Vector3.Dot(zAxis, cameraPosition);
            m.M44 = 1f;
            return m;
        }

        /// <summary>A perspective projection; the view looks down -Z and depth runs from 0 (near) to 1 (far).</summary>
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            // No argument check is made here, unlike XNA, which throws ArgumentOutOfRangeException
            // when the field of view is not between 0 and π, a plane distance is not positive, or
            // the near plane is not closer than the far plane.
            float yScale = (float)(1.0 / Math.Tan(fieldOfView * 0.5));
            Matrix m = new Matrix();
            m.M11 = yScale / aspectRatio;
            m.M22 = yScale;
            m.M33 = farPlaneDistance / (nearPlaneDistance - farPlaneDistance);
            m.M34 = -1f;
            m.M43 = nearPlaneDistance * farPlaneDistance / (nearPlaneDistance - farPlaneDistance);
            return m;
        }

        public static Matrix CreateRotationX(float radians)
        {
            float c = (float)Math.Cos(radians);
            float s = (float)Math.Sin(radians);
            Matrix m = Identity;
            m.M22 = c; m.M23 = s;
            m.M32 = -s; m.M33 = c;
            return m;
        }

        public static Matrix CreateRotationY(float radians)
        {
            float c = (float)Math.Cos(radians);
            float s = (float)Math.Sin(radians);
            Matrix m = Identity;
            m.M11 = c; m.M13 = -s;
            m.M31 = s; m.M33 = c;
            return m;
        }

        public static Matrix CreateRotationZ(float radians)
        {
            float c = (float)Math.Cos(radians);
            float s = (float)Math.Sin(radians);
            Matrix m = Identity;
            m.M11 = c; m.M12 = s;
            m.M21 = -s; m.M22 = c;
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            // Products are summed in double and rounded to float once per element, so results can
            // differ in the last bits from XNA, which multiplies in float.
            double[] p = Multiply(a.ToArray(), b.ToArray());
            Matrix m = new Matrix();
            m.M11 = (float)p[0]; m.M12 = (float)p[1]; m.M13 = (float)p[2]; m.M14 = (float)p[3];
            m.M21 = (float)p[4]; m.M22 = (float)p[5]; m.M23 = (float)p[6]; m.M24 = (float)p[7];
            m.M31 = (float)p[8]; m.M32 = (float)p[9]; m.M33 = (float)p[10]; m.M34 = (float)p[11];
            m.M41 = (float)p[12]; m.M42 = (float)p[13]; m.M43 = (float)p[14]; m.M44 = (float)p[15];
            return m;
        }

        // Plumbing: double-precision row-major arrays, so that unprojecting through a projection
        // with a far/near ratio of 10^5 keeps its precision.

        internal double[] ToArray()
        {
            return new double[]
            {
                M11, M12, M13, M14,
                M21, M22, M23, M24,
                M31, M32, M33, M34,
                M41, M42, M43, M44
            };
        }

        internal static double[] Multiply(double[] a, double[] b)
        {
            double[] r = new double[16];
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a[row * 4 + k] * b[k * 4 + col];
                    }
                    r[row * 4 + col] = sum;
                }
            }
            return r;
        }

        /// <summary>Inverse by Gauss-Jordan elimination with partial pivoting; a singular matrix gives NaNs.</summary>
        internal static double[] Invert(double[] m)
        {
            double[] a = (double[])m.Clone();
            double[] inv = new double[16];
            for (int i = 0; i < 4; i++)
            {
                inv[i * 4 + i] = 1;
            }
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < 4; row++)
                {
                    if (Math.Abs(a[row * 4 + col]) > Math.Abs(a[pivot * 4 + col]))
                    {
                        pivot = row;
                    }
                }
                if (a[pivot * 4 + col] == 0)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        inv[i] = double.NaN;
                    }
                    return inv;
                }
                if (pivot != col)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        double t = a[col * 4 + k]; a[col * 4 + k] = a[pivot * 4 + k]; a[pivot * 4 + k] = t;
                        t = inv[col * 4 + k]; inv[col * 4 + k] = inv[pivot * 4 + k]; inv[pivot * 4 + k] = t;
                    }
                }
                double d = a[col * 4 + col];
                for (int k = 0; k < 4; k++)
                {
                    a[col * 4 + k] /= d;
                    inv[col * 4 + k] /= d;
                }
                for (int row = 0; row < 4; row++)
                {
                    if (row == col)
                    {
                        continue;
                    }
                    double f = a[row * 4 + col];
                    if (f == 0)
                    {
                        continue;
                    }
                    for (int k = 0; k < 4; k++)
                    {
                        a[row * 4 + k] -= f * a[col * 4 + k];
                        inv[row * 4 + k] -= f * inv[col * 4 + k];
                    }
                }
            }
            return inv;
        }
    }
}
