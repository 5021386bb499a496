using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Telrovio.XNA.Controls {
	/// <summary>
	/// Something that fills a destination rectangle and may change with game time.
	/// </summary>
	public abstract class Background {
		public abstract void Draw(Rectangle dest, SpriteBatch sb);
		/// <summary>
		/// Still backgrounds keep this empty body.
		/// </summary>
		public virtual void Update(GameTime gt) { }
	}
	/// <summary>
	/// One fixed source rectangle of a texture, stretched into the destination.
	/// </summary>
	public class TextureBackground : Background {
		Texture2D tex;
		Rectangle source;
		public TextureBackground(Texture2D tex, Rectangle source) {
			this.tex = tex;
			this.source = source;
		}
		public override void Draw(Rectangle dest, SpriteBatch sb) {
			sb.Draw(tex, dest, source, Color.White);
		}
	}
	/// <summary>
	/// The current frame of a FrameAnimation; Update moves the animation on.
	/// </summary>
	public class AnimatedBackground : Background {
		FrameAnimation anim;
		public AnimatedBackground(FrameAnimation anim) {
			this.anim = anim;
		}
		public override void Draw(Rectangle dest, SpriteBatch sb) {
			anim.Draw(dest, sb);
		}
		public override void Update(GameTime gt) {
			anim.Update(gt);
		}
	}
}
