// 示例: replays database/井数据.xlsx, sends each record's WITS frame by UDP to a
// MudLogLorlatroMessageAcquirer on 127.0.0.1 and prints what it receives. Run from the repo root:
//   dotnet run --project example [port]
using Lorlatro.DataAcquisition.MudLog;
using System.Net.Sockets;
using System.Text;

var port = args.Length > 0 ? int.Parse(args[0]) : 9527;
var acquirer = new MudLogLorlatroMessageAcquirer("XL-12", "127.0.0.1", port);
var simulator = new MudLogWithUnitsWithoutTimeoutAcquirerSimulator("XL-12", null, 1000);
using var sender = new UdpClient();
var fiveReceived = new TaskCompletionSource();
var received = 0;

acquirer.RecordAcquired += record =>
{
    Console.WriteLine(record);
    Console.WriteLine(record.GetSendingString());
    if (Interlocked.Increment(ref received) == 5) fiveReceived.TrySetResult();
};
simulator.RecordAcquired += record =>
{
    var frame = Encoding.UTF8.GetBytes(record.GetSendingString());
    sender.Send(frame, frame.Length, "127.0.0.1", port);
};

acquirer.Start();
simulator.Start();
await fiveReceived.Task.WaitAsync(TimeSpan.FromSeconds(30));
simulator.Stop();
acquirer.Stop();
