// Stand-in for Unity's engine: Quaternion, Matrix4x4 and Mathf (plain math; Euler angles apply Z, then X, then Y).
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        public static Quaternion Inverse(Quaternion q) { var n = Dot(q, q); return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }

        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles
        {
            get
            {
                // Rotation-matrix entries of q = Ry * Rx * Rz.
                float m12 = 2 * (y * z - w * x), sx = Mathf.Clamp(-m12, -1, 1), ex = (float)Math.Asin(sx), ey, ez;
                if (Math.Abs(sx) < 0.99999f) { ey = Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)); ez = Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)); }
                else { ey = Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)); ez = 0; }
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
            set => this = Euler(value);
        }
        static float Deg(float r) { var d = Mathf.Repeat(r * Mathf.Rad2Deg, 360); return d >= 359.9999f ? 0 : d; }

        /// <summary>
        /// Only exact component equality is offered here; Unity also defines == and !=, which count
        /// two quaternions as equal when their dot product is within a small tolerance of one.
        /// </summary>
        public override bool Equals(object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1;
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
    }

    public struct Matrix4x4
    {
        public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;
        float[] Elements => new[] { m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33 };
        static Matrix4x4 FromElements(float[] a) => new Matrix4x4
        {
            m00 = a[0], m10 = a[1], m20 = a[2], m30 = a[3], m01 = a[4], m11 = a[5], m21 = a[6], m31 = a[7],
            m02 = a[8], m12 = a[9], m22 = a[10], m32 = a[11], m03 = a[12], m13 = a[13], m23 = a[14], m33 = a[15]
        };
        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };

        // Element [row r, column c] is a[r + 4c].
        public static Matrix4x4 operator *(Matrix4x4 x, Matrix4x4 y)
        {
            float[] a = x.Elements, b = y.Elements, m = new float[16];
            for (int i = 0; i < 16; i++) for (int k = 0; k < 4; k++) m[i] += a[i % 4 + k * 4] * b[k + i / 4 * 4];
            return FromElements(m);
        }
        public Vector3 MultiplyVector(Vector3 p) => new Vector3(m00 * p.x + m01 * p.y + m02 * p.z, m10 * p.x + m11 * p.y + m12 * p.z, m20 * p.x + m21 * p.y + m22 * p.z);
        public Vector3 MultiplyPoint3x4(Vector3 p) => MultiplyVector(p) + new Vector3(m03, m13, m23);

        public static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s)
        {
            Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
            return FromElements(new[] { x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, t.x, t.y, t.z, 1 });
        }

        public Matrix4x4 inverse
        {
            get
            {
                // Gauss-Jordan elimination with partial pivoting.
                float[] a = Elements, v = identity.Elements;
                for (int c = 0; c < 4; c++)
                {
                    int p = c;
                    for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r + 4 * c]) > Math.Abs(a[p + 4 * c])) p = r;
                    if (Math.Abs(a[p + 4 * c]) < 1e-12f) return new Matrix4x4();
                    float d = a[p + 4 * c];
                    for (int k = 0; k < 16; k += 4)
                    {
                        float t = a[c + k]; a[c + k] = a[p + k]; a[p + k] = t; a[c + k] /= d;
                        t = v[c + k]; v[c + k] = v[p + k]; v[p + k] = t; v[c + k] /= d;
                    }
                    for (int r = 0; r < 4; r++)
                    {
                        float f = a[r + 4 * c];
                        if (r != c && f != 0) for (int k = 0; k < 16; k += 4) { a[r + k] -= f * a[c + k]; v[r + k] -= f * v[c + k]; }
                    }
                }
                return FromElements(v);
            }
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
        public static float Abs(float f) => Math.Abs(f);
        /// <summary>
        /// Only int overloads of Min and Max exist here; Unity's Mathf also has float and
        /// params-array versions, so a call with float arguments does not compile against this
        /// stub.
        /// </summary>
        public static int Min(int a, int b) => a < b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Repeat(float t, float len) => Clamp(t - (float)Math.Floor(t / len) * len, 0, len);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }
}
