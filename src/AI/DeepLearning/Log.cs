/*
 * Forwards prefixed messages to subscribers of NewMsgEvent; with none, they are dropped.
 */
using System;

namespace AI.DeepLearning
{
    class Log
    {
        public static event Action<string> NewMsgEvent;
        internal static void Info(string v)
        {
            NewMsgEvent?.Invoke("[算法]"+v);
        }
    }
}
