// Stand-in of the XNA Framework 1.0 math types: they compute for real, Matrix through
// System.Numerics.Matrix4x4, which has the same row-vector, right-handed conventions.
using System;
using System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero => new Vector3();
        public static Vector3 Up => new Vector3(0, 1, 0);

        public float Length() => ToNumerics().Length();

        public static Vector3 Normalize(Vector3 value)
        {
            System.Numerics.Vector3 result = System.Numerics.Vector3.Normalize(value.ToNumerics());
            return new Vector3(result.X, result.Y, result.Z);
        }

        public static Vector3 operator -(Vector3 value) => new Vector3(-value.X, -value.Y, -value.Z);
        public static Vector3 operator *(Vector3 value, float scale) =>
            new Vector3(value.X * scale, value.Y * scale, value.Z * scale);
        public static Vector3 operator /(Vector3 value, float divider) =>
            new Vector3(value.X / divider, value.Y / divider, value.Z / divider);

        internal System.Numerics.Vector3 ToNumerics() => new System.Numerics.Vector3(X, Y, Z);

        // Adding 0 turns -0 into 0, so a negated zero prints as 0.
        public override string ToString() => $"{{X:{X + 0f} Y:{Y + 0f} Z:{Z + 0f}}}";
    }

    /// <summary>
    /// Here Vector4 has only its default constructor, while the XNA Vector4 also has constructors
    /// that take its components.
    /// </summary>
    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;
    }

    /// <summary>
    /// The XNA Matrix exposes its sixteen elements as public fields M11 to M44. This one keeps them
    /// in a private Matrix4x4, so callers can only combine and print matrices.
    /// </summary>
    public struct Matrix
    {
        readonly Matrix4x4 value;

        Matrix(Matrix4x4 value)
        {
            this.value = value;
        }

        public static Matrix Identity => new Matrix(Matrix4x4.Identity);

        public static Matrix CreateScale(float scale) => new Matrix(Matrix4x4.CreateScale(scale));

        public static Matrix CreateTranslation(Vector3 position) =>
            new Matrix(Matrix4x4.CreateTranslation(position.ToNumerics()));

        public static Matrix CreateRotationX(float radians) => new Matrix(Matrix4x4.CreateRotationX(radians));

        public static Matrix CreateRotationY(float radians) => new Matrix(Matrix4x4.CreateRotationY(radians));

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector) =>
            new Matrix(Matrix4x4.CreateLookAt(cameraPosition.ToNumerics(), cameraTarget.ToNumerics(),
                cameraUpVector.ToNumerics()));

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio,
            float nearPlaneDistance, float farPlaneDistance) =>
            new Matrix(Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio,
                nearPlaneDistance, farPlaneDistance));

        public static Matrix operator *(Matrix matrix1, Matrix matrix2) => new Matrix(matrix1.value * matrix2.value);

        public override string ToString() => value.ToString();
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees) => degrees * MathF.PI / 180.0f;
    }
}
