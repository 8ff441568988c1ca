using System.Collections.Specialized;

namespace Lorlatro.DataAcquisition.MudLog
{
    /// <summary>
    /// 录井记录的Wits配置
    /// </summary>
    public static class MudLogRecordWitsConfig
    {
        public const string New_Line_Literal = "\r\n";

        /// <summary>
        /// Wits代码 => 字段名, the inverse of MudLogRealtimeRecord.Name_Wits; null for an unknown code.
        /// </summary>
        public static StringDictionary Wits_Name { get; } = createWitsName();

        private static StringDictionary createWitsName()
        {
            var witsName = new StringDictionary();
            foreach (var nameWits in MudLogRealtimeRecord.Name_Wits) witsName.Add(nameWits.Value, nameWits.Key);
            return witsName;
        }
    }
}
