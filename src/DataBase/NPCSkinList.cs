using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Telrovio.XNA.Controls;
using Telrovio.PokeTactics.Options;

namespace Telrovio.PokeTactics.DataBase
{
	/// <summary>
	/// Хранит коллекцию объектов-масок текстуры скина.
	/// </summary>
	public class NPCSkinList
	{
		/// <summary>
		/// Таблица объектов-масок (Name, Mask).
		/// </summary>		
		Dictionary<string,NPCSkin> list;
		
		/// <summary>
		/// Индексированное свойство объектов-масок по имени (read-only).
		/// </summary>
		public NPCSkin this[string name]
		{
			get
			{
				// An unknown name throws KeyNotFoundException; unlike map objects, there is no
				// fallback.
				return list[name];
			}
		}
		
		///<summary>Создает экземпляр NPCSkinList.</summary>
		public NPCSkinList()
		{list = new Dictionary<string, NPCSkin>();}
		
		///<summary>Добавляет элемент в коллекцию.</summary>
		///<param name="xml">Узел xml, представляющий маску.</param>
		public void Add(XmlNode xml)
		{
			foreach(XmlNode i in xml.ChildNodes)
			{
				Texture2D texture = DB.Textures[i.Attributes["name"].Value];
				// All skins in one group share the texture. The inner text is an integer that
				// NPCSkin receives.
				foreach(XmlNode j in i.ChildNodes)
					list.Add(j.Attributes["name"].Value,new NPCSkin(texture, int.Parse(j.InnerText)));
			}
		}
	}
}
