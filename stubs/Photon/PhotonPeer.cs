// Stand-in for the Photon client library and game server (PhotonPeer): written from the calls in src/.
//
// The peer reaches no network. Connect accepts only an address on this machine (loopback or
// "localhost", optional ":port") and queues StatusCode.Connect; any other address queues
// StatusCode.ExceptionOnConnect. While connected, the stand-in server answers every OpCustom with an
// OperationResponse of the same code, ReturnCode 0 and a copy of the request's parameters.
// Service() / DispatchIncomingCommands() deliver what is queued to the listener on the caller's thread.
//
// For tests:
//   peer.ServerRespond(response)  queues a response as the real server would send it
//   peer.ServerEvent(eventData)   queues an event as the real server would send it
//   peer.SentOperations           the operations that reached the server (code and parameters)
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;

namespace ExitGames.Client.Photon
{
    public enum StatusCode
    {
        Connect,
        Disconnect,
        ExceptionOnConnect,
        Exception,
        SendError
    }

    public enum DebugLevel
    {
        ERROR
    }

    public enum PeerStateValue
    {
        Disconnected,
        Connected
    }

    public enum ConnectionProtocol
    {
        Udp,
        Tcp
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnStatusChanged(StatusCode statusCode);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnEvent(EventData eventData);
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte key]
        {
            get { object value; Parameters.TryGetValue(key, out value); return value; }
            set { Parameters[key] = value; }
        }
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte key]
        {
            get { object value; Parameters.TryGetValue(key, out value); return value; }
            set { Parameters[key] = value; }
        }
    }

    public class TrafficStatsGameLevel
    {
        public int LongestDeltaBetweenDispatching { get; set; }
        public int LongestDeltaBetweenSending { get; set; }
        public int TotalMessageCount { get; set; }
        public int TotalByteCount { get; set; }
        public int LongestOpResponseCallback { get; set; }
        public byte LongestOpResponseCallbackOpCode { get; set; }
        public int LongestEventCallback { get; set; }
        public byte LongestEventCallbackCode { get; set; }
    }

    /// <summary>An operation as it reached the stand-in server.</summary>
    public class SentOperation
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    public class PhotonPeer
    {
        readonly IPhotonPeerListener listener;
        readonly object gate = new object();
        readonly Queue<Action<IPhotonPeerListener>> incoming = new Queue<Action<IPhotonPeerListener>>();
        readonly List<SentOperation> sent = new List<SentOperation>();
        PeerStateValue state = PeerStateValue.Disconnected;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocol)
        {
            this.listener = listener;
            TrafficStatsGameLevel = new TrafficStatsGameLevel();
        }

        public int RoundTripTime { get; set; }
        public int TimePingInterval { get; set; }
        public int DisconnectTimeout { get; set; }
        public int SentCountAllowance { get; set; }
        public bool CrcEnabled { get; set; }
        public DebugLevel DebugOut { get; set; }
        public TrafficStatsGameLevel TrafficStatsGameLevel { get; private set; }

        public PeerStateValue PeerState
        {
            get { lock (gate) return state; }
        }

        public ReadOnlyCollection<SentOperation> SentOperations
        {
            get { lock (gate) return new ReadOnlyCollection<SentOperation>(sent.ToArray()); }
        }

        public bool Connect(string address, string application)
        {
            lock (gate)
            {
                if (state != PeerStateValue.Disconnected)
                    return false;
                if (IsThisMachine(address))
                {
                    state = PeerStateValue.Connected;
                    Enqueue(l => l.OnStatusChanged(StatusCode.Connect));
                }
                else
                {
                    Enqueue(l => l.OnStatusChanged(StatusCode.ExceptionOnConnect));
                }
                return true;
            }
        }

        public void Disconnect()
        {
            lock (gate)
            {
                state = PeerStateValue.Disconnected;
                Enqueue(l => l.OnStatusChanged(StatusCode.Disconnect));
            }
        }

        public bool OpCustom(byte operationCode, Dictionary<byte, object> parameters, bool sendReliable)
        {
            return OpCustom(operationCode, parameters, sendReliable, 0, false);
        }

        public bool OpCustom(byte operationCode, Dictionary<byte, object> parameters, bool sendReliable, byte channelId)
        {
            return OpCustom(operationCode, parameters, sendReliable, channelId, false);
        }

        public bool OpCustom(byte operationCode, Dictionary<byte, object> parameters, bool sendReliable, byte channelId, bool encrypt)
        {
            lock (gate)
            {
                if (state != PeerStateValue.Connected)
                {
                    Enqueue(l => l.DebugReturn(DebugLevel.ERROR, "OpCustom " + operationCode + ": not connected"));
                    return false;
                }
                sent.Add(new SentOperation { OperationCode = operationCode, Parameters = Copy(parameters) });
                OperationResponse response = new OperationResponse { OperationCode = operationCode, ReturnCode = 0, Parameters = Copy(parameters) };
                Enqueue(l => l.OnOperationResponse(response));
                return true;
            }
        }

        /// <summary>Test hook: queues a response from the server for the next Service().</summary>
        public void ServerRespond(OperationResponse response)
        {
            lock (gate) Enqueue(l => l.OnOperationResponse(response));
        }

        /// <summary>Test hook: queues an event from the server for the next Service().</summary>
        public void ServerEvent(EventData eventData)
        {
            lock (gate) Enqueue(l => l.OnEvent(eventData));
        }

        public void Service()
        {
            while (DispatchIncomingCommands())
            {
            }
        }

        /// <summary>Delivers one queued item to the listener; false when nothing was queued.</summary>
        public bool DispatchIncomingCommands()
        {
            Action<IPhotonPeerListener> next;
            lock (gate)
            {
                if (incoming.Count == 0)
                    return false;
                next = incoming.Dequeue();
            }
            next(listener);
            return true;
        }

        public bool SendOutgoingCommands()
        {
            return false;
        }

        public bool SendAcksOnly()
        {
            return false;
        }

        void Enqueue(Action<IPhotonPeerListener> item)
        {
            incoming.Enqueue(item);
        }

        static Dictionary<byte, object> Copy(Dictionary<byte, object> parameters)
        {
            return parameters == null ? new Dictionary<byte, object>() : new Dictionary<byte, object>(parameters);
        }

        static bool IsThisMachine(string address)
        {
            if (string.IsNullOrEmpty(address))
                return false;
            string host = address;
            if (host.StartsWith("["))
                host = host.Substring(1, Math.Max(host.IndexOf(']') - 1, 0));
            else if (host.IndexOf(':') == host.LastIndexOf(':') && host.IndexOf(':') >= 0)
                host = host.Substring(0, host.IndexOf(':'));
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
                return true;
            IPAddress ip;
            return IPAddress.TryParse(host, out ip) && IPAddress.IsLoopback(ip);
        }
    }
}
