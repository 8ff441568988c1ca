/*
 * Turns the first row of a DataTable into one mud-log record with units, and returns null for a
 * null or empty table or for a row whose timestamp equals the last one parsed. Column 0 holds the
 * timestamp, and every other field is read from the column index that the record's field list
 * gives.
 */
using ijw.DataParser;
using ijw.Next;
using ijw.Next.Log;
using ijw.Next.Reflection;
using System;
using System.Data;

namespace Lorlatro.DataAcquisition.MudLog
{
    /// <summary>
    /// dataTable类型解析器
    /// </summary>
    public class MudLogDataTableParser : RealtimeRawDataParserBase<DataTable, MudLogRealtimeRecord>
    {
        private readonly MudLogUnitConfig _unitConfig;
        private DateTime _lastTime;

        /// <summary>
        /// Ctr
        /// </summary>
        public MudLogDataTableParser(string jth, MudLogUnitConfig unitConfig, ILogger logger = default)
            : base(jth, logger)
            => this._unitConfig = unitConfig ?? throw new ArgumentNullException(nameof(unitConfig));

        /// <summary>
        /// parse
        /// </summary>
        protected override MudLogRealtimeRecord parse(DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                this._logger?.WriteTrace("DataTable 没有数据. 无法解析!");
                return null;
            }

            var row = dt.Rows[0];
            var time = row[0].ToDateTime();

            // _lastTime starts at DateTime.MinValue, so the first row with a real time passes.
            // Only row 0 is ever read, and any further rows in the table are ignored.
            if (time == _lastTime)
            {
                this._logger?.WriteTrace($"parsed => null. 不是新数据: {time}!");
                return null;
            }

            var record = new MudLogRealtimeRecordWithUnits(this._jth, time, this._unitConfig);

            foreach ((var fieldName, var desc, var index) in MudLogRealtimeRecord.GetDataFieldsInfoExceptJth())
            {
                if (fieldName == nameof(record.TIME))
                {
                    //时间已经赋值
                    continue;
                }
                else if (fieldName == "GK")
                {
                    // GK is the only field stored as text, with "0" passed to ToStringAnyway.
                    // Every other field goes through ToDecimalAnyway.
                    record.Set(fieldName, row[index].ToStringAnyway("0"));
                }
                else
                {
                    record.Set(fieldName, row[index].ToDecimalAnyway());
                }
            }

            // The time is remembered only after every field is set, so if a conversion throws, the
            // same row is not rejected as a repeat on the next call.
            _lastTime = time;
            return record;
        }
    }
}
