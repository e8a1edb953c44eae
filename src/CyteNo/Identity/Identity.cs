namespace CyteNo.Identity
{
    /// <summary>
    /// The game's credentials and the server it talks to. ApiUrl is a setting: by default the
    /// identity server on this machine; the host can point it elsewhere.
    /// </summary>
    public static class Identity
    {
        public static string GameApiKey = "";
        public static string GameApiSecret = "";
        public static string ApiUrl = "http://localhost:5080";
        public static bool Connected;

        /// <summary>
        /// Pings the server and sets Connected from the answer.
        /// </summary>
        public static void TestConnection()
        {
            HttpClient.Send(Routes.Ping, null, delegate { Connected = true; }, delegate { Connected = false; });
        }
    }
}
