/*
 * Holds one map's description, read from an XML node: its numeric id, the map file path and its
 * width and height in tiles. Name returns the same id as ID, and NameS uses that id to look up the
 * map's name on the location-name text page.
 */
using System;
using System.Xml;

using Telrovio.PokeTactics.DataBase;
using Telrovio.PokeTactics.Options;
using Telrovio.PokeTactics.Texts;



namespace Telrovio.PokeTactics.DataBase
{
    public class LocationDesc
    {
        
        private uint id;
        public uint ID {get{return id;}}

        public uint Name
        {
            get{ return id; }
        }

        public string NameS
        {
            get { return DB.T[TC.Page.LocName, id]; }
        }

        private string fname;
        public string FileName
        {
            get { return fname; }
        }

        private int sx;
        public int SizeX { get { return sx; } }

        private int sy;
        public int SizeY { get { return sy; } }

        public LocationDesc(XmlNode xml, string b_path)
        {
            try
            {
                id = uint.Parse(xml.Attributes["id"].Value);
                // b_path is joined to the file name as it stands, with no separator added.
                fname = b_path + xml.Attributes["fname"].Value;
                sx = int.Parse(xml.Attributes["sizex"].Value);
                sy = int.Parse(xml.Attributes["sizey"].Value);
            }
            catch
            {
                // The bare catch turns any failure into this one ArgumentException. That includes
                // a missing attribute (null reference) or a bad number, and the original exception
                // is dropped.
                throw new ArgumentException("Узел не является допустимым описанием территории");
            }
        }

    }
}
