/*
 * Checks each job of the game on the shipped content through the single GameCircle that TestGame
 * starts with language 2. Most tests begin with NewGame, which puts a fresh player on the start
 * map and zeroes the test clock. They then drive time with Run in 10 ms frames and assert where
 * characters end up, what Use shows, or which pixels a render produces.
 */
using System;
using Microsoft.Xna.Framework;
using Telrovio.PokeTactics.DataBase;
using Telrovio.PokeTactics.Options;
using Telrovio.PokeTactics.Texts;
using Telrovio.XNA.Controls;
using Xunit;
using static Telrovio.PokeTactics.Tests.TestGame;
namespace Telrovio.PokeTactics.Tests {
	/// <summary>
	/// One test for each job, on the shipped content.
	/// </summary>
	public class JobTests {
		[Fact]
		public void StartLoadsOptionsAndEveryModule() {
			Assert.NotNull(Circle.GraphicsDevice);
			Assert.True(DB.Modules.ContainsKey(1));
			Assert.Equal("Content/main/meadow.xml", DB.MapDescs[1].FileName);
			// path_D is a tile of its own, not the holder fallback.
			Assert.IsType<AnimatedBackground>(DB.Tiles["water"]);
			Assert.NotSame(DB.Tiles["holder"], DB.Tiles["path_D"]);
			Assert.Equal(2, DB.Objects["tree"].SizeY);
			Assert.NotNull(DB.Skins["walker"]);
			// options.xml names language 2.
			Assert.Equal("Enter: новая игра", DB.T[TC.Page.Menu, 1]);
			Assert.Equal(3, DB.Pokes.Count);
		}

		[Fact]
		public void NewGameLoadsTheStartMapAndPlacesThePlayer() {
			Location location = NewGame();
			Assert.Equal(GameState.MainGame, Circle.state);
			Assert.Equal("Зелёный луг", location.NameS);
			Assert.Equal(TileType.Blocked, location[15, 0].Type);
			Assert.Equal(TileType.RampS, location[4, 9].Type);
			Assert.Equal(TileType.Blocked, location[15, 11].Type);
			Assert.Equal(TileType.Normal, location[10, 5].Type);
			// (10, 5) is Normal by type, yet GetAval reports it Blocked, so GetAval answers for
			// more than the tile's own type.
			Assert.Equal(TileType.Blocked, location.GetAval(10, 5, null));
			Run(500, location.Update);
			Assert.Equal(new Point(8, 6), new Point(Circle.player.X, Circle.player.Y));
			// With no character given, the player's own tile reads Blocked; RuleTests passes the
			// player itself and gets Normal.
			Assert.Equal(TileType.Blocked, location.GetAval(8, 6, null));

			System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "short.xml"), "<?xml version=\"1.0\"?><map><tiles><r><t t=\"0\">grass</t></r></tiles></map>");
			// The map declares 2x2 but its file holds one row of one tile, so (0, 1), which is
			// missing from the file, reads Blocked.
			Location short_map = new Location(new LocationDesc(Xml("<map id='1' fname='short.xml' sizex='2' sizey='2' />"), System.IO.Path.GetTempPath()));
			Assert.Equal(TileType.Blocked, short_map.GetAval(0, 1, null));
		}

		[Fact]
		public void GoDirStepsOneTileOrTurnsAtABlock() {
			Location location = NewGame();
			Player player = Circle.player;
			player.GoDir(NPCDir.East);
			// One step takes more than 100 ms and at most 500 ms, and CurrentStep reaches 100 when
			// it is done.
			Run(100, location.Update);
			Assert.True(player.CurrentStep < 100);
			Run(400, location.Update);
			Assert.Equal(100, player.CurrentStep);
			player.GoDir(NPCDir.East);
			Run(500, location.Update);
			Assert.Equal(10, player.X);
			player.GoDir(NPCDir.North);
			Run(500, location.Update);
			// The step north from (10, 6) is refused, but the player still turns to face North.
			Assert.Equal(new Point(10, 6), new Point(player.X, player.Y));
			Assert.Equal(NPCDir.North, player.Dir);
		}

		[Fact]
		public void GoToWalksTheLongerAxisFirst() {
			Location location = NewGame();
			Player player = Circle.player;
			player.GoTo(12, 5);
			Run(300, location.Update);
			// From (8, 6) to (12, 5) the x distance 4 is longer than the y distance 1, so the
			// first step goes East to (9, 6).
			Assert.Equal(new Point(9, 6), new Point(player.X, player.Y));
			Run(3000, location.Update);
			Assert.Equal(new Point(12, 5), new Point(player.X, player.Y));
		}

		[Fact]
		public void UseShowsWhatThePlayerFaces() {
			Location location = NewGame();
			Player player = Circle.player;
			player.GoTo(12, 5);
			Run(3000, location.Update);
			player.GoDir(NPCDir.West);
			Run(500, location.Update);
			player.Use_Press();
			Assert.Equal(DB.T[TC.Page.Dialogs, 1], location.StrToShow);
			player.GoDir(NPCDir.East);
			// GoDir clears the shown string at once, before any update.
			Assert.Equal("", location.StrToShow);
			Run(500, location.Update);
			player.GoDir(NPCDir.East);
			Run(500, location.Update);
			player.Use_Press();
			Assert.Equal(DB.T[TC.Page.Dialogs, 2], location.StrToShow);
			player.GoDir(NPCDir.South);
			Run(500, location.Update);
			player.Use_Press();
			Assert.Equal("x:12   y:7", location.StrToShow);
		}

		[Fact]
		public void NPCFollowsItsRouteAndRetriesABlockedStep() {
			Location location = NewGame();
			NPC walker = new NPC(Xml("<n x='7' y='4' skin='walker' route='E2sW' />"), location);
			Run(500, location.Update, walker.Update);
			Assert.Equal(new Point(8, 4), new Point(walker.X, walker.Y));
			Assert.Equal(NPCDir.East, walker.Dir);
			Run(100, location.Update, walker.Update);
			Assert.Equal(NPCDir.South, walker.Dir);
			Assert.Equal(8, walker.X);
			Run(100, location.Update, walker.Update);
			Assert.Equal(NPCDir.West, walker.Dir);
			Assert.Equal(7, walker.X);

			// Stepping East from (7, 6) means entering the player's tile (8, 6), so the NPC waits;
			// once the player is sent North, the retried step gets through.
			NPC blocked = new NPC(Xml("<n x='7' y='6' skin='walker' route='E9' />"), location);
			Run(300, location.Update, blocked.Update);
			Assert.Equal(7, blocked.X);
			Circle.player.GoDir(NPCDir.North);
			Run(600, location.Update, blocked.Update);
			Assert.Equal(8, blocked.X);
		}

		[Fact]
		public void OptionsSaveAndLoadKeepLanguageAndDebugFlag() {
			try {
				Opt.Language = 3;
				Opt.Debug.ShowMapAval = true;
				Opt.ScreenWidth = 1;
				// Save and Load carry Language and Debug.ShowMapAval through, but a ScreenWidth of
				// 1 comes back as 800.
				Opt.Load(Opt.Save());
				Assert.Equal(3u, Opt.Language);
				Assert.True(Opt.Debug.ShowMapAval);
				Assert.Equal(800, Opt.ScreenWidth);
			} finally {
				// Opt is static and shared by every test, so the defaults are restored even when
				// an assertion fails.
				Opt.Defaults();
			}
		}

		[Fact]
		public void TextKeepsItsOwnLanguage() {
			// A Text of language 1 reads the same file that DB loaded for language 2 and keeps
			// only its own strings.
			Text english = new Text(1);
			english.Load(Xml(System.IO.File.ReadAllText("Content/main/text.xml")));
			Assert.Equal("Green Meadow", english[TC.Page.LocName, 1]);
			Assert.Equal("Зелёный луг", DB.T[TC.Page.LocName, 1]);
		}

		[Fact]
		public void LocationDrawPutsTilesObjectsAndSkinsInPlace() {
			Location location = NewGame();
			Color[] pixels = Render(location.Draw);
			// With the player on (8, 6) tile (i, j) starts at (44 + 32i, 88 + 32j).
			Func<int, int, Color> at = (i, j) => pixels[(88 + 32 * j + 16) * 800 + 44 + 32 * i + 16];
			// at() reads the centre of each tile, 16 pixels in, from the 800-wide row-major
			// buffer.
			Assert.Equal(new Color(0x4c, 0xaf, 0x50), at(1, 1));
			Assert.Equal(new Color(0xf0, 0xd0, 0x20), at(3, 6));
			Assert.Equal(new Color(0xff, 0x00, 0xff), at(15, 11));
			Assert.Equal(new Color(0x2e, 0x7d, 0x32), at(11, 2));
			Assert.Equal(new Color(0x5d, 0x40, 0x37), at(11, 3));
			Assert.Equal(new Color(190, 10, 10), at(8, 6));
			Assert.Equal(new Color(180, 80, 0), at(10, 5));
		}

		[Fact]
		public void PokemonHoldsItsInfoAndStats() {
			Pokemon pokemon = new Pokemon(2, 5);
			Assert.Same(DB.Pokes[2], pokemon.PokeInfo);
			// Base HP 40 and Spd 66 at level 5, with an IV from 0 to 31.
			Assert.InRange(pokemon.Stat[Stats.HP], 19, 20);
			Assert.InRange(pokemon.Stat[Stats.Spd], 11, 13);
		}
	}
}
