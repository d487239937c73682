// Stand-in for the HTTP client library the game calls (namespace BestHTTP): a small replacement written for this
// port. It covers only the members the game calls. Send really sends the request with one shared
// System.Net.Http.HttpClient and blocks until the reply is in; the callback is delivered on the next
// game frame (PlayerLoop.Updated), in send order, with a null response if the request failed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static readonly Queue<KeyValuePair<HTTPRequest, HTTPResponse>> finished =
            new Queue<KeyValuePair<HTTPRequest, HTTPResponse>>();
        private static bool hooked;

        private readonly Uri uri;
        private readonly HTTPMethods method;
        private readonly OnRequestFinishedDelegate callback;
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.method = method;
            this.callback = callback;
        }

        /// <summary>Form fields are sent as the body, application/x-www-form-urlencoded.</summary>
        public void AddField(string name, string value)
        {
            fields.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Sends and waits for the reply; the callback follows on the next game frame.</summary>
        public void Send()
        {
            HTTPResponse response = null;
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(ToHttpMethod(method), uri))
                {
                    if (fields.Count > 0) message.Content = new FormUrlEncodedContent(fields);
                    using (HttpResponseMessage reply = client.Send(message))
                    {
                        byte[] data = reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        response = new HTTPResponse((int)reply.StatusCode, data);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("HTTPRequest " + method + " " + uri + " failed: " + e.Message);
                response = null;
            }
            lock (finished)
            {
                if (!hooked) { hooked = true; PlayerLoop.Updated += Deliver; }
                finished.Enqueue(new KeyValuePair<HTTPRequest, HTTPResponse>(this, response));
            }
        }

        private static HttpMethod ToHttpMethod(HTTPMethods m)
        {
            switch (m)
            {
                case HTTPMethods.Head: return HttpMethod.Head;
                case HTTPMethods.Post: return HttpMethod.Post;
                case HTTPMethods.Put: return HttpMethod.Put;
                case HTTPMethods.Delete: return HttpMethod.Delete;
                case HTTPMethods.Patch: return HttpMethod.Patch;
                default: return HttpMethod.Get;
            }
        }

        /// <summary>Hands out the replies that were in before this frame; later ones wait for the next.</summary>
        private static void Deliver()
        {
            KeyValuePair<HTTPRequest, HTTPResponse>[] due;
            lock (finished)
            {
                if (finished.Count == 0) return;
                due = finished.ToArray();
                finished.Clear();
            }
            foreach (KeyValuePair<HTTPRequest, HTTPResponse> item in due)
            {
                if (item.Key.callback == null) continue;
                try { item.Key.callback(item.Key, item.Value); }
                catch (Exception e) { Debug.LogError(e); }
            }
        }
    }

    public class HTTPResponse
    {
        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }
        public byte[] Data { get; private set; }
        /// <summary>The body decoded as UTF-8.</summary>
        public string DataAsText { get { return Encoding.UTF8.GetString(Data); } }
    }
}
