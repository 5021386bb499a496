using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Telrovio.PokeTactics.Options;
namespace Telrovio.PokeTactics {
	/// <summary>
	/// One character's frames in a texture shared by its group: skin n takes rows 4n to 4n+3,
	/// one row per NPCDir and one column per NPCAnim, in their orders.
	/// </summary>
	public class NPCSkin {
		Texture2D texture;
		int n;
		public NPCSkin(Texture2D texture, int n) {
			this.texture = texture;
			this.n = n;
		}
		/// <summary>
		/// Draws the frame one tile square at pixel (x, y).
		/// </summary>
		public void Draw(SpriteBatch sb, int x, int y, NPCDir dir, NPCAnim anim) {
			int ds = Opt.Game.TileSize;
			sb.Draw(texture, new Rectangle(x, y, ds, ds), new Rectangle((int)anim * ds, (4 * n + (int)dir) * ds, ds, ds), Color.White);
		}
	}
}
