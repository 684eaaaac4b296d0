// Stand-in of the XNA Framework 1.0 content manager: it reads an asset's source file beside the
// program in place of the built one, <name>.fx for an Effect and <name>.png for a Texture2D.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly IServiceProvider serviceProvider;
        readonly List<GraphicsResource> loadedAssets = new List<GraphicsResource>();

        public ContentManager(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// A missing file fails the load.
        /// </summary>
        public T Load<T>(string assetName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, assetName);
            GraphicsResource asset;
            if (typeof(T) == typeof(Effect))
            {
                asset = new Effect(GraphicsDeviceManager.From(serviceProvider).GraphicsDevice,
                    File.ReadAllText(path + ".fx"));
            }
            else
            {
                // The pixels are not kept, as nothing is rendered; reading them fails a missing file.
                File.ReadAllBytes(path + ".png");
                asset = new Texture2D();
            }
            loadedAssets.Add(asset);
            return (T)(object)asset;
        }

        public void Unload()
        {
            foreach (GraphicsResource asset in loadedAssets)
                asset.Dispose();
            loadedAssets.Clear();
        }
    }
}
