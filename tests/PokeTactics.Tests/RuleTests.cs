/*
 * Checks the rules beneath the jobs on the same shared game and clock: ramps, what blocks a tile,
 * route letters and digits, how animations end, tile-set naming and fallback, and the exceptions
 * thrown on bad XML and options.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;
using Telrovio.PokeTactics.DataBase;
using Telrovio.PokeTactics.Options;
using Telrovio.XNA.Controls;
using Xunit;
using static Telrovio.PokeTactics.Tests.TestGame;
namespace Telrovio.PokeTactics.Tests {
	/// <summary>
	/// The rules and error paths that the jobs rest on.
	/// </summary>
	public class RuleTests {
		[Fact]
		public void RampIsEnteredFromItsHighSideAndSlidesOneTileOn() {
			Location location = NewGame();
			Player player = Circle.player;
			player.GoTo(11, 8);
			Run(3000, location.Update);
			player.GoDir(NPCDir.East);
			Run(1000, location.Update);
			// Going East from (11, 8) onto the ramp ends on (12, 7), one tile further on, and
			// going South from there only turns the player.
			Assert.Equal(new Point(12, 7), new Point(player.X, player.Y));
			player.GoDir(NPCDir.South);
			Run(500, location.Update);
			Assert.Equal(new Point(12, 7), new Point(player.X, player.Y));
			Assert.Equal(NPCDir.South, player.Dir);
		}

		[Fact]
		public void WaterCharactersAndOutsideBlock() {
			Location location = NewGame();
			Player player = Circle.player;
			Assert.Equal(TileType.Blocked, location.GetAval(-1, 3, null));
			Assert.Equal(TileType.Blocked, location.GetAval(3, 12, null));
			// Passing the player makes its own tile read Normal, unlike the Blocked seen with
			// null.
			Assert.Equal(TileType.Normal, location.GetAval(8, 6, player));
			player.GoTo(10, 8);
			Run(3000, location.Update);
			player.GoDir(NPCDir.South);
			Run(500, location.Update);
			// The step south from (10, 8) is refused.
			Assert.Equal(new Point(10, 8), new Point(player.X, player.Y));
		}

		[Fact]
		public void UnknownRouteLetterCostsOneFrameAndDigitsWaitThatManySteps() {
			Location location = NewGame();
			NPC npc = new NPC(Xml("<n x='5' y='5' skin='walker' route='x9S' />"), location);
			// After 900 ms the NPC still stands on y 5; within 100 ms more the S step has taken it
			// to y 6.
			Run(900, npc.Update);
			Assert.Equal(5, npc.Y);
			Run(100, npc.Update);
			Assert.Equal(6, npc.Y);
		}

		[Fact]
		public void LoopStartsAgainAndOnceStaysOnTheLastFrame() {
			AssertWaterColourAfter1200ms(AnimationType.Loop, new Color(0x1e, 0x60, 0xc8));
			AssertWaterColourAfter1200ms(AnimationType.Once, new Color(0x4a, 0x8e, 0xf0));
		}

		static void AssertWaterColourAfter1200ms(AnimationType type, Color after) {
			List<Rectangle> frames = new List<Rectangle> { new Rectangle(64, 0, 32, 32), new Rectangle(96, 0, 32, 32) };
			AnimatedBackground water = new AnimatedBackground(new FrameAnimation(DB.Textures["main/tiles"], frames, type, 2));
			// One update of 1200 ms at 2 fps gives frame (int)(1.2 * 2) = 2; Loop takes 2 % 2 = 0,
			// the first frame, and Once takes Math.Min(2, 1) = 1, the last.
			water.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(1200)));
			Assert.Equal(after, Render(sb => water.Draw(new Rectangle(0, 0, 32, 32), sb))[0]);
		}

		[Fact]
		public void TileSetCutsBorderSetsAndFallsBackToHolder() {
			TileSet tiles = new TileSet();
			tiles.AddTiles(Xml("<tileset><tex name='main/tiles'><t name='holder' x='6' y='0' /><b name='p' x='1' y='4' /></tex></tileset>"));
			// Each of the three 1x1 draws lands on its own pixel in the first row, pixels[0] to
			// pixels[2].
			Color[] pixels = Render(sb => {
				tiles["p"].Draw(new Rectangle(0, 0, 1, 1), sb);
				tiles["p_0"].Draw(new Rectangle(1, 0, 1, 1), sb);
				tiles["p_D"].Draw(new Rectangle(2, 0, 1, 1), sb);
			});
			Assert.Equal(new Color(0xe0, 0xc8, 0x90), pixels[0]);
			Assert.Equal(new Color(0xc8, 0xa8, 0x70), pixels[1]);
			Assert.Equal(new Color(0xb0, 0x90, 0x60), pixels[2]);
			// p_E gives back the holder object itself.
			Assert.Same(tiles["holder"], tiles["p_E"]);
			Assert.Throws<ArgumentException>(() => tiles.AddTiles(Xml("<tiles />")));
		}

		[Fact]
		public void LocationDescNeedsItsAttributes() {
			Assert.Throws<ArgumentException>(() => new LocationDesc(Xml("<map id='1' />"), ""));
		}

		[Fact]
		public void OptionsLoadThrowsOnALanguageThatIsNotANumber() {
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<?xml version=\"1.0\"?><options><language>en</language></options>");
			// The language element must parse as a number.
			Assert.Throws<FormatException>(() => Opt.Load(doc));
			Opt.Defaults();
		}
	}
}
