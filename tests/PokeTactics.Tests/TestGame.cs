using System;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace Telrovio.PokeTactics.Tests {
	/// <summary>
	/// One GameCircle for the whole run, started on options.xml that names language 2, and a
	/// game clock that the tests move by hand.
	/// </summary>
	static class TestGame {
		public static readonly GameCircle Circle = Start();
		static double clock;
		static GameCircle Start() {
			File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "options.xml"), "<?xml version=\"1.0\"?><options><language>2</language></options>");
			GameCircle game = new GameCircle();
			game.RunOneFrame();
			return game;
		}
		public static Location NewGame() {
			Circle.NewGame();
			clock = 0;
			return Circle.location;
		}
		/// <summary>
		/// Calls the updates for ms milliseconds of game time in 10 ms frames.
		/// </summary>
		public static void Run(int ms, params Action<GameTime>[] updates) {
			for (double end = clock + ms; clock < end; clock += 10)
				foreach (Action<GameTime> update in updates)
					update(new GameTime(TimeSpan.FromMilliseconds(clock), TimeSpan.FromMilliseconds(10)));
		}
		public static XmlNode Xml(string text) {
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			return doc.DocumentElement;
		}
		/// <summary>
		/// The pixels of an 800x600 frame drawn by draw.
		/// </summary>
		public static Color[] Render(Action<SpriteBatch> draw) {
			GraphicsDevice gd = Circle.GraphicsDevice;
			using (RenderTarget2D rt = new RenderTarget2D(gd, 800, 600))
			using (SpriteBatch sb = new SpriteBatch(gd)) {
				gd.SetRenderTarget(rt);
				gd.Clear(Color.Black);
				sb.Begin();
				draw(sb);
				sb.End();
				gd.SetRenderTarget(null);
				Color[] pixels = new Color[800 * 600];
				rt.GetData(pixels);
				return pixels;
			}
		}
	}
}
