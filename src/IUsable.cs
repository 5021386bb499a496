/*
 * Contract for anything that can be triggered through a parameterless Use call.
 */
namespace Telrovio.PokeTactics {
	public interface IUsable {
		void Use();
	}
}
