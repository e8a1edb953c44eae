/*
 * Builds each request from the route's method and path, signs secure routes, and turns every
 * outcome into a success flag with text: the answer body or an error message. Deliver then calls
 * onError, or onSuccess once the body parses as JSON.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using SimpleJSON;

namespace CyteNo.Identity
{
    /// <summary>
    /// Sends a Route to Identity.ApiUrl with a JSON body. A secure route carries the API key and an
    /// HMAC-SHA256 signature of method, path and body made with the API secret. An async route does
    /// not block the caller; its callback runs on the caller's thread (the frame loop).
    /// </summary>
    public class HttpClient
    {
        public enum RequestMethod
        {
            GET,
            POST
        }

        /// <summary>
        /// One client shared by all requests; a request still unanswered after 10 seconds is
        /// cancelled and reported as an error.
        /// </summary>
        private static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public static void Send(Route route, JSONNode body, Action<JSONNode> onSuccess, Action<string> onError)
        {
            if (route.IsAsync)
            {
                SendAsync(route, body, onSuccess, onError);
            }
            else
            {
                // Execute runs on the thread pool and the caller blocks on its result, so for a
                // route that is not async the callback has already run when Send returns;
                // ApiPlayerRepository reads flags set in its callbacks right after Send.
                Deliver(Task.Run(() => Execute(route, body)).GetAwaiter().GetResult(), onSuccess, onError);
            }
        }

        private static string Sign(string secret, string method, string path, string body)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                // Lowercase hex of the HMAC over method, path and body joined by newlines; for
                // POST the body is the same text sent as content, so the server can recompute it.
                return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(method + "\n" + path + "\n" + body))).ToLowerInvariant();
            }
        }

        private static async void SendAsync(Route route, JSONNode body, Action<JSONNode> onSuccess, Action<string> onError)
        {
            Deliver(await Execute(route, body), onSuccess, onError);
        }

        private static void Deliver(Tuple<bool, string> answer, Action<JSONNode> onSuccess, Action<string> onError)
        {
            if (!answer.Item1)
            {
                // A failed status passes the server's answer body, or the exception message, to
                // onError.
                onError(answer.Item2);
                return;
            }
            JSONNode node;
            try
            {
                node = JSONNode.Parse(answer.Item2);
            }
            catch (FormatException e)
            {
                onError(e.Message);
                return;
            }
            onSuccess(node);
        }

        private static async Task<Tuple<bool, string>> Execute(Route route, JSONNode body)
        {
            string text = body == null ? "" : body.ToString();
            // Trailing slashes on ApiUrl are trimmed so they do not double up with a route path
            // that begins with one.
            var request = new HttpRequestMessage(new HttpMethod(route.Method.ToString()), Identity.ApiUrl.TrimEnd('/') + route.Path);
            if (route.Method == RequestMethod.POST)
            {
                request.Content = new StringContent(text, Encoding.UTF8, "application/json");
            }
            if (route.IsSecure)
            {
                request.Headers.Add("X-Api-Key", Identity.GameApiKey);
                request.Headers.Add("X-Signature", Sign(Identity.GameApiSecret, route.Method.ToString(), route.Path, text));
            }
            try
            {
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    string answer = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return Tuple.Create(response.IsSuccessStatusCode, answer);
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is UriFormatException)
            {
                return Tuple.Create(false, e.Message);
            }
        }
    }
}
