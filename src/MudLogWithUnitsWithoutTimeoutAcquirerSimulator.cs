/*
 * A mud log simulator with units that overrides getRecord to return getNextRecord directly,
 * instead of using the inherited getRecord.
 */
using ijw.Next.Log;

namespace Lorlatro.DataAcquisition.MudLog;

public class MudLogWithUnitsWithoutTimeoutAcquirerSimulator : MudLogWithUnitsWithTimeOutAcquirerSimulator
{
    public MudLogWithUnitsWithoutTimeoutAcquirerSimulator(string jth,
        ILogger logger,
        int interval = 5000): base (jth, logger, interval)
    { }
    protected override MudLogRealtimeRecordWithUnits getRecord() => getNextRecord();
    public override string AcquirerDescription => "录井实时数据采集模拟器（无采集超时模拟功能）";
}
