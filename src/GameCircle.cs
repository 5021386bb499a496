/*
 * Runs the game from its own folder: options.xml sets Opt, or the defaults do, and with it the
 * window size; LoadContent fills DB with the modules of Content/modules.xml and loads a font, and
 * play starts in the main menu. Update compares keyboard and mouse with the previous frame, so
 * Enter, Escape, Space and clicks act once per press while held arrow keys steer the player. Draw
 * shows the menu strings or the location, and the options are written back on exit.
 */
using System;
using System.IO;
using System.Xml;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Telrovio.PokeTactics.Options;
using Telrovio.PokeTactics.DataBase;
using Telrovio.PokeTactics.Texts;
namespace Telrovio.PokeTactics {
	/// <summary>
	/// The game: reads options and modules, then runs the main menu and the main game.
	/// </summary>
	public class GameCircle : Game {
		/// <summary>
		/// The map that a new game starts on and the player's tile there.
		/// </summary>
		const uint StartMap = 1;
		const int StartX = 8, StartY = 6;
		GraphicsDeviceManager graphics;
		SpriteBatch sb;
		SpriteFontBase font;
		KeyboardState old_ks;
		MouseState old_ms;
		internal GameState state;
		internal Location location;
		internal Player player;
		public GameCircle() {
			// Module paths, the content root and options.xml are all relative to the program.
			Directory.SetCurrentDirectory(AppContext.BaseDirectory);
			if (File.Exists("options.xml")) {
				XmlDocument xml = new XmlDocument();
				xml.Load("options.xml");
				Opt.Load(xml);
			} else Opt.Defaults();
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferWidth = Opt.ScreenWidth;
			graphics.PreferredBackBufferHeight = Opt.ScreenHeight;
			graphics.IsFullScreen = !Opt.Window;
			Content.RootDirectory = "Content";
			IsMouseVisible = true;
		}
		protected override void LoadContent() {
			sb = new SpriteBatch(GraphicsDevice);
			DB.Init(Content, Opt.Language);
			XmlDocument xml = new XmlDocument();
			xml.Load("Content/modules.xml");
			// ChildNodes[1] is the second top-level node, which is the root element when the file
			// begins with an XML declaration; each child of it becomes one module.
			foreach (XmlNode n in xml.ChildNodes[1].ChildNodes) {
				Module m = new Module(n);
				DB.Modules.Add(m.id, m);
			}
			FontSystem fonts = new FontSystem();
			fonts.AddFont(File.ReadAllBytes("Content/DejaVuSans.ttf"));
			font = fonts.GetFont(20);
			state = GameState.MainMenu;
		}
		internal void NewGame() {
			location = new Location(DB.MapDescs[StartMap]);
			player = new Player("player");
			location.AddPlayer(player, StartX, StartY);
			state = GameState.MainGame;
		}
		protected override void Update(GameTime gt) {
			KeyboardState ks = Keyboard.GetState();
			MouseState ms = Mouse.GetState();
			// True only on the frame where Escape goes down, because old_ks holds the previous
			// frame's keys.
			bool esc = ks.IsKeyDown(Keys.Escape) && !old_ks.IsKeyDown(Keys.Escape);
			switch (state) {
				case GameState.MainMenu:
					if (ks.IsKeyDown(Keys.Enter) && !old_ks.IsKeyDown(Keys.Enter)) NewGame();
					else if (esc) Exit();
					break;
				case GameState.MainGame:
					if (esc) {
						state = GameState.MainMenu;
						break;
					}
					DB.Tiles.Update(gt);
					DB.Objects.Update(gt);
					// Arrows are read while held, not on the press, and only one direction counts
					// per frame, with Up checked first.
					if (ks.IsKeyDown(Keys.Up)) player.GoDir(NPCDir.North);
					else if (ks.IsKeyDown(Keys.Down)) player.GoDir(NPCDir.South);
					else if (ks.IsKeyDown(Keys.Left)) player.GoDir(NPCDir.West);
					else if (ks.IsKeyDown(Keys.Right)) player.GoDir(NPCDir.East);
					if (ks.IsKeyDown(Keys.Space) && !old_ks.IsKeyDown(Keys.Space)) player.Use_Press();
					if (ms.LeftButton == ButtonState.Pressed && old_ms.LeftButton == ButtonState.Released) {
						Point tile = ScreenToTile(ms.X, ms.Y);
						// A click off the map gives a negative or too large tile and is ignored.
						if (tile.X >= 0 && tile.Y >= 0 && tile.X < location.SizeX && tile.Y < location.SizeY)
							player.GoTo(tile.X, tile.Y);
					}
					location.Update(gt);
					break;
			}
			// Stored after the switch so that the next frame's press checks compare against this
			// frame.
			old_ks = ks;
			old_ms = ms;
			base.Update(gt);
		}
		/// <summary>
		/// The map tile under a screen pixel, undoing the offsets that Location.Draw applies.
		/// </summary>
		Point ScreenToTile(int x, int y) {
			int ds = Opt.Game.TileSize;
			// Pixel where tile (0, 0) starts: at 800x600 with 32-pixel tiles and the player on (8,
			// 6), this gives 400 - 256 - 100 = 44 and 300 - 192 - 20 = 88.
			int t_x = Opt.ScreenWidth / 2 - player.X * ds - 100;
			int t_y = Opt.ScreenHeight / 2 - player.Y * ds - 20;
			// Part of the current step not yet walked, in pixels: at CurrentStep 25 with 32-pixel
			// tiles it is 32 - 8 = 24, and it is 0 once the step is done.
			int step_left = ds - (int)(ds * player.CurrentStep / 100f);
			switch (player.Dir) {
				case NPCDir.East: t_x += step_left; break;
				case NPCDir.West: t_x -= step_left; break;
				case NPCDir.South: t_y += step_left; break;
				case NPCDir.North: t_y -= step_left; break;
			}
			// Floor rather than a cast, so a pixel just left of the map gives -1: (30 - 44) / 32 =
			// -0.44 floors to -1, where a cast would give tile 0.
			return new Point((int)Math.Floor((x - t_x) / (float)ds), (int)Math.Floor((y - t_y) / (float)ds));
		}
		protected override void Draw(GameTime gt) {
			GraphicsDevice.Clear(Color.Black);
			sb.Begin();
			if (state == GameState.MainMenu) {
				sb.DrawString(font, DB.T[TC.Page.Menu, 1], new Vector2(Opt.ScreenWidth / 3, Opt.ScreenHeight / 3), Color.White);
				sb.DrawString(font, DB.T[TC.Page.Menu, 2], new Vector2(Opt.ScreenWidth / 3, Opt.ScreenHeight / 3 + 40), Color.White);
			} else if (state == GameState.MainGame) {
				location.Draw(sb);
				sb.DrawString(font, location.NameS, new Vector2(10, 10), Color.White);
				if (location.StrToShow != "")
					sb.DrawString(font, location.StrToShow, new Vector2(10, Opt.ScreenHeight - 40), Color.White);
			}
			sb.End();
			base.Draw(gt);
		}
		protected override void OnExiting(object sender, ExitingEventArgs args) {
			// Written to the program folder that the constructor made current.
			Opt.Save().Save("options.xml");
			base.OnExiting(sender, args);
		}
	}
}
