// Stand-in for BestHTTP (no BestHTTP here): requests handed on to HttpClient, callbacks on the main thread, mapped hosts to loopback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Post }
    public enum HTTPRequestStates { Initial, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public static class HTTPManager
    {
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal static readonly HttpRequestOptionsKey<TimeSpan> ConnectTimeoutKey = new HttpRequestOptionsKey<TimeSpan>("ConnectTimeout");
        internal static int Generation;

        /// <summary>
        /// No cookies are kept or sent by this client, whereas BestHTTP stores and sends cookies by
        /// default.
        /// </summary>
        internal static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler
        {
            UseCookies = false,
            ConnectCallback = async (context, cancel) =>
            {
                context.InitialRequestMessage.Options.TryGetValue(ConnectTimeoutKey, out TimeSpan timeout);
                using var limit = CancellationTokenSource.CreateLinkedTokenSource(cancel);
                limit.CancelAfter(timeout > TimeSpan.Zero ? timeout : Timeout.InfiniteTimeSpan);
                var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
                try
                {
                    await socket.ConnectAsync(context.DnsEndPoint, limit.Token);
                    return new NetworkStream(socket, true);
                }
                catch (OperationCanceledException) when (!cancel.IsCancellationRequested)
                {
                    socket.Dispose();
                    throw new ConnectTimeoutException();
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
            }
        }) { Timeout = Timeout.InfiniteTimeSpan };

        internal static void HostReset()
        {
            HostMap.Clear();
            Interlocked.Increment(ref Generation);
        }
    }

    sealed class ConnectTimeoutException : Exception { }

    public sealed class HTTPRequest : IEnumerator
    {
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri; MethodType = methodType; Callback = callback;
        }

        public Uri Uri { get; }
        public HTTPMethods MethodType { get; }
        public OnRequestFinishedDelegate Callback { get; }
        public bool DisableCache { get; set; }
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public byte[] RawData { get; set; }
        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }

        public void AddHeader(string name, string value) => headers.Add(new KeyValuePair<string, string>(name, value));

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Processing;
            int generation = HTTPManager.Generation;
            Task.Run(async () =>
            {
                var state = HTTPRequestStates.Finished;
                HTTPResponse response = null;
                Exception error = null;
                using var limit = new CancellationTokenSource(Timeout);
                try
                {
                    using HttpRequestMessage message = Build();
                    using HttpResponseMessage answer = await HTTPManager.Client.SendAsync(message, limit.Token);
                    response = new HTTPResponse((int)answer.StatusCode, await answer.Content.ReadAsByteArrayAsync(limit.Token));
                }
                catch (Exception e) when (Chain(e).Any(x => x is ConnectTimeoutException))
                {
                    state = HTTPRequestStates.ConnectionTimedOut;
                }
                catch (OperationCanceledException) when (limit.IsCancellationRequested)
                {
                    state = HTTPRequestStates.TimedOut;
                }
                catch (Exception e)
                {
                    state = HTTPRequestStates.Error;
                    error = e;
                }
                // The callback is always posted to the main thread, but it is dropped if
                // HTTPManager.HostReset ran after Send; BestHTTP itself has no such reset and
                // would still call back.
                Host.Post(() =>
                {
                    if (generation != HTTPManager.Generation)
                        return;
                    State = state; Exception = error;
                    Callback?.Invoke(this, response);
                });
            });
            return this;
        }

        static IEnumerable<Exception> Chain(Exception e)
        {
            for (; e != null; e = e.InnerException)
                yield return e;
        }

        HttpRequestMessage Build()
        {
            var target = Uri;
            // A host listed in HostMap is sent over plain http to the mapped address, keeping only
            // the path and query, even when the original URI was https.
            if (HTTPManager.HostMap.TryGetValue(Uri.Host, out string loopback))
                target = new Uri("http://" + loopback + Uri.PathAndQuery);
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), target);
            message.Options.Set(HTTPManager.ConnectTimeoutKey, ConnectTimeout);
            if (RawData != null)
                message.Content = new ByteArrayContent(RawData);
            foreach (var header in headers)
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.Remove(header.Key);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            if (DisableCache)
                message.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
            return message;
        }

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => State == HTTPRequestStates.Processing;
        void IEnumerator.Reset() { }
    }

    public sealed class HTTPResponse
    {
        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode; Data = data;
        }

        public int StatusCode { get; }
        public byte[] Data { get; }
        public bool IsSuccess => (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304;
        public string DataAsText => Data == null ? null : Encoding.UTF8.GetString(Data);
    }
}
