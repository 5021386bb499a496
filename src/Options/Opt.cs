/*
 * Keeps global settings in static fields, with nested Game and Debug groups, and reads and writes
 * them as XML. Load first resets everything through Defaults and then overrides only the language
 * and the debug map flag. Screen size, window mode and all sprite sizes therefore always keep
 * their defaults. Save writes those same two settings in the layout that Load expects.
 */
using System;
using System.Xml;
namespace Telrovio.PokeTactics.Options {
	static public class Opt{
		
		public static uint Language;
		public static int ScreenWidth;
		public static int ScreenHeight;
		public static bool Window;
		public static void Load(XmlDocument xml) {
			Defaults();
			// ChildNodes[1] expects the XML declaration as node 0 and the options root as node 1,
			// the layout Save produces; unknown element names are ignored.
			foreach (XmlNode n in xml.ChildNodes[1].ChildNodes) {
				switch (n.Name.ToLower()) {
					case "language": 
						Language = uint.Parse(n.InnerText);
						break;
					case "debug":
						foreach (XmlNode n2 in n.ChildNodes)
							switch (n2.Name.ToLower()) {
							  case "showmapaval":
								// bool.Parse accepts "True" and "False" in any case, which matches
								// the bool.ToString text written by Save.
								Debug.ShowMapAval = bool.Parse(n2.InnerText);
								break;
						  }
					 break;
				}
			}
		}
		public static void Defaults() {
			Language = 1;
			ScreenHeight = 600;
			ScreenWidth = 800;
			Window = true;
			// TileSize is the pixel multiplier used by TileSet and MapObject for all tile
			// coordinates.
			Game.TileSize = 32;
			Game.FightPokeSize = 32;
			Game.SmallPokeSize = 32;
			Game.BigPokeSize = 128;
			Debug.ShowMapAval = false;
		}
		public static XmlDocument Save() {
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlNode root = doc.CreateElement("options");
			XmlNode child = doc.CreateElement("language");
			child.InnerText = Language.ToString();
			root.AppendChild(child);
			child = doc.CreateElement("debug");
			XmlNode child2=doc.CreateElement("showmapaval");
			child2.InnerText=Debug.ShowMapAval.ToString();
			child.AppendChild(child2);
			root.AppendChild(child);
			doc.AppendChild(root);
			return doc;
		}
		public static class Game {
			public static int TileSize;
			public static int SmallPokeSize;
			public static int BigPokeSize;
			public static int FightPokeSize;
		}
		public static class Debug {
			public static bool ShowMapAval;
		}
	}

}
