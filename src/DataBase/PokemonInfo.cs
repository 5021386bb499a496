using System.Xml;
namespace Telrovio.PokeTactics.DataBase {
	/// <summary>
	/// One poke element of a module's pokes file.
	/// </summary>
	public class PokemonInfo {
		uint id;
		public uint ID { get { return id; } }
		public PokemonInfo(XmlNode poke) {
			id = uint.Parse(poke.Attributes["id"].Value);
		}
	}
}
