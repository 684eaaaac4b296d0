using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MyFireballTest
{
    /// <summary>
    /// Custom particle system for creating a flaming fireball effect.
    /// </summary>
    public class FireballRenderer : DrawableGameComponent
    {
        /// <summary>
        /// Sent to the shader as Duration, used in the acceleration, and the age at which Update
        /// recycles a particle.
        /// </summary>
        float duration = 2.0f;

        // The core of the fire effect is the Fireball structure, which contains the
        // position, radius, and velocity of each fireball.
        struct Fireball
        {
            public Vector3 Position;
            public float Radius;
            public Vector3 Velocity;

            public Fireball(Vector3 position, float radius, Vector3 velocity)
            {
                Position = position;
                Radius = radius;
                Velocity = velocity;
            }
        }

        List<Fireball> fireballs = new List<Fireball>();

        Matrix view = Matrix.Identity;
        Matrix projection = Matrix.Identity;

        static Random random = new Random();
        const float particleSpeed = 1.0f;
        const float particleSize = 1.8f;

        ContentManager content;
        Effect effect;
        /// <summary>
        /// One shared set of 500 vertices is drawn for every fireball; only World, Scale and
        /// Acceleration differ per fireball.
        /// </summary>
        FireVertex[] vertices;
        VertexDeclaration vertexDeclaration;

        public FireballRenderer(Game game)
            : base(game)
        {
            content = new ContentManager(game.Services);
        }

        public override void Initialize()
        {
            vertices = new FireVertex[500];

            // A StartTime of minus twice the distance means a particle at radius 0.5 waits 1
            // second, so the first frames look as if particles began at the center.
            for (int i = 0; i < vertices.Length; i++)
            {
                // For each vertex, we need to choose a starting location on
                // the surface of the sphere. To avoid any lumpiness in the
                // distribution of started points, we set up a random vector
                // and normalize it to put it on the surface of a unit 
                // sphere. We then scale it by a random number to get the
                // starting point inside or on the surface of the sphere.

                vertices[i].Position =
                    RandomNormalizedVector3() * (float)random.NextDouble();

                // Every particle gets the same size
                vertices[i].Size = particleSize;

                // The velocity of each particle is generated randomly
                // based on a vector originating from the center of the
                // sphere.

                vertices[i].Velocity = RandomNormalizedVector3() * particleSpeed;

                // Time is set to a negative value.  The negative value is
                // how long that particle will "wait" before animating.
                // Because we want our particles to move from the center of
                // the sphere to the outside, waiting is equal to starting
                // from the center. The distance from the center is used to
                // determine the starting time.
                vertices[i].StartTime = -vertices[i].Position.Length() * 2.0f;

                // All the rest of the random numbers we need can be
                // generated on the graphics card for better performance.
                vertices[i].Random = RandomVector4();
            }
            base.Initialize();
        }

        // Returns a randomly chosen point on the surface of
        // a unit sphere.
        static Vector3 RandomNormalizedVector3()
        {
            // Normalizing points drawn in a cube does not give a uniform spread over the sphere. A
            // zero vector would produce NaN, though each component being exactly zero is very
            // unlikely.
            return Vector3.Normalize(
                new Vector3
                {
                    X = (float)random.NextDouble() * 2.0f - 1.0f,
                    Y = (float)random.NextDouble() * 2.0f - 1.0f,
                    Z = (float)random.NextDouble() * 2.0f - 1.0f
                });
        }

        // Returns four random numbers packed into a Vector4.
        static Vector4 RandomVector4()
        {
            return new Vector4
            {
                X = (float)random.NextDouble(),
                Y = (float)random.NextDouble(),
                Z = (float)random.NextDouble(),
                W = (float)random.NextDouble(),
            };
        }

        /// <summary>
        /// Everything is created only when loadAllContent is true; Draw uses effect and
        /// vertexDeclaration, so it needs that load to have run.
        /// </summary>
        protected override void LoadGraphicsContent(bool loadAllContent)
        {
            if (loadAllContent)
            {
                vertexDeclaration = new VertexDeclaration(base.GraphicsDevice,
                    FireVertex.VertexElements);

                effect = content.Load<Effect>("Content/FireballShader");
                effect.Parameters["FireTexture"].SetValue(
                    content.Load<Texture2D>("Content/fire"));
                // ViewportHeight is read once at load, so a viewport resized later keeps the old
                // value in the shader.
                effect.Parameters["ViewportHeight"].SetValue(
                    base.GraphicsDevice.Viewport.Height);
                effect.Parameters["Duration"].SetValue(duration);
            }
        }

        protected override void UnloadGraphicsContent(bool unloadAllContent)
        {
            if (unloadAllContent)
            {
                content.Unload();
            }
        }

        /// <summary>
        /// Time is the total game time in seconds as a float, matching CurrentTime set in Draw.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            float now = (float)gameTime.TotalGameTime.TotalSeconds;
            for (int i = 0; i < vertices.Length; i++)
            {
                // A pre-start particle with negative StartTime is recycled after its wait plus the
                // duration; recycled ones then restart every duration.
                if (now - vertices[i].StartTime > duration)
                {
                    // If a particle is older than two seconds, it is
                    // reused and restarted from the center with a new
                    // random velocity. This way the particles fly out in
                    // random directions until they disappear, and new
                    // ones pop out to replace them.
                    vertices[i].StartTime = now;
                    // The particle restarts at the center but keeps its old Random vector.
                    vertices[i].Position = Vector3.Zero;
                    vertices[i].Velocity = RandomNormalizedVector3() * particleSpeed;
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Particles are drawn with depth writes off so overlapping sprites do not hide each other,
        /// while depth testing still applies against earlier geometry.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Set to use our custom VertexDeclaration
            base.GraphicsDevice.VertexDeclaration = vertexDeclaration;

            // Turn on point sprites
            base.GraphicsDevice.RenderState.PointSpriteEnable = true;
            // Source alpha times source plus the destination makes brightness add up, so draw
            // order between particles does not matter.
            base.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;
            base.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            base.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
            base.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;


            // Set the effect paramaters for drawing our particles
            effect.Parameters["View"].SetValue(view);
            effect.Parameters["Projection"].SetValue(projection);
            effect.Parameters["CurrentTime"].SetValue
                ((float)gameTime.TotalGameTime.TotalSeconds);

            // Draw each fireball
            foreach (Fireball fireball in fireballs)
            {
                // SetCamera must have run in an earlier Update, or the identity matrices stay in
                // use.
                drawFireball(fireball);
            }

            // Revert to default graphics state
            base.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            // Only blending and depth writes are reset; point sprites and the blend factors stay
            // changed for later drawing.
            base.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;

            base.Draw(gameTime);
        }

        /// <summary>
        /// Acceleration is minus twice the velocity over duration squared: for velocity (0,10,0)
        /// and duration 2 it is (0,-5,0).
        /// </summary>
        private void drawFireball(Fireball fireball)
        {
            // Set the Effect's global values
            effect.Parameters["World"].SetValue(
                Matrix.CreateScale(fireball.Radius) *
                Matrix.CreateTranslation(fireball.Position));
            effect.Parameters["Scale"].SetValue(fireball.Radius);

            // Acceleration opposes the fireball's velocity and is scaled
            // by the particle lifetime.
            effect.Parameters["Acceleration"].SetValue(
                -fireball.Velocity / (duration * duration) * 2.0f);

            effect.Begin();

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();

                // Each pass draws all 500 vertices as one point each.
                base.GraphicsDevice.DrawUserPrimitives<FireVertex>(
                    PrimitiveType.PointList,
                    vertices, 0, vertices.Length);

                pass.End();
            }

            effect.End();
        }

        // Sets the camera parameters for the next Draw() call.
        public void SetCamera(Matrix view, Matrix projection)
        {
            // Both matrices take effect on the next Draw.
            this.view = view;
            this.projection = projection;
        }

        // Adds a new fireball to be rendered.  All fireballs are
        // rendered at once when the Draw() method is called.
        public void AddFireball(Vector3 position, float radius, Vector3 velocity)
        {
            // Duplicate fireballs are allowed; each draws the same particles again.
            fireballs.Add(new Fireball(position, radius, velocity));
        }

        // Removes every fireball.
        public void ClearFireballs()
        {
            fireballs.Clear();
        }
    }
}
