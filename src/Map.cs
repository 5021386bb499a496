/*
 * Defines enums for character animation frames, facing and terrain kinds, plus LocationTile, a
 * single map cell. A cell holds a base Background, an optional overlay and a terrain type. Draw
 * paints the base and then the overlay into the same TileSize square, so the overlay appears on
 * top.
 */
using System;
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
	public enum NPCAnim { Idle, Step1, Step2, Step3 };
	public enum NPCDir { South, North, West, East };

	public enum TileType { Normal, Blocked, Water, PokeGrass, RampN, RampW, RampE, RampS }
	public class LocationTile {
		Background Tile;
		Background Tile2;
		TileType type;
		public TileType Type { get { return type; } }
		/// <summary>
		/// x and y are the pixel position of the cell's top-left corner; Tile is used without a
		/// null check, so it must always be set.
		/// </summary>
		public void Draw(int x,int y,SpriteBatch sb){
			Tile.Draw(new Rectangle(x, y, Opt.Game.TileSize, Opt.Game.TileSize), sb);
			if (Tile2 != null) Tile2.Draw(new Rectangle(x, y, Opt.Game.TileSize, Opt.Game.TileSize), sb);
		}
		public void Update(GameTime gt) {
			Tile.Update(gt);
			if (Tile2 != null) Tile2.Update(gt);
		}
		/// <summary>
		/// The single-layer form passes a null overlay, which Draw and Update both skip.
		/// </summary>
		public LocationTile(Background T1, TileType tt):this(T1,null,tt){}
		public LocationTile(Background T1, Background T2,TileType tt) {
			Tile = T1;
			Tile2 = T2;
			type = tt;
		}
	}


}
