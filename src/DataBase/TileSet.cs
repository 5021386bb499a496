/*
 * Builds a name-to-tile catalog from XML tileset descriptions by cutting square regions, sized by
 * Opt.Game.TileSize, out of textures taken from DB.Textures. AddTiles walks texture nodes and
 * their children: "t" adds a static tile, "a" an animated one built from listed frames, and "b" a
 * named tile plus twelve neighbours. Animated tiles are also kept in a second list so that Update
 * advances only them. Lookups of unknown names fall back to a tile called "holder".
 */
using System;
using System.Collections.Generic;
using Telrovio.XNA.Controls;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Telrovio.PokeTactics.Options;	
namespace Telrovio.PokeTactics.DataBase {
	public class TileSet {
		Dictionary<string, Background> tiles;
		List<Background> need_update;
		/// <summary>
		/// If no "holder" tile was ever loaded, the fallback lookup itself throws
		/// KeyNotFoundException.
		/// </summary>
		public Background this[string name] {
			get {
				if (tiles.ContainsKey(name)) return tiles[name];
				else return tiles["holder"];
			}
		}
		public TileSet(){
			tiles = new Dictionary<string, Background>();
			need_update = new List<Background>();
		}
		/// <summary>
		/// x and y are tile coordinates, not pixels: with TileSize 32, (3,2) becomes a 32x32
		/// rectangle at pixel (96,64).
		/// </summary>
		public Background New_back(Texture2D tex, int x, int y) {
			x*=Opt.Game.TileSize;
			y*=Opt.Game.TileSize;
		  return new TextureBackground(tex, new Rectangle(x, y, Opt.Game.TileSize, Opt.Game.TileSize));
		}
		public void AddTiles(XmlNode xml) {
			// Only the root name is compared case-insensitively; the child names "t", "a" and "b"
			// must match exactly, and any other child is skipped.
			if (xml.Name.ToLower() == "tileset") {
				foreach (XmlNode n in xml.ChildNodes) {
					Texture2D tex = DB.Textures[n.Attributes["name"].Value];
					foreach (XmlNode n2 in n.ChildNodes) {
						switch (n2.Name) {
							case "t":
								// Dictionary.Add throws on a duplicate name, including names added
								// by an earlier AddTiles call on this instance.
								tiles.Add(n2.Attributes["name"].Value,new TextureBackground( tex,new Rectangle(int.Parse( n2.Attributes["x"].Value) * Opt.Game.TileSize, int.Parse( n2.Attributes["y"].Value) * Opt.Game.TileSize, Opt.Game.TileSize, Opt.Game.TileSize)) );
								break;
							case "a":
								// Any "t" value other than "loop" in any letter case produces a
								// one-shot animation.
								float fps = float.Parse( n2.Attributes["int"].Value);
								List<Rectangle> fr = new List<Rectangle>();
								AnimationType at = ( n2.Attributes["t"].Value.ToLower() == "loop") ? AnimationType.Loop : AnimationType.Once;
								foreach (XmlNode n3 in n2.ChildNodes) 
									fr.Add(new Rectangle(int.Parse(n3.Attributes["x"].Value) * Opt.Game.TileSize, int.Parse(n3.Attributes["y"].Value) * Opt.Game.TileSize, Opt.Game.TileSize, Opt.Game.TileSize));
								// The same Background object is returned for every lookup of this
								// name, so all cells using it share one animation state.
								Background bk = new AnimatedBackground( new FrameAnimation(tex, fr, at, fps));
								tiles.Add(n2.Attributes["name"].Value,bk);
								need_update.Add(bk);
								break;
							case "b":
								string name=n2.Attributes["name"].Value;
								int x = int.Parse(n2.Attributes["x"].Value);
								int y = int.Parse(n2.Attributes["y"].Value);
								// For a "b" cell at (x,y), suffixes _0 to _7 are the eight
								// surrounding cells read row by row from the top-left, skipping
								// the centre. _A/_B and _C/_D take the left and centre columns two
								// and three rows below. With x=5 and y=4, _0 is (4,3), _7 is (6,5)
								// and _D is (5,7).
								tiles.Add(name, New_back(tex, x, y));
								tiles.Add(name+"_0", New_back(tex, x-1, y-1));
								tiles.Add(name+"_1", New_back(tex, x, y-1));
								tiles.Add(name+"_2", New_back(tex, x+1, y-1));
								tiles.Add(name+"_3", New_back(tex, x-1, y));
								tiles.Add(name+"_4", New_back(tex, x+1, y));
								tiles.Add(name+"_5", New_back(tex, x-1, y+1));
								tiles.Add(name+"_6", New_back(tex, x, y+1));
								tiles.Add(name+"_7", New_back(tex, x+1, y+1));
								tiles.Add(name+"_A", New_back(tex, x-1, y+2));
								tiles.Add(name+"_B", New_back(tex, x, y+2));
								tiles.Add(name+"_C", New_back(tex, x-1, y+3));
								tiles.Add(name+"_D", New_back(tex, x, y+3));
								break;
						}
					}
				}
			} else throw new ArgumentException("Узел не является кооректным описанием набора тайлов");

		}
		/// <summary>
		/// Only animated tiles registered by AddTiles advance here; static tiles are never updated.
		/// </summary>
		public void Update(GameTime gt) {
			foreach (Background bk in need_update)
				bk.Update(gt);
		}
	}
}
