using System;
using System.Collections.Generic;
using System.Xml;

using Telrovio.XNA.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Telrovio.PokeTactics.Options;

namespace Telrovio.PokeTactics.DataBase
{
	/// <summary>
	/// Хранит коллекцию объектов-масок объектов карты.
	/// </summary>
	public class MapObjectList
	{
		/// <summary>
		/// Таблица объектов-масок (Name, Mask).
		/// </summary>		
		Dictionary<string, MapObject> list;
		
				
		/// <summary>
		/// Индексированное свойство объектов-масок по имени (read-only).
		/// </summary>
		public MapObject this[string name]
		{
			get
			{
			// An unknown name falls back to "holder", so that entry must be loaded before any
			// lookup.
			if(list.ContainsKey(name))
					return list[name];
				else
			return list["holder"];
			}
		}
		
		/// <summary>
		/// Создает экземпляр MapObjectList
		/// </summary>
		public MapObjectList()
		{
			list = new Dictionary<string, MapObject>();
		}
		
		/// <summary>
		/// Добавляет элемент в колекцию.
		/// </summary>
		/// <param name="xml">Узел xml, представляющий маск.</param>
		public void Add(XmlNode xml)
		{
			int x, y, sx, sy;
			Texture2D tex;
			foreach(XmlNode i in xml.ChildNodes)
			{
				tex = DB.Textures[i.Attributes["name"].Value];
				foreach(XmlNode j in i.ChildNodes)
					switch(j.Name.ToLower())
					{
						case "o":
							x = int.Parse(j.Attributes["x"].Value);
							y = int.Parse(j.Attributes["y"].Value);
							sx = int.Parse(j.Attributes["sx"].Value);
							sy = int.Parse(j.Attributes["sy"].Value);
							list.Add(j.Attributes["name"].Value ,
							         new MapObject(
							             new TextureBackground(tex,new Rectangle(x * Opt.Game.TileSize,y * Opt.Game.TileSize,sx * Opt.Game.TileSize,sy * Opt.Game.TileSize)),sx,sy));
						break;
						// Entries named "a" are accepted but nothing is loaded for them.
						case "a":
							break;
					}
			}
		}
		
		/// <summary>
		/// Реализует анимацию анимированных объектов-масок.
		/// </summary>
		/// <param name="gt">Игровое время.</param>
		public void Update(GameTime gt)
		{
			foreach(KeyValuePair<string, MapObject> i in list)
				i.Value.Update(gt);
		}
	}
}
