using System;

namespace Lorlatro.DataAcquisition.MudLog
{
    /// <summary>
    /// 录井的wits字符串配置类
    /// </summary>
    public class MudLogWitsStringParserTypedConfig : WitsStringParserTypedConfigBase<MudLogWitsStringParserTypedConfig>
    {
        /// <summary>
        /// MCO
        /// </summary>
        public String MCO { get; set; } = "0840";

        /// <summary>
        /// MWI
        /// </summary>
        public String MWI { get; set; } = "0837";

        /// <summary>
        /// MWO
        /// </summary>
        public String MWO { get; set; } = "0838";

        /// <summary>
        /// MFI
        /// </summary>
        public String MFI { get; set; } = "0835";

        /// <summary>
        /// FLOWOUT
        /// </summary>
        public String FLOWOUT { get; set; } = "0836";

        /// <summary>
        /// GAS
        /// </summary>
        public String GAS { get; set; } = "0843";

        /// <summary>
        /// C1
        /// </summary>
        public String C1 { get; set; } = "0844";

        /// <summary>
        /// C2
        /// </summary>
        public String C2 { get; set; } = "0845";

        /// <summary>
        /// C3
        /// </summary>
        public String C3 { get; set; } = "0846";

        /// <summary>
        /// IC4
        /// </summary>
        public String IC4 { get; set; } = "0847";

        /// <summary>
        /// NC4
        /// </summary>
        public String NC4 { get; set; } = "0848";

        /// <summary>
        /// MCI
        /// </summary>
        public String MCI { get; set; } = "0839";

        /// <summary>
        /// IC5
        /// </summary>
        public String IC5 { get; set; } = "0849";

        /// <summary>
        /// CO2
        /// </summary>
        public String CO2 { get; set; } = "0851";

        /// <summary>
        /// GAINLOSSTOT
        /// </summary>
        public String GAINLOSSTOT { get; set; } = "";

        /// <summary>
        /// TDRPM
        /// </summary>
        public String TDRPM { get; set; } = "1048";

        /// <summary>
        /// NC5
        /// </summary>
        public String NC5 { get; set; } = "0850";

        /// <summary>
        /// MTO
        /// </summary>
        public String MTO { get; set; } = "0842";

        /// <summary>
        /// MTI
        /// </summary>
        public String MTI { get; set; } = "0841";

        /// <summary>
        /// TPIT
        /// </summary>
        public String TPIT { get; set; } = "0832";

        /// <summary>
        /// DEPTH
        /// </summary>
        public String DEPTH { get; set; } = "0808";

        /// <summary>
        /// TVB
        /// </summary>
        public String TVB { get; set; } = "0809";

        /// <summary>
        /// LAGDEPTH
        /// </summary>
        public String LAGDEPTH { get; set; } = "0811";

        /// <summary>
        /// BITDEP
        /// </summary>
        public String BITDEP { get; set; } = "0810";

        /// <summary>
        /// BLOCKPOS
        /// </summary>
        public String BLOCKPOS { get; set; } = "0812";

        /// <summary>
        /// TIMEDIST_INST
        /// </summary>
        public String TIMEDIST_INST { get; set; } = "0819";

        /// <summary>
        /// RPM
        /// </summary>
        public String RPM { get; set; } = "0815";

        /// <summary>
        /// WOB
        /// </summary>
        public String WOB { get; set; } = "0814";

        /// <summary>
        /// TDTORQUE
        /// </summary>
        public String TDTORQUE { get; set; } = "1049";

        /// <summary>
        /// SPP
        /// </summary>
        public String SPP { get; set; } = "0817";

        /// <summary>
        /// HKLOAD
        /// </summary>
        public String HKLOAD { get; set; } = "0813";

        /// <summary>
        /// TORQUE
        /// </summary>
        public String TORQUE { get; set; } = "0816";

        /// <summary>
        /// SPM1
        /// </summary>
        public String SPM1 { get; set; } = "0833";

        /// <summary>
        /// SPM2
        /// </summary>
        public String SPM2 { get; set; } = "0834";

        /// <summary>
        /// SPM3
        /// </summary>
        public String SPM3 { get; set; } = "";

        /// <summary>
        /// PIT1
        /// </summary>
        public String PIT1 { get; set; } = "0820";

        /// <summary>
        /// PIT2
        /// </summary>
        public String PIT2 { get; set; } = "0821";

        /// <summary>
        /// PIT3
        /// </summary>
        public String PIT3 { get; set; } = "0822";

        /// <summary>
        /// PIT4
        /// </summary>
        public String PIT4 { get; set; } = "0823";

        /// <summary>
        /// PIT5
        /// </summary>
        public String PIT5 { get; set; } = "0824";

        /// <summary>
        /// PIT6
        /// </summary>
        public String PIT6 { get; set; } = "0825";

        /// <summary>
        /// CUP
        /// </summary>
        public String CUP { get; set; } = "0818";

        /// <summary>
        /// ZBC
        /// </summary>
        public String ZBC { get; set; } = "";

        /// <summary>
        /// H2
        /// </summary>
        public String H2 { get; set; } = "0898";

        /// <summary>
        /// H2S1
        /// </summary>
        public String H2S1 { get; set; } = "0853";

        /// <summary>
        /// H2S2
        /// </summary>
        public String H2S2 { get; set; } = "0871";

        /// <summary>
        /// H2S3
        /// </summary>
        public String H2S3 { get; set; } = "0854";

        /// <summary>
        /// H2S4
        /// </summary>
        public String H2S4 { get; set; } = "0855";

        /// <summary>
        /// DCEXP
        /// </summary>
        public String DCEXP { get; set; } = "";

        /// <summary>
        /// GK
        /// </summary>
        public String GK { get; set; } = "";

        /// <summary>
        /// DEXP
        /// </summary>
        public String DEXP { get; set; } = "";

        /// <summary>
        /// Spare entries default to empty, like other unmapped fields.
        /// </summary>
        public string Spare_1 { get; set; } = "";
        public string Spare_2 { get; set; } = "";
        public string Spare_3 { get; set; } = "";
        public string Spare_4 { get; set; } = "";
        public string Spare_5 { get; set; } = "";
        public string Spare_6 { get; set; } = "";
        public string Spare_7 { get; set; } = "";
        public string Spare_8 { get; set; } = "";
        public string Spare_9 { get; set; } = "";
    }
}
