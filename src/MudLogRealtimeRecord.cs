/*
 * Holds one realtime mud-logging sample for a well as sixty nullable properties, each tagged with
 * an order index, a display name, an optional decimal-place count and a WITS code. Construction
 * passes the well identifier and an optional time to the generic WITS record base. Code that
 * handles the sample reads these attributes through reflection, as GetDataFieldsInfoExceptJth does
 * for the index and the name. IsInValid reports whether the sample carries any reading at all.
 * GetDataFieldsInfoExceptJth builds an index-ordered table of property name, display name and
 * index once, caches it, and returns it on later calls. ToDetailsString forwards to
 * GetSendingString, which the subclass with units overrides to convert values before they are
 * written out.
 */
using ijw.DataAcquisition;
using ijw.Next;
using ijw.Next.Collection;
using ijw.Next.Log;
using ijw.Next.Reflection;
using Lorlatro.DataAcquisition.WitsMessages;
using Lorlatro.DataUnit;
using Lorlatro.RealtimeWellLog;
using System;
using System.Linq;

namespace Lorlatro.DataAcquisition.MudLog
{ 
    /// <summary>
    /// 录井实时数据记录
    /// </summary>
    public class MudLogRealtimeRecord : WitsRealtimeRecordBase<MudLogRealtimeRecord>, IMudLogRealtimeRecord
    {
        /// <summary>
        /// Cache for GetDataFieldsInfoExceptJth, null until the first call. Because it is static,
        /// every instance shares it. The element names CODE, NAME and INDEX appear only on the
        /// method's return type, so the stored tuples hold the same values in unnamed positions.
        /// </summary>
        private static (string, string, int)[] _FIELD_NAMES;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MudLogRealtimeRecord(string jth, DateTime? time) : base(jth, time)
        {
        }
        #region 实时数据

        /// <summary>
        /// 标准井深
        /// </summary>
        [DataIndex(1), XbjDecimalPlace(2), DataName("标准井深"), WitsOutputCode("0110")]
        public decimal? DEPTH { get; set; }

        /// <summary>
        /// 垂直井深
        /// </summary>
        [DataIndex(2), XbjDecimalPlace(2), DataName("垂直井深"), WitsOutputCode("0111")]
        public decimal? TVB { get; set;}

        /// <summary>
        /// 迟到井深
        /// </summary>
        [DataIndex(3), XbjDecimalPlace(2), DataName("迟到井深"), WitsOutputCode("0139")]
        public decimal? LAGDEPTH { get; set;}

        /// <summary>
        /// 钻头位置
        /// </summary>
        [DataIndex(4), XbjDecimalPlace(2), DataName("钻头位置"), WitsOutputCode("0108")]
        public decimal? BITDEP {get; set;}

        /// <summary>
        /// 大钩高度
        /// </summary>
        [DataIndex(5), XbjDecimalPlace(2), DataName("大钩高度"), WitsOutputCode("0112")]
        public decimal? BLOCKPOS {get; set;}

        /// <summary>
        /// 钻时
        /// </summary>
        [DataIndex(6), XbjDecimalPlace(0), DataName("钻时"), WitsOutputCode("0113")]
        public decimal? TIMEDIST_INST {get; set;}

        /// <summary>
        /// 转盘转速
        /// </summary>
        [DataIndex(7), DataName("转盘转速"), WitsOutputCode("0120")]
        public decimal? RPM {get; set;}

        /// <summary>
        /// 钻压
        /// </summary>
        [DataIndex(8), XbjDecimalPlace(1), DataName("钻压"), WitsOutputCode("0116")]
        public decimal? WOB {get; set;}

        /// <summary>
        /// 大钩负荷
        /// </summary>
        [DataIndex(9), XbjDecimalPlace(1), DataName("大钩负荷"), WitsOutputCode("0114")]
        public decimal? HKLOAD {get; set;}

        /// <summary>
        /// 立管压力
        /// </summary>
        [DataIndex(10), XbjDecimalPlace(1), DataName("立管压力"), WitsOutputCode("0121")]
        public decimal? SPP {get; set;}

        /// <summary>
        /// 套管压力
        /// </summary>
        [DataIndex(11), XbjDecimalPlace(1), DataName("套管压力"), WitsOutputCode("0122")]
        public decimal? CUP {get; set;}

        /// <summary>
        /// 转盘扭矩
        /// </summary>
        [DataIndex(12), XbjDecimalPlace(2), DataName("转盘扭矩"), WitsOutputCode("0118")]
        public decimal? TORQUE {get; set;}

        /// <summary>
        /// 一号泵冲
        /// </summary>
        [DataIndex(13), XbjDecimalPlace(2), DataName("一号泵冲"), WitsOutputCode("0123")]
        public decimal? SPM1 {get; set;}

        /// <summary>
        /// 二号泵冲
        /// </summary>
        [DataIndex(14), XbjDecimalPlace(2), DataName("二号泵冲"), WitsOutputCode("0124")]
        public decimal? SPM2 {get; set;}

        /// <summary>
        /// 三号泵冲
        /// </summary>
        [DataIndex(15), XbjDecimalPlace(2), DataName("三号泵冲"), WitsOutputCode("0125")]
        public decimal? SPM3 {get; set;}

        /// <summary>
        /// 池体积1
        /// </summary>
        [DataIndex(16), XbjDecimalPlace(2), DataName("池体积1"), WitsOutputCode("1115")]
        public decimal? PIT1 {get; set;}

        /// <summary>
        /// 池体积2
        /// </summary>
        [DataIndex(17), XbjDecimalPlace(2), DataName("池体积2"), WitsOutputCode("1116")]
        public decimal? PIT2 {get; set;}

        /// <summary>
        /// 池体积3
        /// </summary>
        [DataIndex(18), XbjDecimalPlace(2), DataName("池体积3"), WitsOutputCode("1117")]
        public decimal? PIT3 {get; set;}

        /// <summary>
        /// 池体积4
        /// </summary>
        [DataIndex(19), XbjDecimalPlace(2), DataName("池体积4"), WitsOutputCode("1118")]
        public decimal? PIT4 {get; set;}

        /// <summary>
        /// 池体积5
        /// </summary>
        [DataIndex(20), XbjDecimalPlace(2), DataName("池体积5"), WitsOutputCode("1119")]
        public decimal? PIT5 {get; set;}

        /// <summary>
        /// 池体积6
        /// </summary>
        [DataIndex(21), XbjDecimalPlace(2), DataName("池体积6"), WitsOutputCode("1120")]
        public decimal? PIT6 {get; set;}

        /// <summary>
        /// 总池体积
        /// </summary>
        [DataIndex(22), XbjDecimalPlace(2), DataName("总池体积"), WitsOutputCode("1110")]
        public decimal? TPIT {get; set;}

        /// <summary>
        /// 入口温度
        /// </summary>
        [DataIndex(23), XbjDecimalPlace(0), DataName("入口温度"), WitsOutputCode("0134")]
        public decimal? MTI {get; set;}

        /// <summary>
        /// 出口温度
        /// </summary>
        [DataIndex(24), XbjDecimalPlace(0), DataName("出口温度"), WitsOutputCode("0133")]
        public decimal? MTO {get; set;}

        /// <summary>
        /// 入口电导
        /// </summary>
        [DataIndex(25), XbjDecimalPlace(2), DataName("入口电导"), WitsOutputCode("0136")]
        public decimal? MCI {get; set;}

        /// <summary>
        /// 出口电导
        /// </summary>
        [DataIndex(26), XbjDecimalPlace(2), DataName("出口电导"), WitsOutputCode("0135")]
        public decimal? MCO {get; set;}

        /// <summary>
        /// 入口密度
        /// </summary>
        [DataIndex(27), XbjDecimalPlace(2), DataName("入口密度"), WitsOutputCode("0132")]
        public decimal? MWI {get; set;}

        /// <summary>
        /// 出口密度
        /// </summary>
        [DataIndex(28), XbjDecimalPlace(2), DataName("出口密度"), WitsOutputCode("0131")]
        public decimal? MWO {get; set;}

        /// <summary>
        /// 入口流量
        /// </summary>
        [DataIndex(29), XbjDecimalPlace(1), DataName("入口流量"), WitsOutputCode("0130")]
        public decimal? MFI {get; set;}

        /// <summary>
        /// 出口流量
        /// </summary>
        [DataIndex(30), XbjDecimalPlace(1), DataName("出口流量"), WitsOutputCode("0128")]
        public decimal? FLOWOUT {get; set;}

        /// <summary>
        /// 总烃
        /// </summary>
        [DataIndex(31), XbjDecimalPlace(3), DataName("总烃"), WitsOutputCode("0140")]
        public decimal? GAS {get; set;}

        /// <summary>
        /// 甲烷
        /// </summary>
        [DataIndex(32), XbjDecimalPlace(4), DataName("甲烷"), WitsOutputCode("1212")]
        public decimal? C1 {get; set;}

        /// <summary>
        /// 乙烷
        /// </summary>
        [DataIndex(33), XbjDecimalPlace(4), DataName("乙烷"), WitsOutputCode("1213")]
        public decimal? C2 {get; set;}

        /// <summary>
        /// 丙烷
        /// </summary>
        [DataIndex(34), XbjDecimalPlace(4), DataName("丙烷"), WitsOutputCode("1214")]
        public decimal? C3 {get; set;}

        /// <summary>
        /// 正丁烷
        /// </summary>
        [DataIndex(35), XbjDecimalPlace(4), DataName("正丁烷"), WitsOutputCode("1215")]
        public decimal? IC4 {get; set;}

        /// <summary>
        /// 异丁烷
        /// </summary>
        [DataIndex(36), XbjDecimalPlace(4), DataName("异丁烷"), WitsOutputCode("1216")]
        public decimal? NC4 {get; set;}

        /// <summary>
        /// 正戊烷
        /// </summary>
        [DataIndex(37), XbjDecimalPlace(4), DataName("正戊烷"), WitsOutputCode("1217")]
        public decimal? IC5 {get; set;}

        /// <summary>
        /// 异戊烷
        /// </summary>
        [DataIndex(38), XbjDecimalPlace(4), DataName("异戊烷"), WitsOutputCode("1218")]
        public decimal? NC5 {get; set;}

        /// <summary>
        /// 二氧化碳
        /// </summary>
        [DataIndex(39), XbjDecimalPlace(2), DataName("二氧化碳"), WitsOutputCode("1222")]
        public decimal? CO2 {get; set;}

        /// <summary>
        /// 氢气
        /// </summary>
        [DataIndex(40), XbjDecimalPlace(2), DataName("氢气"), WitsOutputCode("1415")]
        public decimal? H2 {get; set;}

        /// <summary>
        /// 硫化氢1
        /// </summary>
        [DataIndex(41), XbjDecimalPlace(2), DataName("硫化氢1"), WitsOutputCode("1416")]
        public decimal? H2S1 {get; set;}

        /// <summary>
        /// 硫化氢2
        /// </summary>
        [DataIndex(42), XbjDecimalPlace(2), DataName("硫化氢2"), WitsOutputCode("1417")]
        public decimal? H2S2 {get; set;}

        /// <summary>
        /// 硫化氢3
        /// </summary>
        [DataIndex(43), XbjDecimalPlace(2), DataName("硫化氢3"), WitsOutputCode("1418")]
        public decimal? H2S3 {get; set;}

        /// <summary>
        /// 硫化氢4
        /// </summary>
        [DataIndex(44), XbjDecimalPlace(2), DataName("硫化氢4"), WitsOutputCode("1419")]
        public decimal? H2S4 {get; set;}

        /// <summary>
        /// 顶驱转速
        /// </summary>
        [DataIndex(45), XbjDecimalPlace(2), DataName("顶驱转速"), WitsOutputCode("1048")]
        public decimal? TDRPM { get; set;}

        /// <summary>
        /// 顶驱扭矩
        /// </summary>
        [DataIndex(46), XbjDecimalPlace(2), DataName("顶驱扭矩"), WitsOutputCode("1049")]
        public decimal? TDTORQUE { get; set;}

        /// <summary>
        /// 体积变化量
        /// </summary>
        [DataIndex(47), XbjDecimalPlace(2), DataName("体积变化量"), WitsOutputCode("0150")]
        public decimal? GAINLOSSTOT {get; set;}

        /// <summary>
        /// DC指数
        /// </summary>
        [DataIndex(48), DataName("DC指数"), WitsOutputCode("0151")]
        public decimal? DCEXP {get; set;}

        /// <summary>
        /// 工况
        /// </summary>
        [DataIndex(49), DataName("工况"), WitsOutputCode("0152")]
        public string GK { get; set;}

        /// <summary>
        /// 总泵冲
        /// </summary>
        [DataIndex(50), DataName("总泵冲"), WitsOutputCode("0153")]
        public decimal? ZBC { get; set;}

        /// <summary>
        /// D指数
        /// </summary>
        [DataIndex(51), DataName("D指数"), WitsOutputCode("1054"), RealtimeMonitorControlDisplay(false)]
        public decimal? DEXP { get; set;}

        /// <summary>
        /// 备用1
        /// </summary>
        [DataIndex(52), DataName("备用1"), WitsOutputCode("1061")]
        public decimal? Spare_1 {get; set;}

        /// <summary>
        /// 备用2
        /// </summary>
        [DataIndex(53), DataName("备用2"), WitsOutputCode("1062")]
        public decimal? Spare_2 {get; set;}

        /// <summary>
        /// 备用3
        /// </summary>
        [DataIndex(54), DataName("备用3"), WitsOutputCode("1063")]
        public decimal? Spare_3 {get; set;}

        /// <summary>
        /// 备用4
        /// </summary>
        [DataIndex(55), DataName("备用4"), WitsOutputCode("1064")]
        public decimal? Spare_4 {get; set;}

        /// <summary>
        /// 备用5
        /// </summary>
        [DataIndex(56), DataName("备用5"), WitsOutputCode("1065")]
        public decimal? Spare_5 {get; set;}

        /// <summary>
        /// 备用6
        /// </summary>
        [DataIndex(57), DataName("备用6"), WitsOutputCode("1066")]
        public decimal? Spare_6 {get; set;}

        /// <summary>
        /// 备用7
        /// </summary>
        [DataIndex(58), DataName("备用7"), WitsOutputCode("1067")]
        public decimal? Spare_7 {get; set;}

        /// <summary>
        /// 备用8
        /// </summary>
        [DataIndex(59), DataName("备用8"), WitsOutputCode("1068")]
        public decimal? Spare_8 {get; set;}

        /// <summary>
        /// 备用9
        /// </summary>
        [DataIndex(60), DataName("备用9"), WitsOutputCode("1069")]
        public decimal? Spare_9 {get; set;}

#endregion

        /// <summary>
        /// 核心值都为空？
        /// </summary>
        /// <returns></returns>
        public bool IsInValid()
        {
            // Reflects over the readings declared on this class, the same for a record with units.
            var pts = typeof(MudLogRealtimeRecord).GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            // Starts as true and becomes false on the first property found holding a value. A
            // record whose readings are all null, including one left as the constructor built it,
            // therefore reports true.
            bool result = true;
            // The order in which reflection returns the properties does not affect the result,
            // because a single non-null value decides it.
            foreach (var pt in pts)
            {
                // The well identifier and the sample time describe the record rather than a
                // measurement, so they are excluded from the check.
                if (pt.Name.In("TIME", "JTH")) continue;
                // Any non-null result counts, including a zero reading or an empty string in GK. A
                // sample with only GK filled in is therefore not reported as invalid.
                if (this.Get(pt.Name) != null)
                {
                    // One value is enough, so the loop stops instead of checking the remaining
                    // readings.
                    result = false;
                    break;
                }
            }
            // True only when every property visited returned null.
            return result;
        }

        /// <summary>
        /// 包含了单位的显示
        /// </summary>
        /// <returns>包含了单位的显示字符串</returns>
        public string ToDetailsString() => GetSendingString();

        /// <summary>
        /// 简要描述字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString() => $"{this.JTH} {this.TIME}, well depth: {this.DEPTH}m, bitPos: {this.BITDEP}m, current:{this.GK}";

        /// <summary>
        /// Explicit implementation, so code that holds the record as IRealtimeRecord reads the JTH
        /// kept by the WITS base. Because it is explicit it is not a public member, and the
        /// public-property reflection in this class does not pick it up.
        /// </summary>
        string IRealtimeRecord.JTH => base.JTH;

        /// <summary>
        /// For each public instance property that carries a DataIndex attribute, except JTH,
        /// returns a tuple of property name, DataName text and index, sorted by index. For this
        /// class that runs from DEPTH at index 1 to Spare_9 at index 60. Inherited public
        /// properties are considered as well. Properties declared only in a subclass are never
        /// included, because the type is fixed to this class. Every call returns the same cached
        /// array instance.
        /// </summary>
        public static (string CODE, string NAME, int INDEX)[] GetDataFieldsInfoExceptJth()
        {
            // Built on the first call. A property without DataName gets an empty name. A property
            // without DataIndex gets -1 and is then filtered out, so only tagged readings remain.
            // OrderBy on the index then gives (DEPTH, its name, 1), followed by (TVB, its name,
            // 2), and so on.
            if(_FIELD_NAMES == null)
                _FIELD_NAMES = typeof(MudLogRealtimeRecord).GetProperties(System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.FlattenHierarchy)
                    .Where(p => p.Name != "JTH")
                    .Select(p => (CODE: p.Name, NAME:p.GetAttrValue<DataNameAttribute, string>(di => di.Name,""), INDEX:p.GetAttrValue<DataIndexAttribute, int>(di => di.Index, -1)))
                    .Where(pp => pp.INDEX >= 0)
                    .OrderBy(pp => pp.INDEX)
                    .ToArray();
            // Later calls skip the reflection and return the stored array.
            return _FIELD_NAMES;

        }
    }
}
