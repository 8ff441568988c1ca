/*
 * Unit tests of three parsers without sockets: the DataTable parser, the WITS string parser (round
 * trip and a typed site config), and the multi-message parser that merges messages by time. _time
 * matches the 20240105143000 items in the texts.
 */
using System.Data;
using Xunit;

namespace Lorlatro.DataAcquisition.MudLog.Tests;

public class ParserTests
{
    private static readonly DateTime _time = new DateTime(2024, 1, 5, 14, 30, 0);

    [Fact]
    public void DataTableParser_ReadsTheFirstRowByFieldIndex_OnlyWhenNew()
    {
        var table = new DataTable();
        // Sixty-one columns (c0–c60) cover the field indexes read. Cells left unset are null,
        // which is why TVB is null.
        for (var i = 0; i <= 60; i++) table.Columns.Add($"c{i}", typeof(object));
        var cells = new object[61];
        cells[0] = _time;
        cells[1] = 1234.5m;
        cells[49] = "drilling";
        table.Rows.Add(cells);
        var parser = new MudLogDataTableParser("W1", new MudLogUnitConfig());

        var record = Assert.IsType<MudLogRealtimeRecordWithUnits>(parser.Parse(table));
        Assert.Equal(("W1", _time, 1234.5m, "drilling", (decimal?)null), (record.JTH, record.TIME, record.DEPTH, record.GK, record.TVB));
        // The same table parsed again gives null, since only a new row is reported. An empty table
        // also gives null.
        Assert.Null(parser.Parse(table));
        Assert.Null(parser.Parse(new DataTable()));
    }

    [Fact]
    public void WitsStringParser_ReadsItsOwnFrameBack_AndASiteMessageByTypedConfig()
    {
        var sent = new MudLogRealtimeRecord("W1", _time) { DEPTH = 1234.5m, WOB = 12.3m, H2S4 = 0.25m };
        // Round trip: the frame written by GetSendingString is read back with the default config,
        // which uses the record's own output codes.
        var parsed = new MudLogWitsStringParser("W1").Parse(sent.GetSendingString());
        Assert.Equal(("W1", _time, 1234.5m, 12.3m, 0.25m), (parsed.JTH, parsed.TIME, parsed.DEPTH, parsed.WOB, parsed.H2S4));

        // The typed config maps site code 0808 to DEPTH and 0814 to WOB. Code 9999 is skipped, and
        // JTH comes from the parser's "W2", not the frame's "X".
        var site = new MudLogWitsStringParser("W2", new MudLogWitsStringParserTypedConfig())
            .Parse("&&0101X\r\n010620240105143000\r\n08081234.5\r\n081412.3\r\n9999junk!!");
        Assert.Equal(("W2", _time, 1234.5m, 12.3m), (site.JTH, site.TIME, site.DEPTH, site.WOB));
    }

    [Fact]
    public void MultipleWitsStringParser_MergesMessagesOfOneTime_AndReturnsThemWhenTheTimeChanges()
    {
        var parser = new MudLogMultipleWitsStringParser("W1", null, new MudLogUnitConfig());
        // Each message returns null until one carries a new time. That message (14:30:05) returns
        // the merged record of 14:30:00.
        Assert.Null(parser.Parse("&&01101000.0!!"));
        Assert.Null(parser.Parse("&&010620240105143000\r\n01101000.5!!"));
        Assert.Null(parser.Parse("&&0108999.5!!"));
        Assert.Null(parser.Parse("&&010620240105143000\r\n01161.5!!"));

        var record = Assert.IsType<MudLogRealtimeRecordWithUnits>(parser.Parse("&&010620240105143005\r\n01101001.0!!"));
        // DEPTH is the timed 1000.5, not the untimed 1000.0 sent first. BITDEP from the untimed
        // message is kept, and WOB comes from the later message with the same time.
        Assert.Equal((_time, 1000.5m, 999.5m, 1.5m), (record.TIME, record.DEPTH, record.BITDEP, record.WOB));
    }
}
