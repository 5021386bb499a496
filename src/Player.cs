using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Telrovio.XNA.Controls;

namespace Telrovio.PokeTactics
{
	///<summary>Описывает Игрока.</summary>
	///<remarks>Наследуется от NPC, переопределяя Update.</remarks>	
	public class Player:NPC
	{
		///<summary>Предыдущее состояние клавиатуры.</summary>
		KeyboardState old_ks;
		///<summary>Текущий кадр перемещения.</summary>
		float current=0;
		///<summary>Кординаты целевой точки перемещения.</summary>
		int tar_x,tar_y;
		///<summary>Создает экземпляр Игрока со скином skinname.</summary>
		///<param name="skinname">Имя скина.</param>
		public Player(string skinname)
		{
			// The base constructor leaves route empty, so the NPC route logic does nothing for the
			// player.
			skin = DataBase.DB.Skins[skinname];
			old_ks = Keyboard.GetState();
			dir = NPCDir.North;
			speed = 150;
		}
		
		public float CurrentStep
		{
			get
			{
				// This returns the progress of the step in percent, 0..100, over three frames. For
				// example, with speed 150 and 225 ms elapsed it gives 50.
				return step==NPCAnim.Idle ? 100 : 100 *(current - firststep)/speed/3;
			}
		}
		///<summary>Добавляет игрока на карту и инициализиует кординаты X и Y.</summary>
		///<param name="Map">Карта.</param>
		///<param name="X">X кординаты.</param>
		///<param name="Y">Y кординаты.</param>
		public void AddToMap(Location Map,int X,int Y)
		{
			map = Map;
			// The target starts on the start tile, so the player stands still until told to walk.
			x = tar_x = X;y = tar_y = Y;
		}
		
		///<summary>Перемещает игрока в заданную точку.</summary>
		///<param name="x">X кординаты.</param>
		///<param name="y">Y кординаты.</param>
		public void GoTo(int x,int y)
		{
			if(tar_x!= x || tar_y!=y)
			{
				tar_x = x;
				tar_y = y;
			}
		}
		
		///<summary>Перемещает игрока на шаг в заданном направлении</summary>
		///<param name="newdir">Направление.</param>
		public void GoDir(NPCDir newdir)
		{
			// The target resets to the current tile, so a call during the middle of a step cancels
			// the move.
			tar_x = x;
			tar_y = y;
			// A new direction is taken only when idle or on the last frame, which lets held keys
			// chain steps.
			if(step==NPCAnim.Idle || step == NPCAnim.Step3)
			{
				switch(newdir)
				{
					case NPCDir.East: tar_x+=1; break;
					case NPCDir.West: tar_x-=1; break;
					case NPCDir.North: tar_y-=1; break;
					case NPCDir.South: tar_y+=1; break;
				}
				map.StrToShow="";
			}
		}
		
		///<summary>Игрок взаимодействует с объектом перед собой.</summary>
		///<remarks>Если игрок стоит, вызывается map.Use(x,y) для соседней клетки в направлении взгляда.</remarks>
		public void Use_Press()
		{
			if(step==NPCAnim.Idle)
			{
				int t_x = x;
				int t_y = y;
				switch(dir)
				{
					case NPCDir.East: t_x+=1; break;
					case NPCDir.West: t_x-=1; break;
					case NPCDir.North: t_y-=1; break;
					case NPCDir.South: t_y+=1; break;
				}
				// Use only fires while idle, so a step in progress never triggers an interaction.
				map.Use(t_x,t_y);
			}
		}

		///<summary>Перемещает игрока к целевой точке</summary>
		///<param name="gt">Игровое время.</param>
		public override void Update(GameTime gt)
		{	
			current = (float)gt.TotalGameTime.TotalMilliseconds;
			
			
			#region movement
			if(step==NPCAnim.Idle && (tar_x!= x || tar_y!=y))
			{
				// The longer axis goes first. On a tie the player moves vertically.
				if(System.Math.Abs(tar_x - x) > System.Math.Abs(tar_y - y))
					if(tar_x - x > 0) dir = NPCDir.East;
					else dir = NPCDir.West;
				else
					if(tar_y - y > 0) dir = NPCDir.South;
					else dir = NPCDir.North;
				if(!Step(dir))
				{
					// A blocked step drops the target, so the player does not keep pushing at a
					// wall.
					tar_x = x;
					tar_y = y;
				}
				else
				{
					// This overrides the start time that Step left unset, so the base Move timing
					// starts from now.
					firststep = (float)gt.TotalGameTime.TotalMilliseconds;
				}
			}
			#endregion
			// The base Update runs the frame animation and the ramp slides. Its route handling
			// stays idle because the route is empty.
			base.Update(gt);
		}
	}
}
