using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyFireballTest;
using Xunit;

/// <summary>
/// Each test runs Game1 on the stand-in framework, feeding it lines of held keys on standard input
/// and reading what the stand-in device printed. One class, since the console is shared.
/// </summary>
public class GameTests
{
    const string DrawState = "DrawUserPrimitives PointList 500 AlphaBlendEnable=True SourceBlend=SourceAlpha" +
        " DestinationBlend=One PointSpriteEnable=True DepthBufferWriteEnable=False ";

    /// <summary>
    /// Console.In and Console.Out stay redirected after the call, so each later call replaces them.
    /// Empty entries are dropped, so a stray trailing newline adds no line.
    /// </summary>
    static string[] Printed(string input, Action action)
    {
        Console.SetIn(new StringReader(input));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// A wrong name makes GetField return null, so GetValue then throws NullReferenceException
    /// rather than failing an assert.
    /// </summary>
    static T Field<T>(FireballRenderer renderer, string name) =>
        (T)typeof(FireballRenderer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(renderer);

    [Fact]
    public void MainRunsAFrameAnInputLineUntilTheInputEndsThenDisposingUnloadsTheContent()
    {
        // "\n\n" is two lines, so two frames: 2 Clears and 2 × 3 = 6 draws.
        string[] printed = Printed("\n\n", () => typeof(Game1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        Assert.Equal(2, printed.Count(line => line.StartsWith("Clear")));
        Assert.Equal(6, printed.Count(line => line.StartsWith("DrawUserPrimitives")));

        // Empty input runs no frame, but Initialize has loaded the effect. Dispose then reaches
        // each component's UnloadGraphicsContent, which must dispose it.
        Game1 game = new Game1();
        Printed("", game.Run);
        Effect effect = Field<Effect>((FireballRenderer)game.Components[0], "effect");
        Assert.False(effect.IsDisposed);
        game.Dispose();
        Assert.True(effect.IsDisposed);
    }

    [Fact]
    public void EachFrameClearsGreyThenDrawsTheThreeFireballsAdditively()
    {
        Game1 game = new Game1();
        string[] printed = Printed("\n", game.Run);

        // One Clear followed by one draw for each of the three fireballs.
        Assert.Equal(4, printed.Length);
        Assert.Equal("Clear {R:128 G:128 B:128 A:255}", printed[0]);
        (Vector3 position, float radius)[] fireballs = { (Vector3.Zero, 2), (new Vector3(3, 0, 0), 1), (new Vector3(-5, 0, -2), 1) };
        for (int i = 0; i < fireballs.Length; i++)
        {
            Assert.StartsWith(DrawState, printed[i + 1]);
            // With row vectors, the scale applies before the translation. For radius 2 at the
            // origin this is CreateScale(2) alone.
            Assert.Contains(" World=" + Matrix.CreateScale(fireballs[i].radius) * Matrix.CreateTranslation(fireballs[i].position) + " ", printed[i + 1]);
            Assert.Contains($" Duration=2 Acceleration={{X:0 Y:-5 Z:0}} Scale={fireballs[i].radius} ViewportHeight=600 ", printed[i + 1]);
        }
        // After the frame, the device's blend and depth states must be back at their defaults.
        RenderState state = game.Components[0].GraphicsDevice.RenderState;
        Assert.False(state.AlphaBlendEnable);
        Assert.True(state.DepthBufferWriteEnable);
    }

    [Fact]
    public void ParticlesWaitByTheirDistanceThenRestartAtTheCentreOnceOlderThanTwoSeconds()
    {
        Game1 game = new Game1();
        Printed("", game.Run);
        FireballRenderer renderer = (FireballRenderer)game.Components[0];
        FireVertex[] vertices = Field<FireVertex[]>(renderer, "vertices");
        FireVertex[] first = (FireVertex[])vertices.Clone();
        // Each particle starts at -2 times its distance from the centre, so a particle 0.5 away
        // has StartTime -1.
        Assert.All(first, vertex => Assert.Equal(-2 * vertex.Position.Length(), vertex.StartTime));

        // The array is read once, so these checks expect Update to change its elements in place.
        // At time 1, a particle with StartTime -1.5 is 2.5 s old, so it restarts at the origin
        // with StartTime 1 and a new velocity. One with StartTime -0.5 keeps all its values.
        renderer.Update(new GameTime(TimeSpan.FromSeconds(1)));
        for (int i = 0; i < vertices.Length; i++)
        {
            bool older = 1 - first[i].StartTime > 2;
            Assert.Equal(older ? 1 : first[i].StartTime, vertices[i].StartTime);
            Assert.Equal(older ? Vector3.Zero : first[i].Position, vertices[i].Position);
            Assert.Equal(older, !first[i].Velocity.Equals(vertices[i].Velocity));
        }

        // By 2.5 s, every particle's age must lie from 0 through 2.
        renderer.Update(new GameTime(TimeSpan.FromSeconds(2.5)));
        Assert.All(vertices, vertex => Assert.InRange(2.5f - vertex.StartTime, 0, 2));
    }

    [Fact]
    public void ArrowKeysOrbitTheCameraByThreeHundredthsOfARadianAFrame()
    {
        // Turns add up across frames. Left, then Left Up, then Right Down gives yaw -0.03, -0.06
        // and -0.03, with pitch 0, -0.03 and 0. Index frame * 4 + 1 is each frame's first draw,
        // after its Clear.
        string[] printed = Printed("Left\nLeft Up\nRight Down\n", new Game1().Run);

        Matrix lookAt = Matrix.CreateLookAt(new Vector3(0, 0, 10), Vector3.Zero, Vector3.Up);
        (float y, float x)[] turns = { (-0.03f, 0), (-0.03f * 2, -0.03f), (-0.03f, 0) };
        for (int frame = 0; frame < turns.Length; frame++)
            Assert.Contains(" View=" + Matrix.CreateRotationY(turns[frame].y) * Matrix.CreateRotationX(turns[frame].x) * lookAt + " ",
                printed[frame * 4 + 1]);
    }

    [Fact]
    public void CallersClearAndAddFireballsAndSetTheCameraForTheNextDraw()
    {
        Game1 game = new Game1();
        Printed("", game.Run);
        FireballRenderer renderer = (FireballRenderer)game.Components[0];
        GameTime gameTime = new GameTime(TimeSpan.Zero);

        renderer.ClearFireballs();
        // Nothing is printed, not even a Clear, so the renderer's Draw does not clear the screen
        // itself.
        Assert.Empty(Printed("", () => renderer.Draw(gameTime)));

        renderer.AddFireball(new Vector3(1, 2, 3), 4, Vector3.Zero);
        // The view and projection are arbitrary matrices. The draw must print them unchanged.
        Matrix view = Matrix.CreateTranslation(new Vector3(0, 0, -5));
        Matrix projection = Matrix.CreateScale(3);
        renderer.SetCamera(view, projection);
        string draw = Assert.Single(Printed("", () => renderer.Draw(gameTime)));
        Assert.Contains($" World={Matrix.CreateScale(4) * Matrix.CreateTranslation(new Vector3(1, 2, 3))} View={view} Projection={projection} ", draw);
    }

    [Fact]
    public void VertexElementsMatchTheFieldsOfFireVertex()
    {
        string[] fields = { "Position", "Size", "Velocity", "StartTime", "Random" };
        // Marshal.OffsetOf returns an IntPtr, which is cast to short to compare with each
        // element's Offset, field by field in order.
        Assert.Equal(fields.Select(field => (short)Marshal.OffsetOf<FireVertex>(field)), FireVertex.VertexElements.Select(element => element.Offset));
        Assert.Equal(48, Marshal.SizeOf<FireVertex>());
    }
}
