/*
 * Route holds one API call: its method, path, secure flag and async flag, all set only by the
 * constructor. Routes builds a new Route on every access. Paths therefore pick up the current
 * saved player id, API key and device type. Placeholders such as ":name" are replaced with
 * URL-escaped values. Routes in the authenticated region use the "/s/" path prefix and set
 * IsSecure.
 */
using System;
using UnityEngine;

namespace CyteNo.Identity
{
    public class Route
    {
        public Route(HttpClient.RequestMethod method, String path, bool isSecure, bool isAsync)
        {
            Method = method;
            Path = path;
            IsSecure = isSecure;
            IsAsync = isAsync;
        }

        public HttpClient.RequestMethod Method { get; private set; }
        public String Path { get; private set; }
        public bool IsSecure { get; private set; }
        public bool IsAsync { get; private set; }
    }

    public class Routes
    {
        // PING
        public static Route Ping
        {
            get
            {
                return new Route(HttpClient.RequestMethod.GET, "/api/v1/ping", false, false);
            }
        }

        // LOGIN
        public static Route Login
        {
            get
            {
                // The device id is the saved PlayerUUID, or the system's unique device identifier
                // when no value is saved.
                return new Route(HttpClient.RequestMethod.GET, "/api/v1/login/:deviceId".Replace(":deviceId", WWW.EscapeURL(PlayerPrefs.GetString("PlayerUUID", SystemInfo.deviceUniqueIdentifier))), false, false);
            }
        }

        // PLAYERS
        public static Route SavePlayer
        {
            get
            {
                return new Route(HttpClient.RequestMethod.POST, "/api/v1/player", false, false);
            }
        }

        // LEADERBOARDS
        public static Route Scores(String name, int page)
        {
            // Escaping turns ':' into %3A, so an inserted value cannot match a later placeholder.
            // For example, Scores("High Score", 2) gives
            // ".../leaderboard/High+Score/scores/<deviceType>?page=2". This is the only route
            // marked async.
            return new Route(HttpClient.RequestMethod.GET, "/api/v1/game/:apiKey/leaderboard/:name/scores/:platform?page=:page".Replace(":apiKey", WWW.EscapeURL(Identity.GameApiKey)).Replace(":name", WWW.EscapeURL(name)).Replace(":platform", WWW.EscapeURL(SystemInfo.deviceType.ToString())).Replace(":page", WWW.EscapeURL(page.ToString())), false, true);
        }

        #region authenticated

        // PLAYER
        public static Route SavePlayerDisplayName
        {
            get
            {
                // Uses the same device id fallback as Login.
                return new Route(HttpClient.RequestMethod.POST, "/api/v1/s/game/:apiKey/player/:deviceId/displayName".Replace(":apiKey", WWW.EscapeURL(Identity.GameApiKey)).Replace(":deviceId", WWW.EscapeURL(PlayerPrefs.GetString("PlayerUUID", SystemInfo.deviceUniqueIdentifier))), true, false);
            }
        }

        // LEADERBOARDS
        public static Route SubmitScore(String name)
        {
            // Unlike Scores, this route has no page, is secure and is not async.
            return new Route(HttpClient.RequestMethod.POST, "/api/v1/s/game/:apiKey/leaderboard/:name/score/:platform".Replace(":apiKey", WWW.EscapeURL(Identity.GameApiKey)).Replace(":name", WWW.EscapeURL(name)).Replace(":platform", WWW.EscapeURL(SystemInfo.deviceType.ToString())), true, false);
        }

        #endregion
    }
}
