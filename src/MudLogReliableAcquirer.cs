/*
 * Obsolete acquirer that parses one WITS text message into a mud log record. The message is split
 * into lines, and each line's first four characters are looked up as a code in
 * MudLogRecordWitsConfig.Wits_Name. The rest of the line is the value, and reading stops after the
 * line ending in "!!". JTH and TIME are found first to build the record, then every named value is
 * applied with record.Set.
 */
using ijw.DataAcquisition;
using ijw.Next;
using ijw.Next.Collection;
using ijw.Next.Log;
using ijw.Next.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Lorlatro.RealtimeWellLog;
namespace Lorlatro.DataAcquisition.MudLog
{
    [Obsolete("Use MudLogLorlatroMessageAcquirer instead.")]
    public class MudLogReliableAcquirer : ReliableAcquirerBase<MudLogRealtimeRecord>
    {
        public override string AcquirerName { get; } = "示例研究院录井采集器";

        public MudLogReliableAcquirer(int localPort, ILogger? logger = null) : base(localPort, logger) { }
        public MudLogReliableAcquirer(IPAddress localAddr, int localPort, ILogger? logger = null) : base(localAddr, localPort, logger) { }

        protected override MudLogRealtimeRecord parse(string msg)
        {
            var lines = msg.Split(MudLogRecordWitsConfig.New_Line_Literal);
            // Local iterator; each enumeration re-walks lines from the start, and it is enumerated
            // three times below.
            IEnumerable<(string Name, string Value)> witsAndValues()
            {
                var reachedEnd = false;
                foreach (var line in lines)
                {
                    if (reachedEnd) break;//跳过多余记录
                    var kv = line.Trim();
                    if (line.StartsWith("&&")) kv = kv[2..];//去除发送时候添加的"&&"符号
                    // Assumes each line is at least four characters long: a four-character code, then
                    // the value, without the "!!" end marker.
                    var wellWitsPrefix = kv[0..4];
                    var wellWitsValue = kv[4..].Replace("!!", "");
                    // Unknown codes give null and are skipped with a warning; reachedEnd is set
                    // first, so an unknown last line still ends reading.
                    var item = MudLogRecordWitsConfig.Wits_Name[wellWitsPrefix];
                    if (kv.EndsWith("!!")) reachedEnd = true;
                    if (item == null)
                    {
                        _logger?.WriteWarn("unknown wits key: " + wellWitsPrefix);
                        continue;
                    }
                    yield return (item, wellWitsValue);
                }
            }

            // If no JTH or TIME line is present, FirstOrDefault yields a default tuple whose Value
            // is null, so DateTime.Parse below throws.
            var JTH = witsAndValues().Where(nv => nv.Name == "JTH").FirstOrDefault().Value;
            var time = witsAndValues().Where(nv => nv.Name == "TIME").FirstOrDefault().Value;
            var record = new MudLogRealtimeRecord(JTH, DateTime.Parse(time));

            // JTH and TIME are set again here along with every other value.
            witsAndValues().ForEach(nv =>
            {
                record.Set(nv.Name, nv.Value);//可以明确知道类型的从字符串设置，毕竟这是从基础类型转换大复杂类型，比如从数字转换为自定义的类型
            });

            return record;
        }
    }
}
