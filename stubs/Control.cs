// Stand-in for the recorder SDK's CommonLib, which can't be had here: the client-side cache of the
// device tree (filled by the server in the SDK, by AddChannel here) and the operation log.
using System;
using System.Collections.Concurrent;
using CommonLib.Channels.SiteTable;
using CommonLib.Events;

namespace CommonLib.Events
{
    public class EventExtraInfo
    {
    }
}

namespace CommonLib.Control
{
    public class DataCenter
    {
        private static readonly DataCenter m_Instance = new DataCenter();
        private ConcurrentDictionary<Guid, BaseObj> m_Channels = new ConcurrentDictionary<Guid, BaseObj>();

        private DataCenter()
        {
        }

        public static DataCenter GetInstance()
        {
            return m_Instance;
        }

        public void AddChannel(BaseObj channel)
        {
            m_Channels[channel.Uuid] = channel;
        }

        public BaseObj GetParentChannel(Guid uuid)
        {
            BaseObj channel, parent;
            if (m_Channels.TryGetValue(uuid, out channel) && m_Channels.TryGetValue(channel.ParentUuid, out parent))
            {
                return parent;
            }
            return null;
        }

        public SiteChannelTable GetSiteTable(Guid siteUuid)
        {
            SiteChannelTable table = new SiteChannelTable();
            foreach (BaseObj channel in m_Channels.Values)
            {
                if (IsBelow(channel, siteUuid))
                {
                    table.List.Add(new SiteChannelNode { m_Uuid = channel.Uuid, m_LParentUuid = channel.ParentUuid });
                }
            }
            return table;
        }

        // Follows the ParentUuid chain up from the channel; it ends at a parent that is not in the cache.
        private bool IsBelow(BaseObj channel, Guid siteUuid)
        {
            BaseObj current = channel;
            for (int depth = 0; depth < m_Channels.Count; depth++)
            {
                if (current.ParentUuid == siteUuid)
                {
                    return true;
                }
                if (!m_Channels.TryGetValue(current.ParentUuid, out current))
                {
                    return false;
                }
            }
            return false;
        }
    }

    public class Log : BaseObj
    {
        public LOG_TYPE m_nType;
        public int m_nLogID;
        public int m_nSubLogType;
        public int m_nResCode;
        public CONFIRM_STATUS m_nStatus;
        public Guid m_DeviceUuid;
        public string m_strName;
        public string m_strUser;
        public string m_strKeyword;
        public int m_nKeyword;
        public string m_strDescription;
        public DateTime m_tTime;
        public DateTime m_tLocalTime;
        public long m_nDeviceTime;
        public DateTime m_tConfirmTime;
        public int m_nElementID;
        public string m_strLogMsg;
        public EventExtraInfo m_evtExtraInfo;
        public bool m_bCallbackLog;

        public Log(LOG_TYPE type)
        {
            m_nType = type;
        }
    }
}
