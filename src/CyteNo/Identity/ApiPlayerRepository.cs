using SimpleJSON;

namespace CyteNo.Identity
{
    /// <summary>
    /// The player of this device on the identity server. The device id is the one Routes.Login
    /// uses; a device with no player yet gets a new one with a random display name.
    /// </summary>
    public class ApiPlayerRepository : PlayerRepository
    {
        public static Player Current { get; private set; }

        public Player CurrentPlayer()
        {
            return Current;
        }

        public Player Login()
        {
            if (!LoginDevice() && NewPlayer(new Player { DisplayName = RandomNameGenerator.RandomName() }))
            {
                LoginDevice();
            }
            return Current;
        }

        public bool Logout()
        {
            Current = null;
            return true;
        }

        public bool NewPlayer(Player player)
        {
            var body = new JSONClass();
            body["deviceId"] = new JSONData(DeviceId());
            body["displayName"] = new JSONData(player.DisplayName);
            bool saved = false;
            HttpClient.Send(Routes.SavePlayer, body, delegate { saved = true; }, delegate { });
            return saved;
        }

        public bool SetDisplayName(string displayName)
        {
            var body = new JSONClass();
            body["displayName"] = new JSONData(displayName);
            return ReceivePlayer(Routes.SavePlayerDisplayName, body);
        }

        internal static Player ReadPlayer(JSONNode node)
        {
            return new Player { ID = node["id"].Value, DisplayName = node["displayName"].Value };
        }

        private bool LoginDevice()
        {
            return ReceivePlayer(Routes.Login, null);
        }

        /// <summary>
        /// Sends a route that answers with the player and makes that player the current one;
        /// false when the server refused or could not be reached.
        /// </summary>
        private static bool ReceivePlayer(Route route, JSONNode body)
        {
            bool received = false;
            HttpClient.Send(route, body, delegate (JSONNode answer) {
                Current = ReadPlayer(answer);
                received = true;
            }, delegate { });
            return received;
        }

        // The same id Routes.Login and Routes.SavePlayerDisplayName use.
        private static string DeviceId()
        {
            return PlayerPrefs.GetString("PlayerUUID", UnityEngine.SystemInfo.deviceUniqueIdentifier);
        }
    }
}
