/*
 * Loopback integration tests for the UDP and TCP acquirers and for the simulators that replay the
 * sheet. Each test feeds RecordAcquired into a BlockingCollection and reads from it with take.
 * Acquirers run on ports from freePort and are stopped in finally, so a failed assertion does not
 * leave a socket bound. _sheetTimes holds the expected TIME of each data row in replay order.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Lorlatro.DataAcquisition.MudLog.Tests;

public class AcquirerTests
{
    /// <summary>
    /// The times of the sheet's data rows (row 0 is the header).
    /// </summary>
    private static readonly string[] _sheetTimes =
        { "14:30:00", "14:30:05", "14:30:10", "14:30:16", "14:30:21", "14:30:28" };

    /// <summary>
    /// Waits up to 10 s for each record in turn, so count records may take up to count × 10 s. Any
    /// miss throws TimeoutException, and the list keeps arrival order.
    /// </summary>
    private static List<T> take<T>(BlockingCollection<T> received, int count)
        => Enumerable.Range(0, count).Select(_ => received.TryTake(out var r, 10000) ? r : throw new TimeoutException()).ToList();

    private static int freePort()
    {
        // Port 0 lets the OS pick a free port. The listener is stopped right away so the acquirer
        // can bind that number, and the UDP test reuses it as well.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void LorlatroMessageAcquirer_RaisesARecordPerWitsDatagram_SkippingGarbage()
    {
        var port = freePort();
        var acquirer = new MudLogLorlatroMessageAcquirer("W1", "127.0.0.1", port);
        var received = new BlockingCollection<MudLogRealtimeRecord>();
        acquirer.RecordAcquired += received.Add;
        acquirer.Start();
        try
        {
            using var sender = new UdpClient();
            // The garbage frame goes first. Its time item is not yyyyMMddHHmmss, so it is expected
            // to give no record, and only the real frame should arrive.
            foreach (var text in new[] { "&&0106garbage!!", new MudLogRealtimeRecord("W1", new DateTime(2024, 1, 5, 14, 30, 0)) { DEPTH = 12.5m }.GetSendingString() })
                sender.Send(Encoding.UTF8.GetBytes(text), "127.0.0.1", port);

            var record = take(received, 1)[0];
            Assert.Equal((new DateTime(2024, 1, 5, 14, 30, 0), 12.5m), (record.TIME, record.DEPTH));
            // A 300 ms wait checks that nothing else arrived, for example a record from the
            // garbage datagram.
            Assert.False(received.TryTake(out _, 300));
        }
        finally { acquirer.Stop(); }
    }

    [Fact]
    public void ReliableAcquirer_CutsTcpTextIntoMessages_ReadingTheLastValueToo()
    {
        var port = freePort();
        var acquirer = new MudLogReliableAcquirer(IPAddress.Loopback, port);
        var received = new BlockingCollection<MudLogRealtimeRecord>();
        acquirer.RecordAcquired += received.Add;
        acquirer.Start();
        try
        {
            using var client = new TcpClient("127.0.0.1", port);
            // Two messages in one write, the second with nothing after its "!!". The acquirer cuts
            // the text after each "!!", so both must parse, including the final BITDEP value (code
            // 0108) and DEPTH (code 0110).
            client.GetStream().Write(Encoding.UTF8.GetBytes(
                "&&0101W1\r\n01062024-01-05 14:30:00\r\n01101234.5\r\n01081230.25!!\r\n" +
                "&&0101W1\r\n01062024-01-05 14:30:05\r\n01101234.6\r\n01081230.35!!"));

            var records = take(received, 2);
            Assert.Equal(("W1", new DateTime(2024, 1, 5, 14, 30, 0), 1234.5m, 1230.25m), (records[0].JTH, records[0].TIME, records[0].DEPTH, records[0].BITDEP));
            Assert.Equal((new DateTime(2024, 1, 5, 14, 30, 5), 1234.6m, 1230.35m), (records[1].TIME, records[1].DEPTH, records[1].BITDEP));
        }
        finally { acquirer.Stop(); }
    }

    [Fact]
    public void AcquirerSimulator_ReplaysTheSheetFromRowOne_AndWraps()
    {
        // A 20 ms interval keeps the replay short. The records carry the sheet's well "XL-12", not
        // "SIM", as checked below.
        var simulator = new MudLogAcquirerSimulator("SIM", null, 20);
        var received = new BlockingCollection<MudLogRealtimeRecord>();
        simulator.RecordAcquired += received.Add;
        simulator.Start();
        // Eight records are six sheet rows and then the first two again, which shows the replay
        // wraps back to row 1.
        var records = take(received, _sheetTimes.Length + 2);
        simulator.Stop();

        Assert.Equal(_sheetTimes.Append(_sheetTimes[0]).Append(_sheetTimes[1]), records.Select(r => r.TIME.ToString("HH:mm:ss")));
        Assert.All(records, r => Assert.Equal("XL-12", r.JTH));
        // ZBC must equal the sum of the three stroke rates on every row.
        Assert.All(records, r => Assert.Equal(r.SPM1 + r.SPM2 + r.SPM3, r.ZBC));
        Assert.Equal(2456.12m, records[0].DEPTH);
    }

    [Fact]
    public void WithTimeOutSimulator_ReplaysTheSheet_ThenGivesRandomRecordsOfItsOwnWell()
    {
        var simulator = new MudLogWithUnitsWithTimeOutAcquirerSimulator("SIM", null, 20);
        var received = new BlockingCollection<MudLogRealtimeRecordWithUnits>();
        simulator.RecordAcquired += received.Add;
        simulator.Start();
        // Ten records: the six replayed rows, then four random ones.
        var records = take(received, _sheetTimes.Length + 4);
        simulator.Stop();

        var replayed = records.Take(_sheetTimes.Length).ToList();
        Assert.Equal(_sheetTimes, replayed.Select(r => r.TIME.ToString("HH:mm:ss")));
        Assert.All(replayed, r => Assert.Equal("XL-12", r.JTH));
        var random = records.Skip(_sheetTimes.Length).ToList();
        Assert.All(random, r => Assert.Equal("SIM", r.JTH));
        // The DEPTH of the random records must already be in sorted order, so depth never
        // decreases.
        Assert.Equal(random.Select(r => r.DEPTH).Order(), random.Select(r => r.DEPTH));
    }

    /// <summary>
    /// Calls the simulator's tick hook directly, so that every tick can be counted.
    /// </summary>
    private class TickingSimulator() : MudLogWithUnitsWithoutTimeoutAcquirerSimulator("SIM", null)
    {
        /// <summary>
        /// Exposes the protected getRecord, so ticks run without the timer.
        /// </summary>
        public MudLogRealtimeRecordWithUnits Tick() => getRecord();
    }

    [Fact]
    public void WithoutTimeoutSimulator_DeliversTheNextRowOnEveryTick()
    {
        var simulator = new TickingSimulator();
        // Sixty ticks both pass the six sheet rows, so the replay wraps, and give the one-in-ten
        // timeout of the base simulator many chances. A null here would mean a tick gave no row.
        var records = Enumerable.Range(0, 60).Select(_ => simulator.Tick()).ToList();
        Assert.All(records, Assert.NotNull);
        Assert.Equal(_sheetTimes, records.Take(_sheetTimes.Length).Select(r => r.TIME.ToString("HH:mm:ss")));
    }
}
