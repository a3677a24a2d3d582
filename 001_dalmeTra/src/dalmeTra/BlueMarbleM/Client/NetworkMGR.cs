/*
 * Looks up servers by group in a server list loaded lazily from the ServerList resource. Loopback
 * ports in the list are rewritten for local runs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public class NetworkMGR : SingletonGO<NetworkMGR>
    {
        [Serializable]
        public class ServerInfo
        {
            public int Group;
            public string Name;
            public string Address;
        }

        public const int GameServerGroup = 1;
        public static int LoopbackPort;
        public List<ServerInfo> Servers;

        public ServerInfo GetServerbyGroup(int group)
        {
            if (Servers == null)
            {
                Servers = JsonConvert.DeserializeObject<List<ServerInfo>>(Resources.Load<TextAsset>("ServerList").text);
                if (LoopbackPort != 0)
                    Servers.ForEach(s => s.Address = Regex.Replace(s.Address, @"^(https?://127\.0\.0\.1):\d+", "$1:" + LoopbackPort));
            }
            // Returns the first server in the group, or null if there is none.
            return Servers.Find(s => s.Group == group);
        }
    }
}
