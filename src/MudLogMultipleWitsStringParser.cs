/*
 * Buffers WITS lines into an open record keyed by timestamp and hands a record back only when a
 * different timestamp arrives, so each result is the previous record with every batch merged into
 * it. Lines with no time are merged into the open record, or only logged if none is open yet. The
 * open record and the last time are kept between calls, so batches must arrive in order. For
 * example, batches at t1, with no time, at t1 again and at t2 return null, null, null, and then
 * the t1 record holding the first three batches' values.
 */
using ijw.Next.Log;
using System;
using System.Collections.Generic;

namespace Lorlatro.DataAcquisition.MudLog
{
    /// <summary>
    /// 录井wits字符串解析器（多条模式）
    /// </summary>
    public class MudLogMultipleWitsStringParser : MudLogWitsStringParser
    {
        // 当前记录
        private MudLogRealtimeRecordWithUnits _currRecord;
        /// <summary>
        /// Starting at DateTime.MinValue makes the first timed batch always open a new record.
        /// </summary>
        private DateTime _lastTime = DateTime.MinValue;

        /// <summary>
        /// Ctr
        /// </summary>
        public MudLogMultipleWitsStringParser(string jth, WitsStringParserConfig witsConfig, MudLogUnitConfig unitConfig, ILogger logger = default)
            : base(jth, unitConfig, witsConfig, logger)
        {
        }

        /// <summary>
        /// parseRecord
        /// </summary>
        protected override MudLogRealtimeRecord parseRecord(IEnumerable<string> allLines, DateTime? currTime)
        {
            MudLogRealtimeRecordWithUnits res = null;

            if (!currTime.HasValue)
            {
                if (_currRecord is null)
                {
                    // draft
                    this._logger?.WriteTrace("wits多条解析器: 截止当前, 仪器没有发送时间!");
                }
                else
                {
                    // pended
                    this._logger?.WriteTrace("wits多条解析器: 数据无时间, 仅采集数据, 暂不发送!");
                    setPropValues(_currRecord, allLines);
                }
            }
            else
            {
                if (_lastTime != currTime.Value)
                {
                    // new
                    res = _currRecord;
                    _lastTime = currTime.Value;

                    _currRecord = new MudLogRealtimeRecordWithUnits(this._jth, currTime.Value, _unitConfig);
                    this._logger?.WriteTrace($"wits多条解析器: 创建新 record {currTime.Value}");
                    setPropValues(_currRecord, allLines);
                }
                else // current time is lastTime
                {
                    if (_currRecord is null)
                    {
                        // error!
                        this._logger?.WriteError("wits多条解析器: 数据时间相同, 但是没有临时记录, 这理论上不会发生!");
                    }
                    else
                    {
                        // pending
                        setPropValues(_currRecord, allLines);
                        this._logger?.WriteTrace("wits多条解析器: 数据时间相同, 仅采集数据, 暂不发送!");
                    }
                }
            }

            return res;
        }
    }
}
