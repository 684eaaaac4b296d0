// Stand-in of the XNA Framework 1.0 graphics device, which draws nothing: it prints each Clear and
// each draw, with the render states and effect parameters then in force, for a user to read.
using System;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        /// <summary>
        /// The effect between its Begin and End, whose parameters a draw uses.
        /// </summary>
        internal Effect Effect;

        public VertexDeclaration VertexDeclaration { get; set; }
        public RenderState RenderState { get; } = new RenderState();
        /// <summary>
        /// The framework's default back buffer is 800x600.
        /// </summary>
        public Viewport Viewport { get; } = new Viewport { Height = 600 };

        public void Clear(Color color)
        {
            Console.WriteLine("Clear " + color);
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset,
            int primitiveCount)
        {
            Console.WriteLine($"DrawUserPrimitives {primitiveType} {primitiveCount}" +
                $" AlphaBlendEnable={RenderState.AlphaBlendEnable} SourceBlend={RenderState.SourceBlend}" +
                $" DestinationBlend={RenderState.DestinationBlend} PointSpriteEnable={RenderState.PointSpriteEnable}" +
                $" DepthBufferWriteEnable={RenderState.DepthBufferWriteEnable}" +
                string.Concat(Effect.Parameters.Where(p => p.Value != null).Select(p => $" {p.Name}={p.Value}")));
        }
    }

    /// <summary>
    /// Starts with the device's defaults: depth writes on, no blending, source One, destination Zero.
    /// </summary>
    public class RenderState
    {
        public bool PointSpriteEnable { get; set; }
        public bool DepthBufferWriteEnable { get; set; } = true;
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; } = Blend.One;
        public Blend DestinationBlend { get; set; } = Blend.Zero;
    }

    public enum Blend
    {
        Zero,
        One,
        SourceAlpha,
    }

    public enum PrimitiveType
    {
        PointList,
    }

    public struct Viewport
    {
        public int Height { get; set; }
    }

    public struct Color
    {
        readonly byte r, g, b, a;

        Color(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Gray => new Color(128, 128, 128, 255);

        public override string ToString() => $"{{R:{r} G:{g} B:{b} A:{a}}}";
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
        }
    }

    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat,
            VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex)
        {
            Offset = offset;
        }

        public short Offset { get; }
    }

    public enum VertexElementFormat
    {
        Single,
        Vector3,
        Vector4,
    }

    public enum VertexElementMethod
    {
        Default,
    }

    public enum VertexElementUsage
    {
        Position,
        PointSize,
        Color,
    }

    /// <summary>
    /// What the content manager loads; Unload disposes it.
    /// </summary>
    public abstract class GraphicsResource : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class Texture2D : GraphicsResource
    {
    }
}
