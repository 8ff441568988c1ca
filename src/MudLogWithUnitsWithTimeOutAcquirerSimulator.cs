/*
 * Simulates a mud-log acquirer by replaying the rows of a spreadsheet as records with units, one
 * row per call. Whenever loading, reading or converting a row throws, it returns a random record
 * instead. The sheet is read once into _rows. Later calls move _currentDepthIndex forward and map
 * that row's cells to fields by fixed position, updating _lastTime and _lastInterval from each
 * row's timestamp. The random path advances its own _currentDepth and stamps records with the
 * current clock time.
 */
using ijw.DataAcquisition;
using ijw.Next;
using ijw.Next.Log;
using NewLife.Serialization;
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;

namespace Lorlatro.DataAcquisition.MudLog
{
    /// <summary>
    /// 录井采集超时模拟器
    /// </summary>
    public class MudLogWithUnitsWithTimeOutAcquirerSimulator : AcquirerSimulatorBase<MudLogRealtimeRecordWithUnits>
    {
        /// <summary>
        /// One default unit config is attached to every record, on both the sheet path and the
        /// random path.
        /// </summary>
        private readonly MudLogUnitConfig _unitConfig = new MudLogUnitConfig();
        private readonly Random _r = new Random();
        /// <summary>
        /// Used only by random records. It starts at 0 and is never reset.
        /// </summary>
        private decimal _currentDepth = 0;
        /// <summary>
        /// Row cursor that is incremented before each read, so the first row read is index 1 and
        /// index 0 is never mapped to a record.
        /// </summary>
        private int _currentDepthIndex = 0;
        /// <summary>
        /// Holds the previous row's timestamp for measuring gaps. The start value is never used for
        /// a gap, because index 1 takes the fixed 5000 branch.
        /// </summary>
        private DateTime? _lastTime = DateTime.Now;
        private int _lastInterval = 5000;
        /// <summary>
        /// An empty list triggers a load. If the file is missing or has no rows, the load is tried
        /// again on every call, and each of those calls returns a random record.
        /// </summary>
        private List<object[]> _rows = new List<object[]>();

        /// <summary>
        /// Ctr
        /// </summary>
        public MudLogWithUnitsWithTimeOutAcquirerSimulator(String jth, ILogger logger, int interval = 5000) : base(jth, logger, interval)
        {
        }

        /// <summary>
        /// AcquirerName
        /// </summary>
        public override string AcquirerName => "录井采集模拟器";

        /// <summary>
        /// AcquirerDescription
        /// </summary>
        public override string AcquirerDescription => "录井实时数据采集模拟器（带采集超时模拟功能）";

        /// <summary>
        /// 从井数据表逐行读取记录, 读取失败时生成随机数据
        /// </summary>
        protected override MudLogRealtimeRecordWithUnits getNextRecord()
        {
            try
            {
                if (!_rows.Any())
                {
                    // The sheet is looked up under the working directory.
                    string path = System.IO.Path.Combine(Environment.CurrentDirectory, "database", "井数据.xlsx");
                    // ExcelReader(path) never closes the file it opens, so the file is opened here
                    // and closed with the reader once the rows are read.
                    using var stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    using NewLife.IO.ExcelReader excelReader = new NewLife.IO.ExcelReader(stream, System.Text.Encoding.UTF8);
                    // ToList reads every row before the using declarations dispose the reader and
                    // stream at the end of this block.
                    _rows = excelReader.ReadRows().ToList();
                }
                _currentDepthIndex += 1;
                // The cursor wraps to 1, not 0, after 100000. If the sheet has fewer rows than the
                // cursor reaches, the indexer throws and the random record is returned instead.
                if (_currentDepthIndex > 100000)
                {
                    _currentDepthIndex = 1;
                }
                // Cast<string>() needs each cell to be a string or null. A cell of any other type
                // throws InvalidCastException, which also lands in the catch.
                var cells = _rows[_currentDepthIndex].Cast<string>().ToArray();
                // Column 0 supplies the record's jth, so records take their well id from the sheet
                // and not from the constructor. Column 1 must parse with DateTime.Parse under the
                // current culture.
                var info = new MudLogRealtimeRecordWithUnits(cells[0], DateTime.Parse(cells[1]), _unitConfig);
                // Gap in milliseconds between this row's time and the previous row's: rows stamped
                // 08:00:00 and 08:00:05 give 5000. At index 1, including after a wrap, it is set
                // to 5000 because no previous row is used.
                if (_currentDepthIndex > 1)
                { _lastInterval = (int)(info.TIME - _lastTime.Value).TotalMilliseconds; }
                else
                {    _lastInterval = 5000; }
                _lastTime = info.TIME;
                // Columns 2 to 46 map to fields in this fixed order. Moving a column in the sheet
                // changes which field gets its value, and a row that is too short throws at the
                // first missing index.
                info.DEPTH = cells[2].ToDecimal();
                info.TVB = cells[3].ToDecimal();
                info.LAGDEPTH = cells[4].ToDecimal();
                info.BITDEP = cells[5].ToDecimal();
                info.BLOCKPOS = cells[6].ToDecimal();
                info.TIMEDIST_INST = cells[7].ToDecimal();
                info.RPM = cells[8].ToDecimal();
                info.WOB = cells[9].ToDecimal();
                info.HKLOAD = cells[10].ToDecimal();
                info.SPP = cells[11].ToDecimal();
                info.CUP = cells[12].ToDecimal();
                info.TORQUE = cells[13].ToDecimal();
                info.SPM1 = cells[14].ToDecimal();
                info.SPM2 = cells[15].ToDecimal();
                info.SPM3 = cells[16].ToDecimal();
                info.MTI = cells[17].ToDecimal();
                info.MTO = cells[18].ToDecimal();
                info.MCI = cells[19].ToDecimal();
                info.MCO = cells[20].ToDecimal();
                info.MWI = cells[21].ToDecimal();
                info.MWO = cells[22].ToDecimal();
                info.MFI = cells[23].ToDecimal();
                info.FLOWOUT = cells[24].ToDecimal();
                info.GAS = cells[25].ToDecimal();
                info.PIT1 = cells[26].ToDecimal();
                info.PIT2 = cells[27].ToDecimal();
                info.PIT3 = cells[28].ToDecimal();
                info.PIT4 = cells[29].ToDecimal();
                info.PIT5 = cells[30].ToDecimal();
                info.PIT6 = cells[31].ToDecimal();
                info.TPIT = cells[32].ToDecimal();
                info.GAINLOSSTOT = cells[33].ToDecimal();
                info.C1 = cells[34].ToDecimal();
                info.C2 = cells[35].ToDecimal();
                info.C3 = cells[36].ToDecimal();
                info.IC4 = cells[37].ToDecimal();
                info.NC4 = cells[38].ToDecimal();
                info.IC5 = cells[39].ToDecimal();
                info.NC5 = cells[40].ToDecimal();
                info.CO2 = cells[41].ToDecimal();
                info.H2S1 = cells[42].ToDecimal();
                info.H2S2 = cells[43].ToDecimal();
                info.H2S3 = cells[44].ToDecimal();
                info.H2S4 = cells[45].ToDecimal();
                info.TDRPM = cells[46].ToDecimal();
                // ZBC is derived, not read: SPM1, SPM2 and SPM3 of 60, 55 and 0 give 115.
                info.ZBC = info.SPM1 + info.SPM2 + info.SPM3;

                // The null-conditional call skips building the message, including the ToJson of
                // the whole record, when no logger is set.
                _logger?.WriteTrace($"已解析成功到第{_currentDepthIndex}条,{info.ToJson()}");
                return info;
            }
            catch (Exception)
            {
                // The index was already advanced before the row was read, so one bad row is skipped
                // on the next call instead of failing forever.
                // Depth grows by 0 or 1 on each fallback record, so simulated depth never
                // decreases.
                _currentDepth += _r.Next(2).ToDecimal();
                // The random record uses _jth and DateTime.Now, and sets DEPTH, BITDEP, LAGDEPTH
                // and TVB all to _currentDepth. Most other values come from NextDouble in [0,1);
                // BLOCKPOS is 0 to 9, FLOWOUT is 0 to 29, and GK is the fixed text "drilling".
                // _lastTime and _lastInterval are left unchanged.
                return new MudLogRealtimeRecordWithUnits(_jth, DateTime.Now, _unitConfig)
                {
                    BITDEP = _currentDepth,
                    BLOCKPOS = _r.Next(10).ToDecimal(),
                    C1 = _r.NextDouble().ToDecimal(),
                    C2 = _r.NextDouble().ToDecimal(),
                    C3 = _r.NextDouble().ToDecimal(),
                    CO2 = _r.NextDouble().ToDecimal(),
                    CUP = _r.NextDouble().ToDecimal(),
                    DCEXP = _r.NextDouble().ToDecimal(),
                    DEPTH = _currentDepth,
                    DEXP = _r.NextDouble().ToDecimal(),
                    FLOWOUT = _r.Next(30).ToDecimal(),
                    GAINLOSSTOT = _r.NextDouble().ToDecimal(),
                    GAS = _r.NextDouble().ToDecimal(),
                    GK = "drilling",
                    H2 = _r.NextDouble().ToDecimal(),
                    H2S1 = _r.NextDouble().ToDecimal(),
                    H2S2 = _r.NextDouble().ToDecimal(),
                    H2S3 = _r.NextDouble().ToDecimal(),
                    H2S4 = _r.NextDouble().ToDecimal(),
                    HKLOAD = _r.NextDouble().ToDecimal(),
                    IC4 = _r.NextDouble().ToDecimal(),
                    IC5 = _r.NextDouble().ToDecimal(),
                    LAGDEPTH = _currentDepth,
                    MCI = _r.NextDouble().ToDecimal(),
                    MCO = _r.NextDouble().ToDecimal(),
                    MFI = _r.NextDouble().ToDecimal(),
                    MTI = _r.NextDouble().ToDecimal(),
                    MTO = _r.NextDouble().ToDecimal(),
                    MWI = _r.NextDouble().ToDecimal(),
                    MWO = _r.NextDouble().ToDecimal(),
                    NC4 = _r.NextDouble().ToDecimal(),
                    NC5 = _r.NextDouble().ToDecimal(),
                    PIT1 = _r.NextDouble().ToDecimal(),
                    PIT2 = _r.NextDouble().ToDecimal(),
                    PIT3 = _r.NextDouble().ToDecimal(),
                    PIT4 = _r.NextDouble().ToDecimal(),
                    PIT5 = _r.NextDouble().ToDecimal(),
                    PIT6 = _r.NextDouble().ToDecimal(),
                    RPM = _r.NextDouble().ToDecimal(),
                    SPM1 = _r.NextDouble().ToDecimal(),
                    SPM2 = _r.NextDouble().ToDecimal(),
                    SPM3 = _r.NextDouble().ToDecimal(),
                    SPP = _r.NextDouble().ToDecimal(),
                    TDRPM = _r.NextDouble().ToDecimal(),
                    TDTORQUE = _r.NextDouble().ToDecimal(),
                    TIMEDIST_INST = _r.NextDouble().ToDecimal(),
                    TORQUE = _r.NextDouble().ToDecimal(),
                    TPIT = _r.NextDouble().ToDecimal(),
                    TVB = _currentDepth,
                    WOB = _r.NextDouble().ToDecimal(),
                    ZBC = _r.NextDouble().ToDecimal(),
                };
            }
        }
    }
}
