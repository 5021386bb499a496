using System;
using System.Collections.Generic;
using System.Xml;
namespace Telrovio.PokeTactics.Texts {
	public static class TC {
		/// <summary>
		/// The pages of a text file; ids are counted within a page.
		/// </summary>
		public enum Page { Dialogs, LocName, Menu }
	}
	/// <summary>
	/// The game's strings in one language, by page and id.
	/// </summary>
	public class Text {
		uint lang;
		Dictionary<TC.Page, Dictionary<uint, string>> pages;
		public Text(uint lang) {
			this.lang = lang;
			pages = new Dictionary<TC.Page, Dictionary<uint, string>>();
		}
		/// <summary>
		/// Reads one text file; each module may add its own. Every child of the root is a page
		/// named after TC.Page, its children are s elements with id and lang attributes, and only
		/// the strings of this Text's language are kept.
		/// </summary>
		public void Load(XmlNode root) {
			foreach (XmlNode p in root.ChildNodes) {
				TC.Page page = (TC.Page)Enum.Parse(typeof(TC.Page), p.Name, true);
				if (!pages.ContainsKey(page)) pages.Add(page, new Dictionary<uint, string>());
				foreach (XmlNode s in p.ChildNodes)
					if (uint.Parse(s.Attributes["lang"].Value) == lang)
						pages[page].Add(uint.Parse(s.Attributes["id"].Value), s.InnerText);
			}
		}
		public string this[TC.Page page, uint id] {
			get { return pages[page][id]; }
		}
	}
}
