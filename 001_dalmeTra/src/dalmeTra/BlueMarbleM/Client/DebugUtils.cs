/*
 * Thin wrappers that send messages to Unity's log and error log.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public static class DebugUtils
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
