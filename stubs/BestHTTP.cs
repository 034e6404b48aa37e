// Stand-in for BestHTTP: sends the request synchronously with System.Net.Http and calls back (null response on failure).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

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

        /// <summary>Why the last Send failed (its callback got a null response).</summary>
        public Exception Exception { get; private set; }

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
                        response = new HTTPResponse((int)reply.StatusCode, reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
                    }
                }
            }
            catch (Exception e)
            {
                Exception = e;
            }
            Callback(this, response);
        }
    }

    public class HTTPResponse
    {
        public int StatusCode { get; private set; }
        public byte[] Data { get; private set; }

        public string DataAsText
        {
            get { return Encoding.UTF8.GetString(Data); }
        }

        public HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data;
        }
    }
}
