/*
 * Sends one GET or form-encoded POST per call from the thread pool over a shared client with a
 * ten-second timeout, and hands the outcome to a callback as a WebData.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SDK.Scripts.Utils
{
    public static class HttpClient
    {
        public class WebData
        {
            public bool isSuccess;
            public string msg;
        }

        /// <summary>
        /// One client is reused by every request rather than made per call.
        /// </summary>
        private static readonly System.Net.Http.HttpClient _client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Sends the request on a worker thread. The answer, or the failure's message, goes to
        /// callBack on the main thread through Common when mainThread is set.
        /// </summary>
        public static void Request(string url, string postData, Action<WebData> callBack, string method = "GET", bool mainThread = true)
        {
            Task.Run(async () =>
            {
                var data = new WebData();
                try
                {
                    // Any method other than "POST" is sent as a GET, and postData is then ignored.
                    HttpResponseMessage response = method == "POST"
                        ? await _client.PostAsync(url, new StringContent(postData, Encoding.UTF8, "application/x-www-form-urlencoded"))
                        : await _client.GetAsync(url);
                    // The body is read even for an error status, so msg carries the server's reply
                    // either way.
                    data.msg = await response.Content.ReadAsStringAsync();
                    data.isSuccess = response.IsSuccessStatusCode;
                }
                catch (Exception e)
                {
                    // Failures such as a timeout become isSuccess false with the exception's
                    // message.
                    data.isSuccess = false;
                    data.msg = e.Message;
                }

                // With no callback the request is still sent, and its result is dropped.
                if (callBack == null)
                {
                    return;
                }
                if (mainThread)
                {
                    Common.RunOnMainThread(() => callBack(data));
                }
                else
                {
                    // With mainThread false, the callback runs on the worker thread.
                    callBack(data);
                }
            });
        }
    }
}
