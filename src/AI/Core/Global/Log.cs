using System;

namespace AI.Core.Global
{
    /// <summary>
    /// The station's operation log: each message goes to the subscribers (the host shows them).
    /// Messages are dropped when no one listens.
    /// </summary>
    public static class Log
    {
        public static event Action<string> NewMsgEvent;

        public static void Add(string msg)
        {
            NewMsgEvent?.Invoke(msg);
        }
    }
}
