/*
 * Shows three fireballs drawn by a FireballRenderer and lets the arrow keys turn the view. The
 * constructor adds the renderer to Components, so the framework calls its Initialize, Update and
 * Draw. Initialize queues the fireballs before base.Initialize, each Update hands the renderer a
 * freshly built camera before base.Update, and Draw clears to gray before base.Draw draws the
 * components over it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFireballTest
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        FireballRenderer fireballRenderer;
        /// <summary>
        /// Angles in radians that grow without a limit, by 0.03 per frame for each held key.
        /// </summary>
        float rotationY;
        float rotationX;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            fireballRenderer = new FireballRenderer(this);
            Components.Add(fireballRenderer);
        }

        protected override void Initialize()
        {
            // The renderer never moves a fireball; its velocity only sets the shader's
            // Acceleration.
            fireballRenderer.AddFireball(
                Vector3.Zero,
                2, new Vector3(0, 10, 0));

            fireballRenderer.AddFireball(new Vector3(3, 0, 0),
                1, new Vector3(0, 10, 0));

            fireballRenderer.AddFireball(new Vector3(-5, 0, -2),
                1, new Vector3(0, 10, 0));

            base.Initialize();
        }

        protected override void Update(GameTime gameTime)
        {
            KeyboardState state = Keyboard.GetState();

            if (state.IsKeyDown(Keys.Left))
                rotationY -= 0.03f;
            if (state.IsKeyDown(Keys.Right))
                rotationY += 0.03f;
            if (state.IsKeyDown(Keys.Up))
                rotationX -= 0.03f;
            if (state.IsKeyDown(Keys.Down))
                rotationX += 0.03f;

            // The rotations come before the look-at, so the scene turns about the origin in front
            // of a camera fixed at (0,0,10).
            Matrix view = Matrix.CreateRotationY(rotationY) *
                Matrix.CreateRotationX(rotationX) *
                Matrix.CreateLookAt(
                new Vector3(0, 0, 10), Vector3.Zero, Vector3.Up);

            fireballRenderer.SetCamera(view,
                Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(90.0f), 1.0f, 0.1f, 1000.0f));

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Gray);

            base.Draw(gameTime);
        }
    }
}
