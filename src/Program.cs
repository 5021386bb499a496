namespace Telrovio.PokeTactics
{
	/// <summary>
	/// The main class.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			// Disposing the game releases the graphics resources when Run returns.
			using (GameCircle game = new GameCircle())
				game.Run();
		}
	}
}
