/*
 * Loads one module from its XML node by reading the module id and base path. For each child
 * element, it loads the file named in the element's text, relative to that path, and hands the
 * loaded content to the matching global DB table. Child names that match no case are skipped.
 */
using System;
using XNA=Microsoft.Xna.Framework;
using System.Xml;

namespace Telrovio.PokeTactics.DataBase
{
	public class Module
	{
		/// <summary>
		/// ID экземпляра.
		/// </summary>		
		public uint id;

        private string base_path;

		public Module(XmlNode xml)
		{
			id = uint.Parse(xml.Attributes["id"].Value);
			base_path = xml.Attributes["path"].Value;
			// A single XmlDocument is reused: each Load replaces the previous file's content.
			XmlDocument t_xd = new XmlDocument();
			foreach(XmlNode i in xml.ChildNodes)
				switch(i.Name)
				{
					case "mapdesc":
						t_xd.Load(base_path + i.InnerText);
						// ChildNodes[1] is taken as the root element, which fits files whose first
						// node is the XML declaration.
						foreach(XmlNode e in t_xd.ChildNodes[1].ChildNodes)
						{
							LocationDesc temp = new LocationDesc(e,base_path);
							DB.MapDescs.Add(temp.ID,temp);
						}
						break;
					case "tileset":
						t_xd.Load(base_path + i.InnerText);
						DB.Tiles.AddTiles(t_xd.ChildNodes[1]);
						break;
					case "objects":
						t_xd.Load(base_path + i.InnerText);
						DB.Objects.Add(t_xd.ChildNodes[1]);
						break;
					case "npcskins":
						t_xd.Load(base_path + i.InnerText);
						DB.Skins.Add(t_xd.ChildNodes[1]);
						break;
					case "text":
						t_xd.Load(base_path + i.InnerText);
						DB.T.Load(t_xd.ChildNodes[1]);
						break;
					case "pokes":
						t_xd.Load(base_path + i.InnerText);
                        foreach (XmlNode e in t_xd.ChildNodes[1].ChildNodes)
                        {
                            // Only "poke" elements, in any letter case, become entries; other
                            // nodes are ignored.
                            if (e.Name.ToLower() == "poke")
                            {
                                PokemonInfo temp = new PokemonInfo(e);
                                DB.Pokes.Add(temp.ID, temp);
                            }
                        }
						break;
				}
		}
	}
}
