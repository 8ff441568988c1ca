/*
 * Replays rows from the spreadsheet database/井数据.xlsx, under the current directory, as mud log
 * records, one row per call. The first call reads every row into memory. Each later call moves to
 * the next row and wraps back to row 1, so row 0 is never returned. Cells are mapped by position
 * onto the record's fields. The gap between consecutive row timestamps is kept in _lastInterval.
 * Any error is logged and rethrown.
 */
using ijw.DataAcquisition;
using ijw.Next;
using ijw.Next.Log;
using NewLife.IO;
using Lorlatro.DataUnit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorlatro.DataAcquisition.MudLog;
public class MudLogAcquirerSimulator : AcquirerSimulatorBase<MudLogRealtimeRecord>
{
    private decimal _currentDepth = 0;
    private readonly Random _r = new Random();
    /// <summary>
    /// Index in _rows of the last row returned; it starts at 0, so the first call reads row 1.
    /// </summary>
    private int _currentDepthIndex = 0;
    /// <summary>
    /// Timestamp of the previous record, used only to compute _lastInterval.
    /// </summary>
    private DateTime? _lastTime = DateTime.Now;
    /// <summary>
    /// Milliseconds between the last two replayed records; it is reset to 5000 each time the replay
    /// restarts at row 1.
    /// </summary>
    private int _lastInterval = 5000;
    /// <summary>
    /// Stays empty until the first call fills it, and is reused for every later call.
    /// </summary>
    List<object[]> _rows = new List<object[]>();

    public MudLogAcquirerSimulator(string jth, ILogger logger, int interval = 5000) : base(jth, logger, interval)
    {
    }

    public override string AcquirerName => "Sripe录井采集模拟器";

    public override string AcquirerDescription => "随机生成的录井数据";

    protected override MudLogRealtimeRecord getNextRecord()
    {
        try
        {
            if (!_rows.Any())
            {
                var path = System.IO.Path.Combine(Environment.CurrentDirectory, "database", "井数据.xlsx");
                // ExcelReader(path) never closes the file it opens, so the file is opened here and
                // closed with the reader once the rows are read.
                using var stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                using var excelReader = new ExcelReader(stream, System.Text.Encoding.UTF8);
                _rows = excelReader.ReadRows().ToList();
            }

            // Wraps the index: with 50 rows it runs 1 through 49, then back to 1; it also never
            // goes past 100000.
            _currentDepthIndex = _currentDepthIndex + 1;
            if (_currentDepthIndex > 100000 || _currentDepthIndex >= _rows.Count)
            {
                _currentDepthIndex = 1;
            }

            // Cast<string> throws if any cell is a non-string object, and every row needs at least
            // 47 cells, since indexes 0 to 46 are read.
            var cells = _rows[_currentDepthIndex].Cast<string>().ToArray();

            // cells[0] is the jth value and cells[1] is the time, parsed with DateTime.Parse in
            // the current culture.
            MudLogRealtimeRecord record = new MudLogRealtimeRecord(cells[0], DateTime.Parse(cells[1]));

            // For example, a previous row at 10:00:00 and this row at 10:00:07 give 7000; going
            // backwards in time would give a negative value.
            if (_currentDepthIndex > 1)
            {
                //并不是设备违背了采集间隔，而是例证数据自己有违背间隔的情况
                _lastInterval = (int)(record.TIME - _lastTime.Value).TotalMilliseconds;
            }
            else
            {
                _lastInterval = 5000;
            }
            _lastTime = record.TIME;
            record.DEPTH = cells[2].ToDecimal();
            record.TVB = cells[3].ToDecimal();
            record.LAGDEPTH = cells[4].ToDecimal();
            record.BITDEP = cells[5].ToDecimal();
            record.BLOCKPOS = cells[6].ToDecimal();
            record.TIMEDIST_INST = cells[7].ToDecimal();
            record.RPM = cells[8].ToDecimal();
            record.WOB = cells[9].ToDecimal();
            record.HKLOAD = cells[10].ToDecimal();
            record.SPP = cells[11].ToDecimal();
            record.CUP = cells[12].ToDecimal();
            record.TORQUE = cells[13].ToDecimal();
            record.SPM1 = cells[14].ToDecimal();
            record.SPM2 = cells[15].ToDecimal();
            record.SPM3 = cells[16].ToDecimal();
            record.MTI = cells[17].ToDecimal();
            record.MTO = cells[18].ToDecimal();
            record.MCI = cells[19].ToDecimal();
            record.MCO = cells[20].ToDecimal();
            record.MWI = cells[21].ToDecimal();
            record.MWO = cells[22].ToDecimal();
            record.MFI = cells[23].ToDecimal();
            record.FLOWOUT = cells[24].ToDecimal();
            record.GAS = cells[25].ToDecimal();
            record.PIT1 = cells[26].ToDecimal();
            record.PIT2 = cells[27].ToDecimal();
            record.PIT3 = cells[28].ToDecimal();
            record.PIT4 = cells[29].ToDecimal();
            record.PIT5 = cells[30].ToDecimal();
            record.PIT6 = cells[31].ToDecimal();
            record.TPIT = cells[32].ToDecimal();
            record.GAINLOSSTOT = cells[33].ToDecimal();
            record.C1 = cells[34].ToDecimal();
            record.C2 = cells[35].ToDecimal();
            record.C3 = cells[36].ToDecimal();
            record.IC4 = cells[37].ToDecimal();
            record.NC4 = cells[38].ToDecimal();
            record.IC5 = cells[39].ToDecimal();
            record.NC5 = cells[40].ToDecimal();
            record.CO2 = cells[41].ToDecimal();
            record.H2S1 = cells[42].ToDecimal();
            record.H2S2 = cells[43].ToDecimal();
            record.H2S3 = cells[44].ToDecimal();
            record.H2S4 = cells[45].ToDecimal();
            record.TDRPM = cells[46].ToDecimal();

            // ZBC is the sum of the three pump stroke fields read above.
            record.ZBC = record.SPM1 + record.SPM2 + record.SPM3;

            return record;
        }
        catch (Exception ex)
        {
            // Rethrown after logging, so the caller still sees the failure.
            _logger?.WriteError(ex);
            throw;
        }
    }
}
