using ijw.DataAcquisition;
using System;

namespace Lorlatro.RealtimeWellLog
{
    /// <summary>
    /// 录井实时数据记录接口
    /// </summary>
    public interface IMudLogRealtimeRecord : IRealtimeRecord
    {
    }

    /// <summary>
    /// 显示的小数位数 / Decimal places a reading is shown with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XbjDecimalPlaceAttribute(int decimalPlace) : Attribute
    {
        public int DecimalPlace { get; } = decimalPlace;
    }

    /// <summary>
    /// 是否在实时监控控件中显示 / Whether a reading shows in the realtime monitor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RealtimeMonitorControlDisplayAttribute : Attribute
    {
        public RealtimeMonitorControlDisplayAttribute(bool display)
        {
        }
    }
}
