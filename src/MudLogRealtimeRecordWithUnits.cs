/*
 * Extends the mud-log record with a required unit configuration, so readings recorded in one unit
 * can be reported in the server's unit. GetSendingString builds the WITS text frame, and
 * GetPropertyValueString formats one property for display. Both look up units by the property name
 * plus a _Unit or _Unit_Server suffix and convert only when both units are set.
 */
using ijw.Next;
using ijw.Next.Log;
using ijw.Next.Reflection;
using Lorlatro.DataUnit;
using Lorlatro.RealtimeWellLog;
using System;
using System.Text;

namespace Lorlatro.DataAcquisition.MudLog
{/// <summary>
/// 带单位配置的录井实时数据记录
/// </summary>
    public class MudLogRealtimeRecordWithUnits : MudLogRealtimeRecord
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="unitConfig">单位配置</param>
        public MudLogRealtimeRecordWithUnits(string jth, DateTime? time, MudLogUnitConfig unitConfig) : base(jth, time)
        {
            // A null configuration is rejected here, so the methods below use UnitConfig without
            // checking it.
            UnitConfig = unitConfig ?? throw new ArgumentNullException("unitConfig");
        }

        /// <summary>
        /// 手录单位配置
        /// </summary>
        public MudLogUnitConfig UnitConfig { get; }

        /// <summary>
        /// 获取待输出Wits数据的字符串
        /// </summary>
        /// <returns></returns>
        public override string GetSendingString()
        {
            var recordFieldWitsNameMap = Name_Wits;//手录字段对应的Wits文本字段名称
            var crlf = "\r\n";
            StringBuilder sb = new StringBuilder("&&");//开始标志
            // The header lines carry the well identifier and the acquisition time as
            // yyyyMMddHHmmss, each prefixed with its mapped WITS name.
            sb.Append(recordFieldWitsNameMap["JTH"]).Append(JTH).Append(crlf)
                .Append(recordFieldWitsNameMap["TIME"]).Append($"{AcquiredTime:yyyyMMddHHmmss}").Append(crlf);//开始时间
            foreach (var field in recordFieldWitsNameMap.Keys)
            {
                // A field whose value is not a decimal gives null here and is skipped.
                var val = this.Get(field) as decimal?;
                if (val == null) continue;
                var fromUnit = (Unit)(this.UnitConfig.Get(field + "_Unit"));
                if (fromUnit != null)//手录的单位
                {
                    var toUnit = (Unit)(this.UnitConfig.Get(field + "_Unit_Server"));
                    if (toUnit != null)//转成和服务端一样的单位
                    {
                        // Conversion needs both units configured. If either is missing, the value
                        // is sent as recorded.
                        val = Unit.Convert(fromUnit, toUnit, val.Value);
                    }
                }
                // Each line is the WITS name followed by the value fixed at four decimals, so
                // 1234.5 is written as 1234.5000.
                sb.Append(recordFieldWitsNameMap[field]).Append(val == null ? "-888" : val.Value.ToString("F4")).Append(crlf);
            }
            // Drops the line break after the last field, so the frame ends directly in !!.
            sb.RemoveLast(crlf);
            sb.Append("!!");//结束标志
            return sb.ToString();
        }

        /// <summary>
        /// 获取属性所在的数据的字符串表示
        /// </summary>
        /// <param name="pi">属性</param>
        /// <param name="server">使用服务端转换后的单位</param>
        /// <returns></returns>
        public string GetPropertyValueString(System.Reflection.PropertyInfo pi, bool server=true)
        {
            string valueStr = "(无)";
            var value = pi.GetValue(this, null);
            // The raw ToString text is used only when server is false and a value exists. A null
            // value falls through to the branch below and keeps the placeholder.
            if (!server && value != null)
                valueStr = value.ToString();
            else
            {
                var serverUnit = UnitConfig.Get<Unit>(pi.Name + "_Unit_Server");
                var srcUnit = UnitConfig.Get<Unit>(pi.Name + "_Unit");

                if (value is decimal)
                {
                    decimal svalue = (decimal)value;
                    // Precision comes from XbjDecimalPlace and defaults to 2 when the attribute is
                    // absent, as for RPM. WOB is set to one place, so 12.36 is shown as 12.4.
                    int decimalPlaces = pi.FirstAttributeOrDefault<XbjDecimalPlaceAttribute>()?.DecimalPlace ?? 2;
                    if (serverUnit != null && srcUnit != null)
                    {
                        valueStr = Unit.Convert(srcUnit, serverUnit, svalue).ToString($"F{decimalPlaces}");

                    }
                    else
                    {
                        valueStr = svalue.ToString( $"F{decimalPlaces}");
                    }
                }
                if(value is DateTime)
                {
                    DateTime dateValue = (DateTime)value;
                    valueStr = dateValue.ToString("yyyy/MM/dd HH:mm:ss");
                }
            }

            return valueStr;


        }


    }
}
