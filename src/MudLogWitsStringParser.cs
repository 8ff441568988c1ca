using ijw.Next.Log;
using System;

namespace Lorlatro.DataAcquisition.MudLog
{
    /// <summary>
    /// 录井wits字符串解析器
    /// </summary>
    public class MudLogWitsStringParser : WitsStringParserBase<MudLogRealtimeRecord>
    {
        /// <summary>
        /// 单位配置
        /// </summary>
        protected readonly MudLogUnitConfig _unitConfig = null;

        /// <summary>
        /// Ctr
        /// </summary>
        public MudLogWitsStringParser(string jth, WitsStringParserConfig witsConfig = default, ILogger logger = default)
            : base(jth, witsConfig, logger)
        {
        }

        /// <summary>
        /// Ctr
        /// </summary>
        public MudLogWitsStringParser(string jth, MudLogUnitConfig unitConfig, WitsStringParserConfig witsConfig = default, ILogger logger = default)
            : base(jth, witsConfig, logger)
            => this._unitConfig = unitConfig ?? throw new ArgumentNullException(nameof(unitConfig));

        /// <summary>
        /// createRecord
        /// </summary>
        protected override MudLogRealtimeRecord createRecord(DateTime? time)
            => _unitConfig is null
                ? new MudLogRealtimeRecord(_jth, time)
                : new MudLogRealtimeRecordWithUnits(_jth, time, _unitConfig);
    }
}
