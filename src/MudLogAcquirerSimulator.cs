using ijw.DataAcquisition;
using ijw.Next;
using ijw.Next.Log;
using NewLife.IO;
using Lorlatro.DataUnit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorlatro.DataAcquisition.MudLog;
/// <summary>
/// Replays rows of a spreadsheet as simulated records, one row per call, wrapping back to the first
/// data row after the last.
/// </summary>
public class MudLogAcquirerSimulator : AcquirerSimulatorBase<MudLogRealtimeRecord>
{
    private decimal _currentDepth = 0;
    private readonly Random _r = new Random();
    private int _currentDepthIndex = 0;
    private DateTime? _lastTime = DateTime.Now;
    private int _lastInterval = 5000;
    List<object[]> _oldfields = new List<object[]>();

    public MudLogAcquirerSimulator(string jTH, ILogger logger, int interval = 5000) : base(jTH, logger, interval)
    {
    }

    public override string AcquirerName => "Sripe录井采集模拟器";

    public override string AcquirerDescription => "随机生成的录井数据";

    protected override MudLogRealtimeRecord getNextRecord()
    {
        try
        {
            // The sheet is read once, on the first call, and kept; if it yields no rows it is read
            // again on every call.
            if (!_oldfields.Any())
            {
                var path = System.IO.Path.Combine(Environment.CurrentDirectory, "database", "井数据.xlsx");
                // ExcelReader(path) never closes the file it opens, so the file is opened here and
                // closed with the reader once the rows are read.
                using var stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                using var excelReader = new ExcelReader(stream, System.Text.Encoding.UTF8);
                _oldfields = excelReader.ReadRows().ToList();
            }

            _currentDepthIndex = _currentDepthIndex + 1;
            // Row 0 is never replayed, so wrapping restarts at 1; the 100000 cap also wraps long
            // sheets early.
            if (_currentDepthIndex > 100000 || _currentDepthIndex >= _oldfields.Count)
            {
                _currentDepthIndex = 1;
            }

            // Every cell must already be a string; a numeric or empty cell makes the cast fail,
            // and rows need at least 47 cells.
            var ps = _oldfields[_currentDepthIndex].Cast<string>().ToArray();

            MudLogRealtimeRecord record = new MudLogRealtimeRecord(ps[0], DateTime.Parse(ps[1]));

            // The interval is the gap between this row's time and the previous row's, e.g.
            // 10:00:00 then 10:00:07 gives 7000 ms.
            if (_currentDepthIndex > 1)
            {
                //并不是设备违背了采集间隔，而是例证数据自己有违背间隔的情况
                var lti = (record.TIME - _lastTime.Value);
                _lastInterval = (int)lti.TotalMilliseconds;
            }
            else
            {
                // After a wrap there is no previous row to compare against, so the default 5000 ms
                // is used.
                _lastInterval = 5000;
            }
            _lastTime = record.TIME;
            record.DEPTH = ps[2].ToDecimal();
            record.TVB = ps[3].ToDecimal();
            record.LAGDEPTH = ps[4].ToDecimal();
            record.BITDEP = ps[5].ToDecimal();
            record.BLOCKPOS = ps[6].ToDecimal();
            record.TIMEDIST_INST = ps[7].ToDecimal();
            record.RPM = ps[8].ToDecimal();
            record.WOB = ps[9].ToDecimal();
            record.HKLOAD = ps[10].ToDecimal();
            record.SPP = ps[11].ToDecimal();
            record.CUP = ps[12].ToDecimal();
            record.TORQUE = ps[13].ToDecimal();
            record.SPM1 = ps[14].ToDecimal();
            record.SPM2 = ps[15].ToDecimal();
            record.SPM3 = ps[16].ToDecimal();
            record.MTI = ps[17].ToDecimal();
            record.MTO = ps[18].ToDecimal();
            record.MCI = ps[19].ToDecimal();
            record.MCO = ps[20].ToDecimal();
            record.MWI = ps[21].ToDecimal();
            record.MWO = ps[22].ToDecimal();
            record.MFI = ps[23].ToDecimal();
            record.FLOWOUT = ps[24].ToDecimal();
            record.GAS = ps[25].ToDecimal();
            record.PIT1 = ps[26].ToDecimal();
            record.PIT2 = ps[27].ToDecimal();
            record.PIT3 = ps[28].ToDecimal();
            record.PIT4 = ps[29].ToDecimal();
            record.PIT5 = ps[30].ToDecimal();
            record.PIT6 = ps[31].ToDecimal();
            record.TPIT = ps[32].ToDecimal();
            record.GAINLOSSTOT = ps[33].ToDecimal();
            record.C1 = ps[34].ToDecimal();
            record.C2 = ps[35].ToDecimal();
            record.C3 = ps[36].ToDecimal();
            record.IC4 = ps[37].ToDecimal();
            record.NC4 = ps[38].ToDecimal();
            record.IC5 = ps[39].ToDecimal();
            record.NC5 = ps[40].ToDecimal();
            record.CO2 = ps[41].ToDecimal();
            record.H2S1 = ps[42].ToDecimal();
            record.H2S2 = ps[43].ToDecimal();
            record.H2S3 = ps[44].ToDecimal();
            record.H2S4 = ps[45].ToDecimal();
            record.TDRPM = ps[46].ToDecimal();

            // ZBC is the sum of the three pump stroke rates, e.g. 60 + 55 + 0 = 115.
            record.ZBC = record.SPM1 + record.SPM2 + record.SPM3;

            return record;
        }
        catch (Exception ex)
        {
            _logger?.WriteError(ex);
            // The error is logged here and then rethrown so the caller still sees the failure.
            throw;
        }
    }
}
