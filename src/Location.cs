using System;
using System.Collections.Generic;
using System.Xml;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Telrovio.XNA.Controls;
using Telrovio.PokeTactics.DataBase;
using Telrovio.PokeTactics.Options;
using Telrovio.PokeTactics.Texts;


namespace Telrovio.PokeTactics
{
	///<summary>Описывает карту.</summary>
	public class Location
	{
		#region mapitem
		///<summary>Представляет предмет на карте</summary>
		private class mapitem: IComparable
		{
			///<summary>Свойство, возвращающее и позволяющий изменить кординаты предмета.</summary>
			///<returns>Точка с кординатамии объекта.</returns>
			///<remarks>Если это свойства переопределено - будут учитываться только переопределенные кординаты. В противном случае кординаты считаются из полей point.x и point.y</remarks>
			public virtual Point point {get{return p;} set{p=value;} }
			private Point p;
            #region C-tors
			
			///<summary>Создает кординаты из точки.</summary>
			///<param name="p">Точка, содержащая кординаты объекта.</param>
			public mapitem(Point p)
			{point = p;}

			///<summary> Создает mapitem без привязки к кординатам </summary>
			public mapitem() {}
            #endregion

			///<summary>Сравнивает расположение двух предметов для последовательного вывода.</summary>
			///<param name="obj1">Первый mapitem.</param>
			///<param name="obj2">Второй mapitem.</param>
			///<returns>Число больше нуля, если первый предмет ниже и правее и меньше нуля, если выше и левее. 0, если они расположены одинаково.</returns>
			public static int operator -(mapitem obj1,mapitem obj2) // >0 - 1>2 <0 - 1<2
			{
				// Y is weighted by 1000, so rows decide the order before columns. This holds only
				// while X differences stay below 1000. Example: (5,2)-(3,1) gives 1002.
				return (obj1.point.Y-obj2.point.Y)*1000 + (obj1.point.X - obj2.point.X);
			}

			/// <summary>
			/// Sorting uses this row-major order, so items further down are drawn later and overlap
			/// the ones above them.
			/// </summary>
			public int CompareTo(object obj)
			{
				mapitem t = (mapitem)obj;
				if(point.Y < t.point.Y) return -1;
				if(point.Y > t.point.Y) return 1;
				if(point.X < t.point.X) return -1;
				if(point.X > t.point.X) return 1;
				return 0;
			}
		}
		
		///<summary>Внутренний класс, описывающий объекты на карте.</summary>
		private class mapobj : mapitem
		{
			///<summary>Описание объекта.</summary>
			public MapObject obj;
			/// <summary>
			/// Точка со всеми необходимыми кординатами.
			/// </summary>		
			Point p;
			///<summary>Строка, которую необходимо вывести при взаимодействии с данным объектом.</summary>
			public string str_to_show;
			
			/// <summary>
			/// mapobj keeps its own point, so the base field p goes unused here.
			/// </summary>
			public override Point point{get{return p;} set{p=value;} }
			///<summary>Тип объекта. После инициализации должен быть задан.</summary>
			public MapObjType type;
			
			///<summary>Создает объект на карте.</summary>
			public mapobj(Point p, MapObject Obj) : base (p)
			{
				obj = Obj;
				type = MapObjType.None;
			}
			///<summary>Создает табличку на карте с текстом str_to_show.</summary>
			public mapobj(Point p, MapObject Obj,string str_to_show) : base (p)
			{
				obj = Obj;
				this.str_to_show = str_to_show;
				type = MapObjType.Sign;
			}
		}
		
		///<summary>Внутренний класс, описывающий NPC на карте.</summary>
		private class mapnpc : mapitem
		{
			public NPC obj;
			public override Point point
			{
				get
				{
					// The position is read live from the NPC, so a sort always sees the current
					// coordinates.
					return new Point(obj.X,obj.Y);
				}
				set
				{
					obj.X = value.X;
					obj.Y = value.Y;
				}
			}
			public mapnpc(NPC Obj)
			{
				obj = Obj;
			}
		}

		///<summary>Тип объекта на карте.</summary>
		private enum MapObjType
		{
			None,
			Sign
		}
		#endregion

        #region Map
        ///<summary>Описывает карту.</summary>
        private LocationTile[][] map;
        
        private LocationDesc desc;
        #endregion

        #region Indexators

        public LocationTile this[int x, int y]
        {
            get { return map[x][y]; }
        }
        #endregion

        #region Private Properties
        /// <summary>
		/// Игрок на данной карте.
		/// </summary>
		private Player player;
		///<summary>Текст, который необходимо вывести.</summary>
		///<remarks>Взаимодействие с различными объектам позволят присваивать данному свойству различные значения.</remarks>
		private string show_str;
		///<summary>Список объектов на карте.</summary>
		private List<mapobj> objects;
		///<summary>Список NPC на карте.</summary>
		private List<mapnpc> npclist;        
        #endregion

        #region Public Accessors
        public string StrToShow
		{get{return show_str;} set{show_str = value==null ? "" : value;} }
        public uint ID { get { return desc.ID; } }
        public uint Name { get { return desc.Name; } }
        public string NameS { get { return desc.NameS; } }
        public int SizeX { get { return desc.SizeX; } }
        public int SizeY { get { return desc.SizeY; } }
        #endregion

		///<summary>Создает карту по описанию.</summary>
		///<param name="description">Описание карты.</param>
		public Location (LocationDesc description)
		{
            desc = description;
			// The map is indexed [x][y], which is column-major, while the XML gives rows.
			map = new LocationTile[SizeX][];
            for(int i = 0;i<SizeX;i++)
                map[i] = new LocationTile[SizeY];
            objects = new List<mapobj>();
		    npclist = new List<mapnpc>();
			StrToShow="";
			
			XmlDocument mapload = new XmlDocument();
			mapload.Load(desc.FileName);
			
			int row,col;
			// ChildNodes[1] is expected to be the root element placed after the XML declaration.
			foreach(XmlNode p in mapload.ChildNodes[1].ChildNodes)
			{
				switch(p.Name.ToLower())
				{
					case "tiles":
						row=0;
						foreach(XmlNode o in p.ChildNodes)
						{
							col=0;
							foreach(XmlNode i in o.ChildNodes)
							{
								// The optional attribute c repeats one tile c times along a row.
								// Overflow beyond SizeX is dropped.
								int count = i.Attributes["c"] == null ? 1 : int.Parse(i.Attributes["c"].Value);
								TileType tl = (TileType)int.Parse(i.Attributes["t"].Value);
								Background bkg = DB.Tiles[i.InnerText];
								Background bkgo = i.Attributes["o"] == null ? null : DB.Tiles[i.Attributes["o"].Value];
								for(int ir=0;ir<count && col<SizeX;ir++)
								{
									map[col][row] = new LocationTile(bkg, bkgo ,tl);
									col++;
								}
							}
							while(col<SizeX)
								map[col++][row]=new LocationTile(DB.Tiles["holder"],TileType.Blocked);
							row++;
							if(row>=SizeY)
								break;
						}
						// Rows that the file leaves out are filled with holder tiles too.
						for(;row<SizeY;row++)
							for(col=0;col<SizeX;col++)
								map[col][row]=new LocationTile(DB.Tiles["holder"],TileType.Blocked);
						break;
					case "objects":
						foreach(XmlNode o in p.ChildNodes)
						{
							switch(o.Name.ToLower())
							{
								//<O name="" x="3" y="9" />
								case "o":
									MapObject obj = DB.Objects[o.Attributes["name"].Value];
									foreach(XmlNode i in o.ChildNodes)	
										objects.Add(new mapobj(new Point(int.Parse(i.Attributes["x"].Value),int.Parse(i.Attributes["y"].Value)),obj));
								break;
								//<S name="" str="16" x="13" y="2" />
								case "s":
									MapObject obj_s = DB.Objects[o.Attributes["name"].Value];
									string str_s = o.Attributes["str"]==null ? "" : DB.T[TC.Page.Dialogs,uint.Parse(o.Attributes["str"].Value)];
									foreach(XmlNode i in o.ChildNodes)	
										objects.Add(new mapobj(new Point(int.Parse(i.Attributes["x"].Value),int.Parse(i.Attributes["y"].Value)),obj_s,str_s));
									break;
							}
						}
						break;
				case "npc":
					foreach(XmlNode o in p.ChildNodes)
						npclist.Add(new mapnpc(new NPC(o,this)));
					break;
				}
			
			}
			// Both lists must be sorted so Draw can merge them in depth order.
			objects.Sort();
			npclist.Sort();
		}
		
		///<summary>Вывод карты на экран.</summary>
		///<param name="sb">SpriteBatch</param>
		public void Draw(SpriteBatch sb)
		{
			// The map is shifted so the player sits near the screen centre. The -100 and -20
			// offsets shift that centre point.
			int t_x = Opt.ScreenWidth/2 - player.X * Opt.Game.TileSize - 100;
			int t_y = Opt.ScreenHeight/2 - player.Y * Opt.Game.TileSize - 20;
			// This gives the pixels of the step still to go. At CurrentStep 100 it is 0, and at 0
			// it is a full tile, which holds the camera back at the previous tile.
			int step_left = (Opt.Game.TileSize - (int)(Opt.Game.TileSize*player.CurrentStep/100f));
			switch(player.Dir)
			{
				case NPCDir.East: t_x += step_left; break;
				case NPCDir.West: t_x -= step_left; break;
				case NPCDir.South: t_y += step_left; break;
				case NPCDir.North: t_y -= step_left; break;
			}
			int i,j;
			for(i = 0;i<SizeX;i++)
				for(j = 0;j<SizeY;j++)
					map[i][j].Draw(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,sb);
			i = j = 0;
			while(i<objects.Count && j<npclist.Count)
			{			
				// This merges the two sorted lists. An object is drawn first while it is less than
				// 2 units ahead of the NPC in the row-major key.
				if(objects[i]-npclist[j]<2)
				{
					objects[i].obj.Draw(sb,t_x + objects[i].point.X*Opt.Game.TileSize, t_y + objects[i].point.Y*Opt.Game.TileSize);
					++i;
				}
				else
				{
					npclist[j].obj.Draw(sb,t_x + npclist[j].point.X*Opt.Game.TileSize, t_y + npclist[j].point.Y*Opt.Game.TileSize);
					++j;
				}
			}
		
			while(j<npclist.Count)
			{
				npclist[j].obj.Draw(sb,t_x + npclist[j].point.X*Opt.Game.TileSize, t_y + npclist[j].point.Y*Opt.Game.TileSize);
				++j;
			}
		
			while(i<objects.Count)
			{
				objects[i].obj.Draw(sb,t_x + objects[i].point.X*Opt.Game.TileSize, t_y + objects[i].point.Y*Opt.Game.TileSize);
				++i;
			}
			
			if(Opt.Debug.ShowMapAval)
			for(i = 0;i<SizeX;i++)
				for(j = 0;j<SizeY;j++)
					switch(map[i][j].Type)
					{
						case TileType.Blocked: DB.Tiles["d_blocked"].Draw(new Rectangle(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,Opt.Game.TileSize,Opt.Game.TileSize),sb); break;
						case TileType.PokeGrass: DB.Tiles["d_pokegrass"].Draw(new Rectangle(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,Opt.Game.TileSize,Opt.Game.TileSize),sb); break;
						case TileType.Water: DB.Tiles["d_water"].Draw(new Rectangle(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,Opt.Game.TileSize,Opt.Game.TileSize),sb); break;
						case TileType.RampN: DB.Tiles["d_ramp_n"].Draw(new Rectangle(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,Opt.Game.TileSize,Opt.Game.TileSize),sb); break;
						case TileType.RampE: DB.Tiles["d_ramp_e"].Draw(new Rectangle(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,Opt.Game.TileSize,Opt.Game.TileSize),sb); break;
						case TileType.RampW: DB.Tiles["d_ramp_w"].Draw(new Rectangle(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,Opt.Game.TileSize,Opt.Game.TileSize),sb); break;
						case TileType.RampS: DB.Tiles["d_ramp_s"].Draw(new Rectangle(i*Opt.Game.TileSize +t_x,j*Opt.Game.TileSize +t_y,Opt.Game.TileSize,Opt.Game.TileSize),sb); break;
					}
		}

		///<summary>Обновляет NPC на карте.</summary>
		///<param name="gt">Игровое время.</param>
		public void Update(GameTime gt)
		{
			foreach(mapnpc i in npclist)
				i.obj.Update(gt);
			// Sorting again keeps the depth order correct after NPCs move.
			npclist.Sort();
		}
		
		///<summary>Добавляет указанного игрока на карту.</summary>
		///<param name="pl">Игрок.</param>
		///<param name="x">X кординаты точки старта.</param>
		///<param name="y">Y кординаты точки старта.</param>
		public void AddPlayer(Player pl,int x,int y)
		{
			player = pl;
			// The player is added to npclist so that it is drawn, updated and blocks other
			// characters. It is added after the constructor sorted the list, and Update re-sorts
			// it.
			npclist.Add(new mapnpc(player));
			pl.AddToMap(this,x,y);
		}
		
		///<summary>Взаимодействие с предметом на карте, имеющим кординаты x и y.</summary>
		///<param name="x">X кординаты предмета.</param>
		///<param name="y">Y кординаты предмета.</param>
		public void Use(int x,int y)
		{
			// The coordinates are shown by default whenever nothing is found at the cell.
			StrToShow = string.Format("x:{0}   y:{1}",x,y);
			foreach(mapnpc i in npclist)
			{
				if(i.point.X == x && i.point.Y == y)
				{
					i.obj.Use();
					return;
				}
			}
			foreach(mapobj i in objects)
			{
				// Objects are anchored at their bottom-left tile. They cover SizeX tiles to the
				// right and SizeY tiles upward.
				if( (x>=i.point.X && x<i.point.X + i.obj.SizeX) && (y>i.point.Y-i.obj.SizeY && y <= i.point.Y ) )
					switch(i.type)
					{
						case MapObjType.Sign:
						{
							this.StrToShow = i.str_to_show;
							return;
						}
					}
			}
		}

		/// <summary>
		/// Outside the map counts as Blocked. `sender` is excluded so an NPC does not block itself.
		/// </summary>
		public TileType GetAval(int x,int y,NPC sender)
		{
			if(x<0 || y<0 || x>=desc.SizeX || y >= desc.SizeY) return TileType.Blocked;
			else
			{
				foreach(mapnpc i in npclist)
					if(i.point.X == x && i.point.Y == y && i.obj != sender) return TileType.Blocked;
				return map[x][y].Type;
			}
		}

	}	
}
