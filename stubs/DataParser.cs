// Small stand-in replacement for the ijw libraries (no package registry serves them):
// only the members this project calls.
using ijw.Next.Log;

namespace ijw.DataParser
{
    /// <summary>
    /// 实时原始数据解析器基类 / Turns one raw input into one record (or null).
    /// </summary>
    public abstract class RealtimeRawDataParserBase<TRaw, TRecord>
    {
        protected readonly string _jth;
        protected readonly ILogger _logger;

        protected RealtimeRawDataParserBase(string jth, ILogger logger)
        {
            _jth = jth;
            _logger = logger;
        }

        public TRecord Parse(TRaw raw) => parse(raw);

        protected abstract TRecord parse(TRaw raw);
    }
}
