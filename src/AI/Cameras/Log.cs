/*
 * Passes each message to NewMsgEvent subscribers, or drops it when there are none.
 */
using System;

namespace AI.Cameras
{
    public class Log
    {
        public static event Action<string> NewMsgEvent;

        public static void Info(string v)
        {
            NewMsgEvent?.Invoke(v);
        }
    }
}
