using ijw.DataAcquisition;
using ijw.Next.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Lorlatro.DataAcquisition.WitsMessages
{
    /// <summary>
    /// Wits输出代码 / The 4-character WITS item code a field is sent under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class WitsOutputCodeAttribute(string code) : Attribute
    {
        public string Code { get; } = code;
    }

    /// <summary>
    /// 可输出为Wits文本的实时数据记录基类
    /// </summary>
    public abstract class WitsRealtimeRecordBase<T> : IRealtimeRecord
    {
        /// <summary>
        /// 字段名 => Wits输出代码, for each property of T that has a WitsOutputCode, JTH and TIME included.
        /// </summary>
        public static Dictionary<string, string> Name_Wits { get; } = typeof(T).GetProperties()
            .Select(p => (p.Name, p.GetCustomAttribute<WitsOutputCodeAttribute>()?.Code))
            .Where(nc => nc.Code != null)
            .ToDictionary(nc => nc.Name, nc => nc.Code);

        /// <summary>
        /// 构造函数 / time defaults to now.
        /// </summary>
        protected WitsRealtimeRecordBase(string jth, DateTime? time)
        {
            JTH = jth;
            TIME = time ?? DateTime.Now;
        }

        /// <summary>
        /// 井号
        /// </summary>
        [WitsOutputCode("0101")]
        public string JTH { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        [DataIndex(0), DataName("时间"), WitsOutputCode("0106")]
        public DateTime TIME { get; set; }

        /// <summary>
        /// 采集时间: the record's own TIME, which the frame carries.
        /// </summary>
        public DateTime AcquiredTime => TIME;

        /// <summary>
        /// 获取待输出Wits数据的字符串 (no unit conversion)
        /// </summary>
        public virtual string GetSendingString()
        {
            var sb = new StringBuilder("&&").Append(Name_Wits["JTH"]).Append(JTH)
                .Append("\r\n").Append(Name_Wits["TIME"]).Append($"{AcquiredTime:yyyyMMddHHmmss}");
            foreach (var field in Name_Wits.Keys)
            {
                if (this.Get(field) is decimal val) sb.Append("\r\n").Append(Name_Wits[field]).Append(val.ToString("F4"));
            }
            return sb.Append("!!").ToString();
        }
    }
}
