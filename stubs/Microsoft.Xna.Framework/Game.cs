// Stand-in of the XNA Framework 1.0 game loop. No window opens: each line of standard input is one
// frame, its words naming the keys held down in it, and the end of the input closes the window.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        public List<DrawableGameComponent> Components { get; } = new List<DrawableGameComponent>();
        public ServiceContainer Services { get; } = new ServiceContainer();

        public void Run()
        {
            Initialize();
            string line;
            for (long frame = 0; (line = Console.ReadLine()) != null; frame++)
            {
                Keyboard.State = new KeyboardState(line);
                // The fixed time step of 1/60 s, as the framework counts it in ticks.
                GameTime gameTime = new GameTime(TimeSpan.FromTicks(frame * 166667));
                Update(gameTime);
                Draw(gameTime);
            }
        }

        protected virtual void Initialize()
        {
            foreach (DrawableGameComponent component in Components)
                component.Initialize();
        }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in Components)
                component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in Components)
                component.Draw(gameTime);
        }

        public void Dispose()
        {
            foreach (DrawableGameComponent component in Components)
                component.Dispose();
        }
    }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime)
        {
            TotalGameTime = totalGameTime;
        }

        public TimeSpan TotalGameTime { get; }
    }

    public class DrawableGameComponent : IDisposable
    {
        readonly Game game;

        public DrawableGameComponent(Game game)
        {
            this.game = game;
        }

        public GraphicsDevice GraphicsDevice => GraphicsDeviceManager.From(game.Services).GraphicsDevice;

        public virtual void Initialize()
        {
            LoadGraphicsContent(true);
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        protected virtual void LoadGraphicsContent(bool loadAllContent)
        {
        }

        protected virtual void UnloadGraphicsContent(bool unloadAllContent)
        {
        }

        public void Dispose()
        {
            UnloadGraphicsContent(true);
        }
    }

    /// <summary>
    /// Registers itself in the game's services, where the components and the content manager find
    /// its device.
    /// </summary>
    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.Services.AddService(typeof(GraphicsDeviceManager), this);
        }

        public GraphicsDevice GraphicsDevice { get; } = new GraphicsDevice();

        internal static GraphicsDeviceManager From(IServiceProvider services) =>
            (GraphicsDeviceManager)services.GetService(typeof(GraphicsDeviceManager));
    }
}
