using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Telrovio.XNA.Controls {
	/// <summary>
	/// Loop starts again from the first frame after the last; Once stays on the last frame.
	/// </summary>
	public enum AnimationType { Loop, Once }
	/// <summary>
	/// Frames of one texture shown in turn, fps frames a second of game time.
	/// </summary>
	public class FrameAnimation {
		Texture2D tex;
		List<Rectangle> frames;
		AnimationType type;
		float fps;
		double seconds;
		public FrameAnimation(Texture2D tex, List<Rectangle> frames, AnimationType type, float fps) {
			this.tex = tex;
			this.frames = frames;
			this.type = type;
			this.fps = fps;
		}
		public void Update(GameTime gt) {
			seconds += gt.ElapsedGameTime.TotalSeconds;
		}
		public void Draw(Rectangle dest, SpriteBatch sb) {
			int frame = (int)(seconds * fps);
			frame = type == AnimationType.Loop ? frame % frames.Count : Math.Min(frame, frames.Count - 1);
			sb.Draw(tex, dest, frames[frame], Color.White);
		}
	}
}
