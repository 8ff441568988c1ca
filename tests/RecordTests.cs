/*
 * Checks that unit signs in MudLogUnitConfig drive site-to-server conversion and that realtime
 * records render set readings as a frame in server units. All tests share one fixed timestamp so
 * frame text matches exactly, and each test builds its own objects, so order does not matter.
 */
using Lorlatro.DataAcquisition.MudLog;
using Lorlatro.DataUnit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lorlatro.DataAcquisition.MudLog.Tests;

public class RecordTests
{
    private static readonly DateTime _time = new DateTime(2024, 1, 5, 14, 30, 0);

    [Fact]
    public void UnitConfig_ConvertsSiteUnitsToServerUnits_AndSavesOnlySigns()
    {
        var config = new MudLogUnitConfig();
        // Defaults scale MCI by 10 and H2S1 by 10000: 1 becomes 10, 0.5 becomes 5000.
        Assert.Equal(10m, Unit.Convert(config.MCI_Unit, config.MCI_Unit_Server, 1m));
        Assert.Equal(5000m, Unit.Convert(config.H2S1_Unit, config.H2S1_Unit_Server, 0.5m));
        // Setting only the sign changes DEPTH_Unit, so 100 ft converts to 30.48 server units.
        config.DEPTH_UnitSign = "ft";
        Assert.Equal(30.48m, Unit.Convert(config.DEPTH_Unit, config.DEPTH_Unit_Server, 100m));

        var json = JsonConvert.SerializeObject(config);
        // Only the sign properties are serialized, and the sign survives a round trip.
        Assert.DoesNotContain(JObject.Parse(json).Properties(), p => p.Name.EndsWith("_Unit") || p.Name.EndsWith("_Unit_Server"));
        Assert.Equal("ft", JsonConvert.DeserializeObject<MudLogUnitConfig>(json).DEPTH_UnitSign);
    }

    [Fact]
    public void Unit_RefusesUnknownSignsAndMixedQuantities_AndConvertsTemperatureWithOffset()
    {
        Assert.Throws<FormatException>(() => Unit.Parse("furlong"));
        Assert.ThrowsAny<Exception>(() => Unit.Convert(Unit.Parse("m"), Unit.Parse("kN"), 1m));
        // 212 ℉ gives 100 ℃ only because the conversion applies an offset as well as a scale.
        Assert.Equal(100m, Unit.Convert(Unit.Parse("℉"), Unit.Parse("℃"), 212m));
    }

    [Fact]
    public void Record_ListsFieldsByIndex_AndIsInvalidUntilAReadingIsSet()
    {
        var fields = MudLogRealtimeRecord.GetDataFieldsInfoExceptJth();
        Assert.Equal(("TIME", 0), (fields[0].CODE, fields[0].INDEX));
        Assert.Equal(("DEPTH", 1), (fields[1].CODE, fields[1].INDEX));
        Assert.Equal(("Spare_9", 60), (fields[^1].CODE, fields[^1].INDEX));
        // Indexes run 0 to 60 with JTH excluded.
        Assert.Equal(61, fields.Length);
        Assert.DoesNotContain(fields, f => f.CODE == "JTH");

        foreach (var record in new[] { new MudLogRealtimeRecord("W1", _time), new MudLogRealtimeRecordWithUnits("W1", _time, new MudLogUnitConfig()) })
        {
            // Both record types start invalid, and setting one reading makes them valid.
            Assert.True(record.IsInValid());
            record.SPP = 18.5m;
            Assert.False(record.IsInValid());
        }
    }

    [Fact]
    public void SendingString_WritesTheWitsFrame_ConvertedToServerUnitsWithUnits()
    {
        var record = new MudLogRealtimeRecord("W1", _time) { DEPTH = 1234.5m, WOB = 12.345m };
        // Only set readings follow the well-id and timestamp lines, each with four decimals,
        // CRLF-joined between && and !!.
        Assert.Equal("&&0101W1\r\n010620240105143000\r\n01101234.5000\r\n011612.3450!!", record.GetSendingString());
        Assert.Equal(record.GetSendingString(), record.ToDetailsString());

        var withUnits = new MudLogRealtimeRecordWithUnits("W1", _time, new MudLogUnitConfig()) { MCI = 1.5m, H2S1 = 0.5m, WOB = 12.345m };
        // MCI 1.5 becomes 15.0000 and H2S1 0.5 becomes 5000.0000, while WOB stays unchanged.
        Assert.Equal("&&0101W1\r\n010620240105143000\r\n011612.3450\r\n013615.0000\r\n14165000.0000!!", withUnits.GetSendingString());
        var type = typeof(MudLogRealtimeRecord);
        // Server display rounds to one decimal, site display keeps 12.345, and an unset reading
        // shows (无).
        Assert.Equal("12.3", withUnits.GetPropertyValueString(type.GetProperty("WOB")));
        Assert.Equal("12.345", withUnits.GetPropertyValueString(type.GetProperty("WOB"), server: false));
        Assert.Equal("(无)", withUnits.GetPropertyValueString(type.GetProperty("DEPTH")));
    }
}
