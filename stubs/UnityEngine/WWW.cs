// Stand-in for the Unity engine's WWW: a real HTTP GET that never leaves this machine (HostMap sends named hosts to loopback stand-ins).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        // Host name -> loopback base URL such as "http://127.0.0.1:5000"; set by the example and tests.
        public static Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private string _text = "";
        private string _error;
        private volatile bool _isDone;
        private Task _fetch;

        // Starts the request at once; a coroutine yielding this WWW resumes when it is done.
        public WWW(string url)
        {
            Uri target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out target))
            {
                Finish("", "malformed URL: " + url);
                return;
            }
            string mapped;
            if (HostMap.TryGetValue(target.Host, out mapped))
            {
                target = new Uri(mapped.TrimEnd('/') + target.PathAndQuery);
            }
            else if (!target.IsLoopback)
            {
                Finish("", "host not reachable");
                return;
            }
            _fetch = Task.Run(() => Fetch(target));
        }

        // Frames run faster than real time here: a frame waits for the reply (at most the timeout) so that a
        // coroutine yielding this WWW resumes the next frame, as on a network faster than a frame.
        internal void WaitDone()
        {
            if (_fetch != null)
            {
                _fetch.Wait();
            }
        }

        // The body of the reply ("" until done).
        public string text
        {
            get { return _isDone ? _text : ""; }
        }

        // null on success; "<code> <reason>" for a reply that isn't 2xx, or why no reply came.
        public string error
        {
            get { return _isDone ? _error : null; }
        }

        public void Dispose()
        {
            _cancel.Cancel();
        }

        private async Task Fetch(Uri target)
        {
            try
            {
                using (HttpResponseMessage response = await Client.GetAsync(target, _cancel.Token))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(_cancel.Token);
                    string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    Finish(Encoding.UTF8.GetString(body), error);
                }
            }
            catch (TaskCanceledException)
            {
                Finish("", _cancel.IsCancellationRequested ? "aborted" : "Request timeout");
            }
            catch (HttpRequestException e)
            {
                Finish("", e.Message);
            }
        }

        private void Finish(string text, string error)
        {
            _text = text;
            _error = error;
            _isDone = true;
        }
    }
}
