using System.Xml;

using DB=Telrovio.PokeTactics.DataBase.DB;

using XNA=Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Telrovio.PokeTactics
{
	///<summary>Описывает NPC.</summary>
	///<remarks>
	///Поля этого класса обычно соответствуют атрибутам из xml.
	///</remarks>
	public class NPC:IUsable
	{
		///<summary>Внешний вид NPC</summary>
		protected NPCSkin skin;
		/// <summary>
		/// X кординаты NPC.
		/// </summary> 
		protected int x;
		/// <summary>
		/// Y кординаты NPC.
		/// </summary>		
		protected int y;
		/// <summary>
		/// Направление NPC.
		/// </summary>		
		protected NPCDir dir;
		/// <summary>
		/// Текущее состояние NPC.
		/// </summary>		
		protected NPCAnim step;
		/// <summary>
		/// Первый кадр перемещения.
		/// </summary>		
		protected float firststep;
		/// <summary>
		/// Скорость перемещения.
		/// </summary>		
		protected int speed;
		///<summary>Карта, на которой расположен NPC.</summary>
		public Location map;
		///<summary>Маршрут по которому ходит NPC.</summary>
		///<value>
		///Подчиняется правилу: n-north; s-south; e-east; w-west; 1-9 - количество ходов, которые необходимо переждать.
		///Если n,s,e,w - в верхнем регистре - то это не разворот а полноценный шаг.
		///Если NPC столкнулся с препятствием - он ждет ход и повторяет ту же команду.
		///</value>
		protected string route;
		///<summary>Номер команды, с которой нужно начать исполнять маршрут.</summary>
		protected int route_step;
		///<summary>Число шагов, которые NPC ждет.</summary>
		protected int route_wait;
		/// <summary>
		/// Определяет действие, которое выполняет NPC в данный момент.
		/// </summary>
		public enum State
		{
			/// <summary>
			/// NPC ничего не делает.
			/// </summary>			
			None,
			/// <summary>
			/// NPC идет.
			/// </summary>			
			Move,
			/// <summary>
			/// NPC ждет.
			/// </summary>			
			Wait
		}
		///<summary>Состояние NPC.</summary>
		State state;
		///<summary>Строка, которую нужно показать при взаимодействии с NPC.</summary>
		protected string str_dialog;
		/// <summary>
		/// X кординаты NPC.
		/// </summary> 
		public int X { get{ return x; } set{ x = value; } }
		/// <summary>
		/// Y кординаты NPC.
		/// </summary>	
		public int Y { get{ return y; } set{ y = value; } }
		/// <summary>
		/// Направление NPC.
		/// </summary>		
		public NPCDir Dir { get { return dir; } set { dir = value; } }

		///<summary>Создает экземпляр пустого класса для производных.</summary>
		protected NPC()
		{
			// An empty route makes Update skip the route logic, so a derived NPC never reads
			// route[route_step].
			route = "";
		}

		///<summary>Создает инициализированный NPC.</summary>
		///<param name="xml">Узел xml, содержащий атрибуты (x,y,dir,step,skin,route,dialog)</param>
		///<param name="Map">Карта, на которой расположен NPC.</param>
		public NPC(XmlNode xml,Location Map)
		{
			map = Map;
			// x, y and skin are required attributes; a missing one throws while the map is
			// loading.
			x = int.Parse(xml.Attributes["x"].Value);
			y = int.Parse(xml.Attributes["y"].Value);
			dir = (NPCDir)(xml.Attributes["dir"] == null ? 0 : int.Parse(xml.Attributes["dir"].Value));
			// speed is milliseconds per animation frame; a value of 0 would divide by zero in
			// Update.
			speed = xml.Attributes["speed"]==null ? 100 : int.Parse(xml.Attributes["speed"].Value);
			step = NPCAnim.Idle;
			// The skin name must exist in DB.Skins; this lookup has no fallback entry.
			skin = DB.Skins[xml.Attributes["skin"].Value];
			route = xml.Attributes["route"] == null ? "" : xml.Attributes["route"].Value;
			route_step = 0;
			state = State.None;
			// Dialog text is resolved once at load time, so a later text reload does not change
			// it.
			str_dialog = xml.Attributes["dialog"] == null ? "" : DB.T[Texts.TC.Page.Dialogs, uint.Parse(xml.Attributes["dialog"].Value)];
			
		}
		
		///<summary>Рисует NPC</summary>
		///<param name="sb">SpriteBatch</param>
		///<param name="x">X кординаты</param>
		///<param name="y">Y кординаты</param>
		public void Draw(SpriteBatch sb,int x,int y)
		{
			skin.Draw(sb,x,y,dir,step);
		}
		
		///<summary>NPC делает шаг в указанном направлении</summary>
		///<param name="direct">Куда шагать</param>
		///<returns>Удалось шагнуть или нет.</returns>
		protected bool Step(NPCDir direct)
		{
			int t_x=0, t_y=0;
			switch(direct)
			{
				case NPCDir.East: t_x++; break;
				case NPCDir.West: t_x--; break;
				case NPCDir.North: t_y--; break;
				case NPCDir.South: t_y++; break;
			}
			// GetAval reports a tile held by another NPC as Blocked, so characters never step onto
			// each other.
			TileType target = map.GetAval(x+t_x,y+t_y,this);
			// The NPC turns to face the target direction even when the step fails.
			dir = direct;
			// A ramp can only be entered from its high side; walking up against the ramp direction
			// counts as blocked.
			if(target == TileType.Blocked
			|| target== TileType.Water
			|| (target==TileType.RampN && direct==NPCDir.South)
			|| (target==TileType.RampE && direct==NPCDir.West)
			|| (target==TileType.RampW && direct==NPCDir.East)
			|| (target==TileType.RampS && direct==NPCDir.North) )
			{
				Wait(1);
				if((route!=null)&&(route.Length>0))
					route_step=((route_step-1) + route.Length)%route.Length;
				return false;
			}
			else
			{
				// The position changes at the start of the step; the frames Step1..Step3 then
				// animate the move from the old tile to the new one.
				state = State.Move;
				step = NPCAnim.Step1;
				x += t_x;
				y += t_y;
				return true;
			}
		}
		
		///<summary>NPC ничего не делает определенное число шагов.</summary>
		///<param name="steps">Число шагов, которые NPC ждет.</param>
		private void Wait(int steps)
		{
			state = State.Wait;
			route_wait = steps;
		}

		public virtual void Update(XNA::GameTime gt)
		{
			switch(state)
			{
				case State.None:
					#region Route
if(route!="")
					{
					// route_step stays below route.Length because of the modulo step that follows
					// this switch.
					switch(route[route_step])
					{
						// Lowercase letters only turn the NPC and take one wait move. Uppercase
						// letters take a real step.
						case 'n':	
							dir=NPCDir.North;
							Wait(1);
							break;
						case 's':	
							dir=NPCDir.South;
							Wait(1);
							break;
						case 'e':	
							dir=NPCDir.East;
							Wait(1);
							break;
						case 'w':	
							dir=NPCDir.West;
							Wait(1);
							break;
						case 'N':	
							Step(NPCDir.North);
							break;
						
						case 'W':	
							Step(NPCDir.West);
							break;
						
						case 'E':	
							Step(NPCDir.East);
							break;
						
						case 'S':	
							Step(NPCDir.South);
							break;
						case '1':	
							Wait(1);
							break;
						case '2':	
							Wait(2);
							break;
						case '3':	
							Wait(3);
							break;
						case '4':	
							Wait(4);
							break;
						case '5':	
							Wait(5);
							break;
						case '6':	
							Wait(6);
							break;
						case '7':	
							Wait(7);
							break;
						case '8':	
							Wait(8);
							break;
						case '9':	
							Wait(9);
							break;
						// Any unknown character gives a zero-length wait, so it only costs one
						// update.
						default:
							Wait(0);
							break;
					}
					// firststep marks the start time for both the step animation and the wait.
					firststep = (float)gt.TotalGameTime.TotalMilliseconds;
					// The index wraps around, so the route loops forever. For example, with "N2s"
					// the index runs 0,1,2,0 and so on.
					route_step = (route_step + 1)%route.Length;
					}
					#endregion
					break;
				case State.Move:
				{
					// The value counts whole frames of `speed` ms since the move started. With
					// speed 100 and 250 ms elapsed it is 2, which shows frame Step3 (2+1).
					int frames = (int)(gt.TotalGameTime.TotalMilliseconds - firststep)/speed;
					// After three frames the step is over. A ramp under the NPC then pushes it one
					// more tile in the ramp direction.
					if(frames>=3)
					{
						TileType rampcheck = map.GetAval(x,y,this);
						if(	rampcheck == TileType.RampN
						||rampcheck == TileType.RampE
						||rampcheck == TileType.RampS
						||rampcheck == TileType.RampW)
						{
							step = NPCAnim.Step2;
							// Setting the start time back by one frame makes the forced ramp step
							// begin at Step2 instead of Step1.
							firststep = (float)gt.TotalGameTime.TotalMilliseconds - speed;
							switch(rampcheck)
							{
								case TileType.RampN:
									dir = NPCDir.North;
									--y;
									break;
								case TileType.RampW:
									dir = NPCDir.West;
									--x;
									break;
								case TileType.RampE:
									dir = NPCDir.East;
									++x;
									break;		
								case TileType.RampS:
									dir = NPCDir.South;
									++y;
									break;		
							}
						}
						else
						{				
							state = State.None;
							step = NPCAnim.Idle;
						}
					}
					else
					{
						// This cast depends on NPCAnim placing Step1, Step2 and Step3 right after
						// the value 0.
						step=(NPCAnim)(frames+1);
					}
				}
				break;
				case State.Wait:
					// A wait lasts route_wait times speed milliseconds, counted from firststep.
					if( (gt.TotalGameTime.TotalMilliseconds - firststep) / speed >= route_wait)
						state = State.None;
					break;
			}
		}
		
		public void Use()
		{
			// The dialog is shown through the map's text slot. An empty dialog clears it.
			map.StrToShow = str_dialog;
		}
		
	}
}
