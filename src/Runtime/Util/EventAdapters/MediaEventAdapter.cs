/*
 * Converts the single monitor-component alarm log type into a MediaEvent. It maps that type to the
 * same-named EVENT_TYPE and copies the other Log fields as the alarm adapter does.
 */
using CommonLib;
using CommonLib.Control;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using EVENT_TYPE = Alredor.Ssm.Common.Types.EVENT_TYPE;

namespace Alredor.Ssm.Runtime.Util.EventAdapters
{
internal class MediaEventAdapter : SsmEventAdapter
{
private IDictionary<LOG_TYPE, EVENT_TYPE> mediaEventMap;

public MediaEventAdapter()
{
mediaEventMap = new Dictionary<LOG_TYPE, EVENT_TYPE>();
mediaEventMap.Add(LOG_TYPE.MONITOR_COMPONENT_OPERATION_NOTIFY_ALARM, EVENT_TYPE.MONITOR_COMPONENT_OPERATION_NOTIFY_ALARM);
// ToList over the keys gives a supported list of one entry, so CanConvert accepts only
// MONITOR_COMPONENT_OPERATION_NOTIFY_ALARM.
supportedEventTypes = mediaEventMap.Keys.ToList();
}



protected override SsmEvent DoConvert(Log obj)
{
try
{
return new MediaEvent(obj.Uuid, mediaEventMap[obj.m_nType], obj.m_nLogID, obj.m_nSubLogType, obj.Uuid, obj.m_DeviceUuid,
                obj.m_strName, obj.m_strUser, obj.m_strKeyword, obj.m_nKeyword, obj.m_strDescription,
                obj.m_tTime, obj.m_tLocalTime, obj.m_nDeviceTime, obj.m_tConfirmTime, obj.m_nElementID, obj.m_strLogMsg,
                obj.m_evtExtraInfo, obj.m_bCallbackLog, statusMap[obj.m_nStatus]);
}
catch (Exception ex)
{
// Lookup or construction failures, such as an unmapped confirm status, leave this method as a
// plain Exception.
throw new Exception("[MediaEventAdapter] Exception in MEdiaEventAdapter Conversion");
}
}
}
}
