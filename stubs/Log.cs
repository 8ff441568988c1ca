// Small stand-in replacement for the ijw libraries (no package registry serves them):
// only the members this project calls.
using System;

namespace ijw.Next.Log
{
    /// <summary>
    /// 日志接口 / Logger handed to parsers and acquirers; every caller takes it optionally.
    /// </summary>
    public interface ILogger
    {
        void WriteTrace(string message);
        void WriteWarn(string message);
        void WriteError(string message);
        void WriteError(Exception exception);
    }
}
