// Stand-in for UnityEngine's WWW: real HTTP to Engine.ServerAddress (replacing the URL's host), answered after a short game-time delay.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private const float Delay = 0.5f;
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });

        private readonly Task<(byte[] bytes, string error)> request;
        private float arrivedAt = -1f;
        private bool done, waited;
        private byte[] body = new byte[0];
        private string failure;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            if (Engine.ServerAddress == null)
            {
                failure = "Cannot connect to destination host";
                done = true;
                return;
            }
            // The URL's scheme and host are replaced by HTTP to Engine.ServerAddress; Unity's WWW
            // fetches the URL as given.
            var uri = new Uri(url);
            var target = "http://" + Engine.ServerAddress + uri.PathAndQuery;
            request = Send(form == null ? new HttpRequestMessage(HttpMethod.Get, target)
                : new HttpRequestMessage(HttpMethod.Post, target) { Content = new FormUrlEncodedContent(form.fields) });
        }

        private static async Task<(byte[], string)> Send(HttpRequestMessage message)
        {
            try
            {
                using (var response = await client.SendAsync(message))
                {
                    var bytes = await response.Content.ReadAsByteArrayAsync();
                    return (bytes, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return (new byte[0], e.Message);
            }
        }

        // The first poll waits (once, real time, at most 5 s) for the loopback answer, so game time never races the network.
        public bool isDone
        {
            get
            {
                if (done)
                {
                    return true;
                }
                if (arrivedAt < 0f)
                {
                    if (!waited)
                    {
                        waited = true;
                        request.Wait(5000);
                    }
                    if (!request.IsCompleted)
                    {
                        return false;
                    }
                    arrivedAt = Time.unscaledTime;
                }
                // Even once the answer is in, isDone stays false for another half second of
                // unscaled time, while Unity's is true as soon as the download ends.
                if (Time.unscaledTime < arrivedAt + Delay)
                {
                    return false;
                }
                (body, failure) = request.Result;
                done = true;
                return true;
            }
        }

        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(body) : ""; } }
    }
}
