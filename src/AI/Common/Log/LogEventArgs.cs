/*
 * Carries a log level and one message for log events, built by joining any number of text pieces.
 */
using System;
using System.Linq;

namespace AI.Common.Log
{
    /// <summary>
    /// 日志打印参数
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        EnumLogType _logType;
        public EnumLogType LogType
        {
            get
            {
                return this._logType;
            }
        }

        string _msg;
        public string Msg
        {
            get
            {
                return this._msg;
            }
        }

        public LogEventArgs(EnumLogType ltype,  params string[] logs)
        {
            this._logType = ltype;
            // Pieces are joined with a newline only between them, so an empty params array gives
            // an empty message.
            string joinstr = string.Join("\n", logs);

            this._msg = joinstr;
        }
    }
}
