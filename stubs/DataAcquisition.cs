// Small stand-in replacement for the ijw libraries (no package registry serves them):
// only the members this project calls.
using ijw.Next.Log;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ijw.DataAcquisition
{
    /// <summary>
    /// 实时数据记录 / A realtime record of one well.
    /// </summary>
    public interface IRealtimeRecord
    {
        string JTH { get; }
    }

    /// <summary>
    /// 数据序号 / Position of a data field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataIndexAttribute(int index) : Attribute
    {
        public int Index { get; } = index;
    }

    /// <summary>
    /// 数据名称 / Display name of a data field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataNameAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
    }

    /// <summary>
    /// 采集模拟器基类 / Calls getRecord every interval ms, one call at a time, until Stop, and
    /// raises RecordAcquired for every record that is not null.
    /// </summary>
    public abstract class AcquirerSimulatorBase<T>
    {
        protected readonly string _jth;
        protected readonly ILogger _logger;
        private readonly int _interval;
        private readonly Random _timeoutRandom = new Random();
        private CancellationTokenSource _cts;

        protected AcquirerSimulatorBase(string jth, ILogger logger, int interval = 5000)
        {
            _jth = jth;
            _logger = logger;
            _interval = interval;
        }

        public event Action<T> RecordAcquired;

        public abstract string AcquirerName { get; }

        public virtual string AcquirerDescription => AcquirerName;

        protected abstract T getNextRecord();

        /// <summary>
        /// Simulates an acquisition timeout on about one call in ten: no record, a warning.
        /// </summary>
        protected virtual T getRecord()
        {
            if (_timeoutRandom.Next(10) != 0) return getNextRecord();
            _logger?.WriteWarn($"{AcquirerName}: 采集超时");
            return default;
        }

        public void Start()
        {
            _cts = new CancellationTokenSource();
            _ = run(_cts.Token);
        }

        public void Stop() => _cts?.Cancel();

        private async Task run(CancellationToken token)
        {
            using var timer = new PeriodicTimer(TimeSpan.FromMilliseconds(_interval));
            try
            {
                while (await timer.WaitForNextTickAsync(token))
                {
                    try
                    {
                        var record = getRecord();
                        if (record != null) RecordAcquired?.Invoke(record);
                    }
                    catch (Exception ex)
                    {
                        _logger?.WriteError(ex);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    /// <summary>
    /// 可靠采集器基类 / A TCP listener: the text of each connection is cut into messages after each
    /// "!!", and parse makes each a record.
    /// </summary>
    public abstract class ReliableAcquirerBase<T>
    {
        protected readonly ILogger _logger;
        private readonly IPAddress _localAddr;
        private readonly int _localPort;
        private TcpListener _listener;

        protected ReliableAcquirerBase(int localPort, ILogger logger) : this(IPAddress.Any, localPort, logger) { }

        protected ReliableAcquirerBase(IPAddress localAddr, int localPort, ILogger logger)
        {
            _localAddr = localAddr;
            _localPort = localPort;
            _logger = logger;
        }

        public event Action<T> RecordAcquired;

        public abstract string AcquirerName { get; }

        public virtual string AcquirerDescription => AcquirerName;

        protected abstract T parse(string msg);

        public void Start()
        {
            _listener = new TcpListener(_localAddr, _localPort);
            _listener.Start();
            _ = accept(_listener);
        }

        public void Stop() => _listener?.Stop();

        private async Task accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; } // stopped
                _ = receive(client);
            }
        }

        private async Task receive(TcpClient client)
        {
            var text = new StringBuilder();
            var chars = new char[4096];
            try
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                {
                    int n;
                    while ((n = await reader.ReadAsync(chars)) > 0)
                    {
                        text.Append(chars, 0, n);
                        int end;
                        while ((end = text.ToString().IndexOf("!!")) >= 0)
                        {
                            var msg = text.ToString(0, end + 2).Trim();
                            text.Remove(0, end + 2);
                            try
                            {
                                var record = parse(msg);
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
            catch (Exception ex)
            {
                _logger?.WriteError(ex);
            }
        }
    }
}
