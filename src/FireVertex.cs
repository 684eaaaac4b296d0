using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFireballTest
{
    /// <summary>
    /// This is the custom vertex type which defines the particle system.
    /// </summary>
    struct FireVertex
    {
        /// <summary>
        /// Field order and sizes must match the byte offsets in VertexElements: 0, 12, 16, 28 and
        /// 32, a 48-byte stride.
        /// </summary>
        public Vector3 Position;
        public float Size;

        /// <summary>
        /// Velocity and StartTime reuse the Position and PointSize usages with index 1, so the
        /// shader must read them under those semantics.
        /// </summary>
        public Vector3 Velocity;
        public float StartTime;

        /// <summary>
        /// Passed through the Color usage, index 0; the shader gets four values from 0 to 1.
        /// </summary>
        public Vector4 Random;

        // The FireVertex structure describes the layout of our custom vertex type.
        // In this case it contains five elements: a Vector3 containing the 
        // vertex position, a float telling how big the particle should be,
        // a Vector3 containing the velocity, a float telling the particle's
        // start time, and a Vector4 containing our random numbers.
        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
                new VertexElement(0, 0, VertexElementFormat.Vector3,
                        VertexElementMethod.Default, VertexElementUsage.Position, 0),
                new VertexElement(0, 12, VertexElementFormat.Single,
                        VertexElementMethod.Default, VertexElementUsage.PointSize, 0),
                new VertexElement(0, 16, VertexElementFormat.Vector3,
                        VertexElementMethod.Default, VertexElementUsage.Position, 1),
                new VertexElement(0, 28, VertexElementFormat.Single,
                        VertexElementMethod.Default, VertexElementUsage.PointSize, 1),
                new VertexElement(0, 32, VertexElementFormat.Vector4,
                        VertexElementMethod.Default, VertexElementUsage.Color, 0),
        };
    }
}
