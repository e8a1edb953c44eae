/*
 * SetupCheatDetection has to come before anything reads the sealed PlayerPrefs, such as building
 * an AchievementService, or each stored value reads as absent.
 */
namespace CyteNo.Identity
{
    /// <summary>
    /// The player of this device: cheat detection, sign-in and display name.
    /// </summary>
    public class PlayerService
    {
        private readonly PlayerRepository repository = new ApiPlayerRepository();

        public void SetupCheatDetection(string cryptoKey)
        {
            PlayerPrefs.CryptoKey = cryptoKey;
        }

        public Player Login()
        {
            return repository.Login();
        }

        public string GetDisplayName()
        {
            Player player = repository.CurrentPlayer();
            // An empty name while no player is signed in.
            return player == null ? "" : player.DisplayName;
        }

        public bool SetDisplayName(string displayName)
        {
            return repository.SetDisplayName(displayName);
        }
    }
}
