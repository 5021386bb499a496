/*
 * Declares the top-level game states: none, main menu and main game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Telrovio.XNA.Controls;
using Telrovio.PokeTactics;
using Telrovio.PokeTactics.Options;
using Telrovio.PokeTactics.DataBase;
namespace Telrovio.PokeTactics {
	enum GameState { NONE, MainMenu, MainGame }
}
