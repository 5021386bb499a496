using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace Telrovio.XNA.Controls {
	/// <summary>
	/// Loads "name.png" from the content root once, on the content manager's graphics device,
	/// and hands out the same texture on every later lookup.
	/// </summary>
	public class TextureManager {
		ContentManager content;
		Dictionary<string, Texture2D> textures;
		public TextureManager(ContentManager content) {
			this.content = content;
			textures = new Dictionary<string, Texture2D>();
		}
		public Texture2D this[string name] {
			get {
				if (!textures.ContainsKey(name)) {
					IGraphicsDeviceService gds = (IGraphicsDeviceService)content.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
					textures.Add(name, Texture2D.FromFile(gds.GraphicsDevice, Path.Combine(content.RootDirectory, name + ".png")));
				}
				return textures[name];
			}
		}
	}
}
