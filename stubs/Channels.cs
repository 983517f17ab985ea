// Stand-in for the recorder SDK's CommonLib, which can't be had here: the channels of the device tree
// and their entities, with only the members that the adapters read.
using System;
using System.Collections.Generic;
using CommonLib.Alarms;
using CommonLib.Channels.Entities;

namespace CommonLib.Alarms
{
    public enum CHANNEL_SUB_TYPE
    {
    }
}

namespace CommonLib.Channels.Entities
{
    public class NetInfo
    {
        public string m_strMacAddress;
        public string m_strVersion;
        private Dictionary<ADDRESS_TYPE, KeyValuePair<string, ushort>> m_Addresses = new Dictionary<ADDRESS_TYPE, KeyValuePair<string, ushort>>();

        public void SetAddress(ADDRESS_TYPE type, string address, ushort port)
        {
            m_Addresses[type] = new KeyValuePair<string, ushort>(address, port);
        }

        public string GetAddress(ADDRESS_TYPE type)
        {
            KeyValuePair<string, ushort> entry;
            return m_Addresses.TryGetValue(type, out entry) ? entry.Key : null;
        }

        public ushort GetPort(ADDRESS_TYPE type)
        {
            KeyValuePair<string, ushort> entry;
            return m_Addresses.TryGetValue(type, out entry) ? entry.Value : (ushort)0;
        }
    }

    public class DeviceTimeZone
    {
        public TimeSpan m_UtcOffset;

        public TimeZoneInfoEx GetTimeZoneInfo()
        {
            return new TimeZoneInfoEx { BaseUtcOffset = m_UtcOffset };
        }
    }
}

namespace CommonLib.Channels.SiteTable
{
    public class SiteChannelTable
    {
        public List<SiteChannelNode> List = new List<SiteChannelNode>();
    }

    public class SiteChannelNode
    {
        public Guid m_Uuid;
        public Guid m_LParentUuid;
    }
}

namespace CommonLib.Channels
{
    public class Camera : BaseObj
    {
        public string Name2 { get; set; }
        public bool Disable { get; set; }
        public CHANNEL_SUB_TYPE ChannelSubType { get; set; }
        public float m_fAngle;
        public int m_nInstType;
        public bool m_bVideoOn;
        public bool m_bAudioOn;
        public bool m_bCovert;
        public int m_nPtzCap;
        public int m_nUnitSupport;
    }

    public class Recorder : BaseObj
    {
        public string Name2 { get; set; }
        public bool Disable { get; set; }
        public NetInfo NetInfo { get; } = new NetInfo();
        public DeviceTimeZone m_TimeZone;
    }

    public class TransactionServer : BaseObj
    {
        public string SessionID { get; set; }
        public Guid SystemUuid { get; set; }
        public string SetupURI { get; set; }
        public NetInfo NetInfo { get; } = new NetInfo();
        public DeviceTimeZone m_TimeZone;
    }

    public class Sensor : BaseObj
    {
        public CHANNEL_SUB_TYPE ChannelSubType { get; set; }
    }

    public class Relay : BaseObj
    {
        public bool IsBeep { get; set; }
        public bool IsAux { get; set; }
        public CHANNEL_SUB_TYPE ChannelSubType { get; set; }
    }
}
