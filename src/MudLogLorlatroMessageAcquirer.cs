/*
 * Listens on the given local IP and port for mud log WITS messages and turns them into records
 * through a MudLogWitsStringParser built from jth, the optional parser config and the logger.
 */
using ijw.Next.Log;
using Lorlatro.DataAcquisition.WitsMessages;
using Lorlatro.RealtimeWellLog;

namespace Lorlatro.DataAcquisition.MudLog;
/// <summary>
/// 录井实时数据采集器
/// </summary>
public class MudLogLorlatroMessageAcquirer : LorlatroWitsMessageAcquirerBase<MudLogRealtimeRecord>
{
    public MudLogLorlatroMessageAcquirer(string jth, string localIP, int localPort, WitsStringParserConfig? witsStringParserConfig = null, ILogger? logger = null) :
        base(jth, localIP, localPort, new MudLogWitsStringParser(jth, witsStringParserConfig,logger), logger)
    {
    }
}
