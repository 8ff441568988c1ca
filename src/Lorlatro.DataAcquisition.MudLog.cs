/*
 * Holds the unit settings for 48 mud-log channels, pairing each channel's local unit with the unit
 * the server expects. Each channel has three members: a settable sign string with a default, a
 * computed Unit parsed from that string, and a computed server Unit parsed from a fixed literal.
 * Only the sign strings are serialized; the Unit properties are rebuilt from text on every read
 * and hold no state of their own. Callers that convert readings would read a channel's local and
 * server Unit as a pair.
 */
using Newtonsoft.Json;
using Lorlatro.DataUnit;
using ijw.Next.AppConfig;

namespace Lorlatro.DataAcquisition.MudLog
{
    /// <summary>
    /// Inherits Config, so whatever loading or saving that base type provides applies to the string
    /// sign properties declared below.
    /// </summary>
    public class MudLogUnitConfig : Config
    {
        /// <summary>
        /// JsonIgnore keeps Newtonsoft.Json from writing or reading this property. Only
        /// DEPTH_UnitSign reaches JSON, so changing the depth unit means editing that string. Each
        /// get calls Unit.Parse again and caches nothing, so a bad sign shows up when this is read,
        /// not when the config loads.
        /// </summary>
        [JsonIgnore()]
        public Unit DEPTH_Unit => Unit.Parse(DEPTH_UnitSign);
        /// <summary>
        /// Server-side properties always parse a hard-coded literal, so the server unit can't be
        /// changed through configuration, only in code.
        /// </summary>
        [JsonIgnore()]
        public Unit DEPTH_Unit_Server => Unit.Parse("m");
        [JsonIgnore()]
        public Unit TVB_Unit => Unit.Parse(TVB_UnitSign);
        [JsonIgnore()]
        public Unit TVB_Unit_Server => Unit.Parse("m");
        [JsonIgnore()]
        public Unit LAGDEPTH_Unit => Unit.Parse(LAGDEPTH_UnitSign);
        [JsonIgnore()]
        public Unit LAGDEPTH_Unit_Server => Unit.Parse("m");
        [JsonIgnore()]
        public Unit BITDEP_Unit => Unit.Parse(BITDEP_UnitSign);
        [JsonIgnore()]
        public Unit BITDEP_Unit_Server => Unit.Parse("m");
        [JsonIgnore()]
        public Unit BLOCKPOS_Unit => Unit.Parse(BLOCKPOS_UnitSign);
        [JsonIgnore()]
        public Unit BLOCKPOS_Unit_Server => Unit.Parse("m");
        /// <summary>
        /// Compound sign strings such as "min/m" go straight to Unit.Parse, so the sign syntax this
        /// config accepts is whatever that parser accepts.
        /// </summary>
        [JsonIgnore()]
        public Unit TIMEDIST_INST_Unit => Unit.Parse(TIMEDIST_INST_UnitSign);
        /// <summary>
        /// With the default local sign "min/m", the local and server units for this channel are
        /// parsed from identical text.
        /// </summary>
        [JsonIgnore()]
        public Unit TIMEDIST_INST_Unit_Server => Unit.Parse("min/m");
        [JsonIgnore()]
        public Unit RPM_Unit => Unit.Parse(RPM_UnitSign);
        [JsonIgnore()]
        public Unit RPM_Unit_Server => Unit.Parse("r/min");
        [JsonIgnore()]
        public Unit WOB_Unit => Unit.Parse(WOB_UnitSign);
        [JsonIgnore()]
        public Unit WOB_Unit_Server => Unit.Parse("kN");
        [JsonIgnore()]
        public Unit HKLOAD_Unit => Unit.Parse(HKLOAD_UnitSign);
        /// <summary>
        /// The server literal is the lowercase "kn", the same text as the HKLOAD_UnitSign default,
        /// so with defaults both sides of this pair parse identical strings.
        /// </summary>
        [JsonIgnore()]
        public Unit HKLOAD_Unit_Server => Unit.Parse("kn");
        [JsonIgnore()]
        public Unit SPP_Unit => Unit.Parse(SPP_UnitSign);
        [JsonIgnore()]
        public Unit SPP_Unit_Server => Unit.Parse("MPa");
        [JsonIgnore()]
        public Unit CUP_Unit => Unit.Parse(CUP_UnitSign);
        [JsonIgnore()]
        public Unit CUP_Unit_Server => Unit.Parse("MPa");
        [JsonIgnore()]
        public Unit TORQUE_Unit => Unit.Parse(TORQUE_UnitSign);
        [JsonIgnore()]
        public Unit TORQUE_Unit_Server => Unit.Parse("kN.m");
        [JsonIgnore()]
        public Unit SPM1_Unit => Unit.Parse(SPM1_UnitSign);
        [JsonIgnore()]
        public Unit SPM1_Unit_Server => Unit.Parse("spm");
        [JsonIgnore()]
        public Unit SPM2_Unit => Unit.Parse(SPM2_UnitSign);
        [JsonIgnore()]
        public Unit SPM2_Unit_Server => Unit.Parse("spm");
        [JsonIgnore()]
        public Unit SPM3_Unit => Unit.Parse(SPM3_UnitSign);
        [JsonIgnore()]
        public Unit SPM3_Unit_Server => Unit.Parse("spm");
        [JsonIgnore()]
        public Unit PIT1_Unit => Unit.Parse(PIT1_UnitSign);
        [JsonIgnore()]
        public Unit PIT1_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit PIT2_Unit => Unit.Parse(PIT2_UnitSign);
        [JsonIgnore()]
        public Unit PIT2_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit PIT3_Unit => Unit.Parse(PIT3_UnitSign);
        [JsonIgnore()]
        public Unit PIT3_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit PIT4_Unit => Unit.Parse(PIT4_UnitSign);
        [JsonIgnore()]
        public Unit PIT4_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit PIT5_Unit => Unit.Parse(PIT5_UnitSign);
        [JsonIgnore()]
        public Unit PIT5_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit PIT6_Unit => Unit.Parse(PIT6_UnitSign);
        [JsonIgnore()]
        public Unit PIT6_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit TPIT_Unit => Unit.Parse(TPIT_UnitSign);
        [JsonIgnore()]
        public Unit TPIT_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit MTI_Unit => Unit.Parse(MTI_UnitSign);
        /// <summary>
        /// Both the local default and this server literal use the single ℃ character rather than a
        /// degree sign followed by C. A sign typed another way must still parse to the same unit
        /// for the pair to match.
        /// </summary>
        [JsonIgnore()]
        public Unit MTI_Unit_Server => Unit.Parse("℃");
        [JsonIgnore()]
        public Unit MTO_Unit => Unit.Parse(MTO_UnitSign);
        [JsonIgnore()]
        public Unit MTO_Unit_Server => Unit.Parse("℃");
        [JsonIgnore()]
        public Unit MCI_Unit => Unit.Parse(MCI_UnitSign);
        /// <summary>
        /// The server expects "mS/cm" while MCI_UnitSign defaults to "S/m". Even with untouched
        /// settings, this pair and the MCO pair parse to different units.
        /// </summary>
        [JsonIgnore()]
        public Unit MCI_Unit_Server => Unit.Parse("mS/cm");
        [JsonIgnore()]
        public Unit MCO_Unit => Unit.Parse(MCO_UnitSign);
        [JsonIgnore()]
        public Unit MCO_Unit_Server => Unit.Parse("mS/cm");
        [JsonIgnore()]
        public Unit MWI_Unit => Unit.Parse(MWI_UnitSign);
        [JsonIgnore()]
        public Unit MWI_Unit_Server => Unit.Parse("g/cm^3");
        [JsonIgnore()]
        public Unit MWO_Unit => Unit.Parse(MWO_UnitSign);
        [JsonIgnore()]
        public Unit MWO_Unit_Server => Unit.Parse("g/cm^3");
        [JsonIgnore()]
        public Unit MFI_Unit => Unit.Parse(MFI_UnitSign);
        [JsonIgnore()]
        public Unit MFI_Unit_Server => Unit.Parse("L/s");
        [JsonIgnore()]
        public Unit FLOWOUT_Unit => Unit.Parse(FLOWOUT_UnitSign);
        [JsonIgnore()]
        public Unit FLOWOUT_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit GAS_Unit => Unit.Parse(GAS_UnitSign);
        [JsonIgnore()]
        public Unit GAS_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit C1_Unit => Unit.Parse(C1_UnitSign);
        [JsonIgnore()]
        public Unit C1_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit C2_Unit => Unit.Parse(C2_UnitSign);
        [JsonIgnore()]
        public Unit C2_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit C3_Unit => Unit.Parse(C3_UnitSign);
        [JsonIgnore()]
        public Unit C3_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit IC4_Unit => Unit.Parse(IC4_UnitSign);
        [JsonIgnore()]
        public Unit IC4_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit NC4_Unit => Unit.Parse(NC4_UnitSign);
        [JsonIgnore()]
        public Unit NC4_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit IC5_Unit => Unit.Parse(IC5_UnitSign);
        [JsonIgnore()]
        public Unit IC5_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit NC5_Unit => Unit.Parse(NC5_UnitSign);
        [JsonIgnore()]
        public Unit NC5_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit CO2_Unit => Unit.Parse(CO2_UnitSign);
        [JsonIgnore()]
        public Unit CO2_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit H2_Unit => Unit.Parse(H2_UnitSign);
        [JsonIgnore()]
        public Unit H2_Unit_Server => Unit.Parse("%");
        [JsonIgnore()]
        public Unit H2S1_Unit => Unit.Parse(H2S1_UnitSign);
        /// <summary>
        /// H2S server units are "ppm" while the H2S1 to H2S4 sign defaults are "%". With defaults,
        /// these four channels differ between local and server units, unlike the gas channels
        /// above.
        /// </summary>
        [JsonIgnore()]
        public Unit H2S1_Unit_Server => Unit.Parse("ppm");
        [JsonIgnore()]
        public Unit H2S2_Unit => Unit.Parse(H2S2_UnitSign);
        [JsonIgnore()]
        public Unit H2S2_Unit_Server => Unit.Parse("ppm");
        [JsonIgnore()]
        public Unit H2S3_Unit => Unit.Parse(H2S3_UnitSign);
        [JsonIgnore()]
        public Unit H2S3_Unit_Server => Unit.Parse("ppm");
        [JsonIgnore()]
        public Unit H2S4_Unit => Unit.Parse(H2S4_UnitSign);
        [JsonIgnore()]
        public Unit H2S4_Unit_Server => Unit.Parse("ppm");
        [JsonIgnore()]
        public Unit GAINLOSSTOT_Unit => Unit.Parse(GAINLOSSTOT_UnitSign);
        [JsonIgnore()]
        public Unit GAINLOSSTOT_Unit_Server => Unit.Parse("m^3");
        [JsonIgnore()]
        public Unit TDRPM_Unit => Unit.Parse(TDRPM_UnitSign);
        [JsonIgnore()]
        public Unit TDRPM_Unit_Server => Unit.Parse("r/min");
        [JsonIgnore()]
        public Unit TDTORQUE_Unit => Unit.Parse(TDTORQUE_UnitSign);
        [JsonIgnore()]
        public Unit TDTORQUE_Unit_Server => Unit.Parse("kN.m");
        [JsonIgnore()]
        public Unit ZBC_Unit => Unit.Parse(ZBC_UnitSign);
        /// <summary>
        /// This is the last channel pair. Adding a channel means adding a local Unit, a server Unit
        /// and a matching UnitSign property, because nothing here enumerates channels generically.
        /// </summary>
        [JsonIgnore()]
        public Unit ZBC_Unit_Server => Unit.Parse("spm");
        /// <summary>
        /// The sign strings start here, one per channel in the same order as the Unit properties.
        /// These are the values persisted in JSON. Defaults match the server literals for 42 of the
        /// 48 channels, so a fresh config needs no conversion except for MCI, MCO and H2S1 to H2S4.
        /// </summary>
        public string DEPTH_UnitSign { get; set; } = "m";

        public string TVB_UnitSign { get; set; } = "m";

        public string LAGDEPTH_UnitSign { get; set; } = "m";

        public string BITDEP_UnitSign { get; set; } = "m";

        public string BLOCKPOS_UnitSign { get; set; } = "m";

        public string TIMEDIST_INST_UnitSign { get; set; } = "min/m";

        public string RPM_UnitSign { get; set; } = "r/min";

        public string WOB_UnitSign { get; set; } = "kN";

        public string HKLOAD_UnitSign { get; set; } = "kn";

        public string SPP_UnitSign { get; set; } = "MPa";

        public string CUP_UnitSign { get; set; } = "MPa";

        public string TORQUE_UnitSign { get; set; } = "kN.m";

        public string SPM1_UnitSign { get; set; } = "spm";

        public string SPM2_UnitSign { get; set; } = "spm";

        public string SPM3_UnitSign { get; set; } = "spm";

        public string PIT1_UnitSign { get; set; } = "m^3";

        public string PIT2_UnitSign { get; set; } = "m^3";

        public string PIT3_UnitSign { get; set; } = "m^3";

        public string PIT4_UnitSign { get; set; } = "m^3";

        public string PIT5_UnitSign { get; set; } = "m^3";

        public string PIT6_UnitSign { get; set; } = "m^3";

        public string TPIT_UnitSign { get; set; } = "m^3";

        public string MTI_UnitSign { get; set; } = "℃";

        public string MTO_UnitSign { get; set; } = "℃";

        /// <summary>
        /// The default "S/m" differs from the server's "mS/cm". Converting between them needs a
        /// factor of ten, since 1 S/m equals 10 mS/cm.
        /// </summary>
        public string MCI_UnitSign { get; set; } = "S/m";

        /// <summary>
        /// This mirrors MCI_UnitSign, so the inlet and outlet conductivity defaults stay in the
        /// same unit.
        /// </summary>
        public string MCO_UnitSign { get; set; } = "S/m";

        public string MWI_UnitSign { get; set; } = "g/cm^3";

        public string MWO_UnitSign { get; set; } = "g/cm^3";

        public string MFI_UnitSign { get; set; } = "L/s";

        public string FLOWOUT_UnitSign { get; set; } = "%";

        public string GAS_UnitSign { get; set; } = "%";

        public string C1_UnitSign { get; set; } = "%";

        public string C2_UnitSign { get; set; } = "%";

        public string C3_UnitSign { get; set; } = "%";

        public string IC4_UnitSign { get; set; } = "%";

        public string NC4_UnitSign { get; set; } = "%";

        public string IC5_UnitSign { get; set; } = "%";

        public string NC5_UnitSign { get; set; } = "%";

        public string CO2_UnitSign { get; set; } = "%";

        public string H2_UnitSign { get; set; } = "%";

        /// <summary>
        /// The default "%" differs from the server's "ppm". Changing this to "ppm" would make local
        /// and server units match for this channel.
        /// </summary>
        public string H2S1_UnitSign { get; set; } = "%";

        public string H2S2_UnitSign { get; set; } = "%";

        public string H2S3_UnitSign { get; set; } = "%";

        public string H2S4_UnitSign { get; set; } = "%";

        /// <summary>
        /// The "m^3" default matches both the pit volume channels and this channel's server
        /// literal.
        /// </summary>
        public string GAINLOSSTOT_UnitSign { get; set; } = "m^3";

        public string TDRPM_UnitSign { get; set; } = "r/min";

        public string TDTORQUE_UnitSign { get; set; } = "kN.m";

        /// <summary>
        /// ZBC defaults to "spm", the same sign as the SPM1 to SPM3 pump channels and its own
        /// server literal.
        /// </summary>
        public string ZBC_UnitSign { get; set; } = "spm";
    }
}
