// Stand-in for the socket.io client library (SocketIOClient) the app uses, for running GallaZa on
// this machine: plain JSON text frames over a WebSocket to the stand-in route server.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SocketIOClient.Messages;
using WebSocket4Net;

namespace SocketIOClient.Messages
{
    public interface IMessage
    {
        JsonEncodedEventMessage Json { get; }
    }

    /// <summary>An event or acknowledgement with its arguments; strings and numbers arrive as plain .NET values.</summary>
    public class JsonEncodedEventMessage : IMessage
    {
        public string Name { get; set; }
        public object[] Args { get; set; }
        public JsonEncodedEventMessage Json => this;
    }
}

namespace SocketIOClient
{
    public interface IEndPointClient
    {
        void On(string eventName, Action<IMessage> action);
        void Emit(string eventName, object payload, Action<dynamic> callback);
    }

    public class Client : IDisposable
    {
        // Frames: {"type":"emit","ns","event","id","args"} out; {"type":"event","ns","event","args"} and {"type":"ack","id","args"} in.
        private readonly WebSocket _socket;
        private readonly ConcurrentDictionary<string, Action<IMessage>> _handlers = new ConcurrentDictionary<string, Action<IMessage>>();
        private readonly ConcurrentDictionary<int, Action<dynamic>> _acks = new ConcurrentDictionary<int, Action<dynamic>>();
        private int _lastId;
        private volatile bool _disposed;

        public event EventHandler<SuperSocket.ClientEngine.ErrorEventArgs> Error;
        public event EventHandler SocketConnectionClosed;
        public event EventHandler Opened;

        public Client(string url, NameValueCollection headers)
        {
            // The WebSocket opens straight on /socket.io, with no HTTP handshake before it and no
            // session id in the path, unlike the socket.io client, which first asks the server for
            // a session and then connects on a path carrying that id.
            var uri = new UriBuilder(url) { Path = "/socket.io" };
            uri.Scheme = uri.Scheme == Uri.UriSchemeHttps ? "wss" : "ws";
            var custom = headers == null ? null : headers.AllKeys.Where(k => !string.Equals(k, "User-Agent", StringComparison.OrdinalIgnoreCase))
                .Select(k => new KeyValuePair<string, string>(k, headers[k])).ToList();
            _socket = new WebSocket(uri.Uri.ToString(), customHeaderItems: custom, userAgent: headers?["User-Agent"]);
            _socket.Opened += (s, e) => Opened?.Invoke(this, e);
            _socket.Error += (s, e) => { if (!_disposed) Error?.Invoke(this, e); };
            _socket.Closed += (s, e) => { if (!_disposed) SocketConnectionClosed?.Invoke(this, e); };
            _socket.MessageReceived += (s, e) => Receive(e.Message);
        }

        public bool IsConnected => _socket.State == WebSocketState.Open;

        public WebSocketState ReadyState => _socket.State;

        /// <summary>Starts connecting, if not yet started, and returns the client for that namespace.</summary>
        public IEndPointClient Connect(string ns)
        {
            if (_socket.State == WebSocketState.None)
                _socket.Open();
            return new EndPointClient(this, ns);
        }

        private void Receive(string text)
        {
            try
            {
                var frame = JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                var message = new JsonEncodedEventMessage
                {
                    Name = (string)frame["event"],
                    Args = (frame["args"] as JArray ?? new JArray()).Select(a => a is JValue v ? v.Value : a).ToArray()
                };
                if ((string)frame["type"] == "ack")
                {
                    Action<dynamic> ack;
                    if (_acks.TryRemove((int)frame["id"], out ack))
                        ack(message);
                }
                else
                {
                    Action<IMessage> handler;
                    if (_handlers.TryGetValue(frame["ns"] + "|" + message.Name, out handler))
                        handler(message);
                }
            }
            catch (Exception e)
            {
                if (!_disposed) Error?.Invoke(this, new SuperSocket.ClientEngine.ErrorEventArgs(e));
            }
        }

        public void Dispose()
        {
            _disposed = true;
            try
            {
                _socket.Dispose();
            }
            catch (Exception)
            { }
        }

        private class EndPointClient : IEndPointClient
        {
            private readonly Client _client;
            private readonly string _ns;

            public EndPointClient(Client client, string ns)
            {
                _client = client;
                _ns = ns;
            }

            public void On(string eventName, Action<IMessage> action)
            {
                _client._handlers[_ns + "|" + eventName] = action;
            }

            public void Emit(string eventName, object payload, Action<dynamic> callback)
            {
                int id = Interlocked.Increment(ref _client._lastId);
                if (callback != null)
                    _client._acks[id] = callback;
                _client._socket.Send(JsonConvert.SerializeObject(new { type = "emit", ns = _ns, @event = eventName, id, args = new[] { payload } }));
            }
        }
    }
}
