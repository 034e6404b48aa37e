// Stand-in for BestHTTP: sends the request synchronously with System.Net.Http and calls back (null response on failure).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Post
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private readonly Uri m_uri;
        private readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public HTTPMethods MethodType = HTTPMethods.Get;
        public OnRequestFinishedDelegate Callback;
        public TimeSpan Timeout = TimeSpan.FromSeconds(60);

        public HTTPRequest(Uri uri)
        {
            m_uri = uri;
        }

        public void AddField(string name, string value)
        {
            m_fields.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Sends the fields as a url-encoded form, waits for the reply, then calls Callback.</summary>
        public void Send()
        {
            HTTPResponse response = null;
            try
            {
                using (HttpClient client = new HttpClient { Timeout = Timeout })
                using (HttpRequestMessage message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, m_uri))
                {
                    if (MethodType == HTTPMethods.Post)
                    {
                        message.Content = new FormUrlEncodedContent(m_fields);
                    }
                    using (HttpResponseMessage reply = client.Send(message))
                    {
                        response = new HTTPResponse(reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
                    }
                }
            }
            catch (Exception)
            {
                // A failed request reaches the callback with no response.
            }
            Callback(this, response);
        }
    }

    public class HTTPResponse
    {
        public byte[] Data { get; private set; }

        public HTTPResponse(byte[] data)
        {
            Data = data;
        }
    }
}
