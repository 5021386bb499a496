using System;
namespace Telrovio.PokeTactics {
	public static class Utils {
		static Random rnd = new Random();
		/// <summary>
		/// A random number from min up to, but not including, max.
		/// </summary>
		public static int Rnd(int min, int max) {
			return rnd.Next(min, max);
		}
	}
}
