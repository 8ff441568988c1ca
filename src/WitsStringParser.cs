using ijw.DataParser;
using ijw.Next.Log;
using ijw.Next.Reflection;
using Lorlatro.DataAcquisition.WitsMessages;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Lorlatro.DataAcquisition
{
    /// <summary>
    /// Wits字符串解析配置 / Which WITS code feeds which record field, and the code of the time item.
    /// </summary>
    public class WitsStringParserConfig
    {
        /// <summary>
        /// Wits代码 => 记录字段名
        /// </summary>
        public virtual Dictionary<string, string> Wits_Name { get; } = new Dictionary<string, string>();

        /// <summary>
        /// 时间项的Wits代码; its value is yyyyMMddHHmmss.
        /// </summary>
        public string TimeCode { get; set; } = "0106";
    }

    /// <summary>
    /// 强类型的Wits字符串解析配置 / The code-to-field map is T's own string properties (name = field,
    /// value = code; an empty code maps nothing), read on every use.
    /// </summary>
    public abstract class WitsStringParserTypedConfigBase<T> : WitsStringParserConfig where T : WitsStringParserTypedConfigBase<T>
    {
        public override Dictionary<string, string> Wits_Name
            => typeof(T).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.PropertyType == typeof(string))
                .Select(p => (Field: p.Name, Code: (string)p.GetValue(this)))
                .Where(fc => !string.IsNullOrEmpty(fc.Code))
                .ToDictionary(fc => fc.Code, fc => fc.Field);
    }

    /// <summary>
    /// Wits字符串解析器基类 / Parses a WITS text ("&&", one 4-character code and its value per line, "!!").
    /// </summary>
    public abstract class WitsStringParserBase<T> : RealtimeRawDataParserBase<string, T> where T : WitsRealtimeRecordBase<T>
    {
        private readonly WitsStringParserConfig _witsConfig;

        /// <summary>
        /// Ctr. A null config means the record's own WITS output codes.
        /// </summary>
        protected WitsStringParserBase(string jth, WitsStringParserConfig config, ILogger logger) : base(jth, logger)
        {
            if (config == null)
            {
                config = new WitsStringParserConfig { TimeCode = WitsRealtimeRecordBase<T>.Name_Wits["TIME"] };
                foreach (var nameWits in WitsRealtimeRecordBase<T>.Name_Wits.Where(nw => nw.Key != "JTH" && nw.Key != "TIME"))
                    config.Wits_Name[nameWits.Value] = nameWits.Key;
            }
            _witsConfig = config;
        }

        protected override T parse(string raw)
        {
            var lines = raw.Replace("&&", "").Replace("!!", "")
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var timeLine = lines.FirstOrDefault(l => l.StartsWith(_witsConfig.TimeCode));
            DateTime? time = timeLine == null ? null : DateTime.ParseExact(timeLine[4..], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            return parseRecord(lines.Where(l => !l.StartsWith(_witsConfig.TimeCode)), time);
        }

        /// <summary>
        /// 一条报文一条记录
        /// </summary>
        protected virtual T parseRecord(IEnumerable<string> allLines, DateTime? currTime)
        {
            var record = createRecord(currTime);
            setPropValues(record, allLines);
            return record;
        }

        protected abstract T createRecord(DateTime? time);

        /// <summary>
        /// Sets the field that each line's code maps to; an unknown code is logged and skipped.
        /// </summary>
        protected void setPropValues(T record, IEnumerable<string> lines)
        {
            var witsName = _witsConfig.Wits_Name;
            foreach (var line in lines)
            {
                if (witsName.TryGetValue(line[..4], out var field))
                    record.Set(field, line[4..]);
                else
                    _logger?.WriteTrace($"未知的Wits代码: {line}");
            }
        }
    }
}
