using System.Collections.Generic;

using Telrovio.PokeTactics.DataBase;

namespace Telrovio.PokeTactics
{
    public class Pokemon
    {
        private uint base_id;
        /// <summary>
        /// Setting this property also refreshes pokeinfo, so the two never go out of sync.
        /// </summary>
        protected uint base_ID
        {
            get
            {
                return base_id;
            }
            set
            {
                base_id = value;
                pokeinfo = DB.Pokes[value];
            }
        }

        private PokemonInfo pokeinfo;
        public PokemonInfo PokeInfo{ get{ return pokeinfo;} }

        private Dictionary<Stats, int> EV;
        private Dictionary<Stats, int> IV;
        private Dictionary<Stats, int> stat;            
        public Dictionary<Stats,int> Stat { get { return stat; } }

        private int exp;
        private int level;

        public Pokemon(uint id,int level)
        {
            EV = new Dictionary<Stats, int>();
            IV = new Dictionary<Stats, int>();
            // This loop relies on the Stats values from HP to Spd being contiguous.
            for(Stats s = Stats.HP; s<=Stats.Spd; ++s)
            {
                EV.Add(s,0);
                // Utils.Rnd leaves out its upper bound, so IV values fall in 0..31.
                IV.Add(s,Utils.Rnd(0,32));
            }
            this.level = level;
            this.base_id = id;
            this.pokeinfo = DB.Pokes[base_id];
            stat = new Dictionary<Stats, int>();
            // A stat grows with the level from twice the base stat, the IV and a quarter of the EV;
            // HP then gets level + 10 on top, the others 5.
            foreach(Stats s in EV.Keys)
                stat.Add(s, (2*pokeinfo.BaseStat[s] + IV[s] + EV[s]/4)*level/100 + (s==Stats.HP ? level+10 : 5));

        }
    }
}
