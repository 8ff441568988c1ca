/*
 * Listens for UDP datagrams on one local endpoint, decodes each as UTF-8 WITS text, passes it to
 * the parser and raises RecordAcquired for every record that is not null. Start binds a new
 * UdpClient and launches the receive loop without awaiting it. Stop disposes that client, and the
 * loop ends when ReceiveAsync then throws ObjectDisposedException. Socket errors and parse or
 * handler exceptions are logged when a logger is given, and the loop goes on with the next
 * datagram.
 */
using ijw.Next.Log;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Lorlatro.DataAcquisition.WitsMessages
{
    /// <summary>
    /// Wits报文采集器基类 / Receives UDP datagrams on localIP:localPort, each a WITS text, and raises
    /// RecordAcquired for each record the parser makes of one.
    /// </summary>
    public abstract class LorlatroWitsMessageAcquirerBase<T> where T : WitsRealtimeRecordBase<T>
    {
        private readonly string _jth;
        protected readonly ILogger _logger;
        private readonly IPEndPoint _localEndPoint;
        private readonly WitsStringParserBase<T> _parser;
        private UdpClient _udpClient;

        protected LorlatroWitsMessageAcquirerBase(string jth, string localIP, int localPort, WitsStringParserBase<T> parser, ILogger logger)
        {
            _jth = jth;
            // IPAddress.Parse throws a FormatException here, at construction, for a malformed
            // address, before any socket exists.
            _localEndPoint = new IPEndPoint(IPAddress.Parse(localIP), localPort);
            _parser = parser;
            _logger = logger;
        }

        public event Action<T> RecordAcquired;

        public virtual string AcquirerName => "Wits报文采集器";

        public virtual string AcquirerDescription => $"{_jth}: 接收 {_localEndPoint} 上的 UDP Wits 报文";

        public void Start()
        {
            // The socket is bound only on Start, so a port that cannot be bound shows up as an
            // exception from this constructor.
            _udpClient = new UdpClient(_localEndPoint);
            _ = receive(_udpClient);
        }

        /// <summary>
        /// Before Start, _udpClient is null and Stop does nothing.
        /// </summary>
        public void Stop() => _udpClient?.Dispose();

        private async Task receive(UdpClient udpClient)
        {
            while (true)
            {
                UdpReceiveResult datagram;
                try { datagram = await udpClient.ReceiveAsync(); }
                catch (ObjectDisposedException) { return; } // stopped
                catch (SocketException ex) { _logger?.WriteError(ex); continue; }
                try
                {
                    // Each datagram is taken as one whole WITS text, with no joining across
                    // datagrams.
                    var record = _parser.Parse(Encoding.UTF8.GetString(datagram.Buffer));
                    // Handlers run inside the receive loop, so a slow handler delays the next
                    // receive, and a handler's exception is logged by the catch below.
                    if (record != null) RecordAcquired?.Invoke(record);
                }
                catch (Exception ex)
                {
                    _logger?.WriteError(ex);
                }
            }
        }
    }
}
