/*
 * Holds the game's shared catalogs as static fields on DB, built by Init from a content manager
 * and a language id. It also declares the enums for creature types, egg and experience groups,
 * texture slots and stats. Every catalog field starts null until Init runs, so code that reads DB,
 * such as TileSet reading DB.Textures, depends on Init being called first.
 */
using System.Collections.Generic;
using Telrovio.XNA.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Telrovio.PokeTactics.DataBase;
using Telrovio.PokeTactics.Options;
namespace Telrovio.PokeTactics.DataBase {
	/// <summary>
	/// UNKNOWN is pinned to 99, so the values are not contiguous and casting an int from 18 to 98
	/// gives an unnamed value.
	/// </summary>
	public enum PokeType { None, Normal, Fyghting, Flying, Poison, Ground, Rock, Bug, Ghost, Steel, Fire, Water, Grass, Electric, Psyhic, Ice, Dragon, Dark, UNKNOWN=99 };
	public enum EggGroup { Monster, Water1, Bug, Flying, Ground, Fairy, Plant, Humanshape, Water3, Mineral, Indenterminate, Water2, Ditto, Dragon, None };
	public enum ExpGroup { Erratic, Fast, MediumFast, MediumSlow, Slow, Frustrating };
	public enum PokeTexture { Small, Small_S, Big, Big_S, Fight_N1, Fight_N2, Fight_S1, Fight_S2, Fight_W1, Fight_W2, Fight_E1, Fight_E2 }
	public enum Stats {HP,Att,Def,SAtt,SDef,Spd}
	public static class DB {
		public static Dictionary<uint, PokemonInfo> Pokes;
		/// <summary>
		/// Each call replaces every catalog with a new empty one, so calling Init again discards
		/// anything already loaded.
		/// </summary>
		public static void Init(ContentManager content,uint lang) {
			T = new Texts.Text(lang);
			Textures = new TextureManager(content);
			Modules = new Dictionary<uint, Module>();
			MapDescs = new Dictionary<uint, LocationDesc>();
			Pokes = new Dictionary<uint, PokemonInfo>();
			Tiles = new TileSet();
			Skins = new NPCSkinList();
			Objects = new MapObjectList();
		}
		public static Dictionary<uint, Module> Modules = null;
		public static TextureManager Textures = null;
		public static TileSet Tiles=null;
		public static NPCSkinList Skins=null;
		public static Dictionary<uint, LocationDesc> MapDescs = null;
		public static Texts.Text T = null;
		public static MapObjectList Objects = null;
	}
}
