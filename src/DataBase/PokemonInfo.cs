using System;
using System.Collections.Generic;
using System.Xml;
namespace Telrovio.PokeTactics.DataBase {
	/// <summary>
	/// One poke element of a module's pokes file.
	/// </summary>
	public class PokemonInfo {
		uint id;
		public uint ID { get { return id; } }
		Dictionary<Stats, int> base_stat = new Dictionary<Stats, int>();
		/// <summary>
		/// The base stats, one attribute of the poke element for each Stats name.
		/// </summary>
		public Dictionary<Stats, int> BaseStat { get { return base_stat; } }
		public PokemonInfo(XmlNode poke) {
			id = uint.Parse(poke.Attributes["id"].Value);
			foreach (Stats s in Enum.GetValues(typeof(Stats)))
				base_stat.Add(s, int.Parse(poke.Attributes[s.ToString()].Value));
		}
	}
}
