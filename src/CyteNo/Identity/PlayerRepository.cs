/*
 * Declares player account operations: current player, login, logout, registration and display-name
 * change.
 */
namespace CyteNo.Identity
{
	public interface PlayerRepository
	{
		Player CurrentPlayer();
		Player Login();
		bool Logout();
		bool NewPlayer(Player player);
		bool SetDisplayName(string displayName);
	}
}
