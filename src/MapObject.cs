/*
 * A map object spanning sx by sy tiles, drawn as one Background stretched over that whole area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Telrovio.XNA.Controls;
using Telrovio.PokeTactics.Options;
using Telrovio.PokeTactics.DataBase;
namespace Telrovio.PokeTactics {
	public class MapObject {
		
		int sx, sy;
		public int SizeX { get { return sx; } }
		public int SizeY { get { return sy; } }
		Background back;
		public MapObject(Background Back, int Sx, int Sy) {
			back = Back;
			sx = Sx;
			sy = Sy;
		}
		public void Update(GameTime gt){
			back.Update(gt);
		}
		/// <summary>
		/// The object is anchored at its bottom-left tile, with its rectangle raised by sy-1 tiles:
		/// with TileSize 32 and sy 3, drawing at y=200 covers pixels 136 to 231.
		/// </summary>
		public void Draw(SpriteBatch sb,int x,int y) {
			int ds = Opt.Game.TileSize;
			back.Draw(new Rectangle(x, y - ds * (sy - 1), sx * ds, sy * ds), sb);
		}
	}
}
