/*
 * Turns alarm-style Log records into AlarmEvent objects. The constructor fixes a table from
 * LOG_TYPE to EVENT_TYPE and publishes its keys as supportedEventTypes, so the base class's
 * CanConvert accepts exactly these twenty log types and Convert forwards only them to DoConvert.
 * DoConvert looks the type up again in the table and the confirm status in the inherited
 * statusMap, and copies the remaining Log fields across as they are.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using System.ComponentModel.Composition;
using CommonLib.Control;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using EVENT_TYPE = Alredor.Ssm.Common.Types.EVENT_TYPE;


namespace Alredor.Ssm.Runtime.Util.EventAdapters
{
internal class AlarmEventAdapter : SsmEventAdapter
{
private IDictionary<LOG_TYPE, EVENT_TYPE> alarmEventMap;

public AlarmEventAdapter()
{
alarmEventMap = new Dictionary<LOG_TYPE, EVENT_TYPE>();
alarmEventMap.Add(LOG_TYPE.CALLBACK, EVENT_TYPE.EXTERNAL);
alarmEventMap.Add(LOG_TYPE.DEVICE_LOCK_REQUESTED, EVENT_TYPE.DEVICE_LOCK_REQUESTED);
alarmEventMap.Add(LOG_TYPE.DEVICE_LOCKED, EVENT_TYPE.DEVICE_LOCKED);
alarmEventMap.Add(LOG_TYPE.DEVICE_RELEASED, EVENT_TYPE.DEVICE_RELEASED);
alarmEventMap.Add(LOG_TYPE.LINK_STATE_CHANGED, EVENT_TYPE.LINK_STATE_CHANGED);
alarmEventMap.Add(LOG_TYPE.DEVICE_LIST_NEW_DEVICE, EVENT_TYPE.DEVICE_CREATED);
alarmEventMap.Add(LOG_TYPE.DEVICE_MODIFIED, EVENT_TYPE.DEVICE_MODIFIED);
alarmEventMap.Add(LOG_TYPE.DEVICE_DELETED, EVENT_TYPE.DEVICE_DELETED);
alarmEventMap.Add(LOG_TYPE.APPLICATION_DEVICE_INIT, EVENT_TYPE.APPLICATION_INIT);
alarmEventMap.Add(LOG_TYPE.DEVICE_CREATED, EVENT_TYPE.APPLICATION_ADDED);
alarmEventMap.Add(LOG_TYPE.DEVICE_DESTROYED, EVENT_TYPE.APPLICATION_REMOVED);
alarmEventMap.Add(LOG_TYPE.SYSTEM_INIT_NOTIFY, EVENT_TYPE.SYSTEM_INIT);
alarmEventMap.Add(LOG_TYPE.APPLICATION_INIT_NOTIFY, EVENT_TYPE.SYSTEM_READY);
alarmEventMap.Add(LOG_TYPE.POLL, EVENT_TYPE.POLL);
alarmEventMap.Add(LOG_TYPE.EXAMINATION, EVENT_TYPE.EXAMINATION);
alarmEventMap.Add(LOG_TYPE.CONFIRM, EVENT_TYPE.CONFIRM);
alarmEventMap.Add(LOG_TYPE.SUSPEND, EVENT_TYPE.SUSPEND);
alarmEventMap.Add(LOG_TYPE.ACTIVATE, EVENT_TYPE.ACTIVATE);
alarmEventMap.Add(LOG_TYPE.DEVICE_LIST_DELETED_DEVICE, EVENT_TYPE.DEVICE_REMOVED);
alarmEventMap.Add(LOG_TYPE.DEVICE_STATE_CHANGED, EVENT_TYPE.DEVICE_STATE_CHANGED);

// Copying the keys keeps the supported set in step with the table, so adding a mapping above is
// enough to make CanConvert accept it.
supportedEventTypes = new List<LOG_TYPE>(alarmEventMap.Keys);
}

protected override SsmEvent DoConvert(CommonLib.Control.Log obj)
{
try
{
// Uuid is passed both as the first argument and again after the sub-type. A status missing from
// statusMap throws KeyNotFoundException here.
return new AlarmEvent(obj.Uuid, alarmEventMap[obj.m_nType], obj.m_nLogID, obj.m_nSubLogType, obj.Uuid, obj.m_DeviceUuid,
                obj.m_strName, obj.m_strUser, obj.m_strKeyword, obj.m_nKeyword, obj.m_strDescription,
                obj.m_tTime, obj.m_tLocalTime, obj.m_nDeviceTime, obj.m_tConfirmTime, obj.m_nElementID, obj.m_strLogMsg,
                obj.m_evtExtraInfo, obj.m_bCallbackLog, statusMap[obj.m_nStatus]);
}
catch (Exception ex)
{
// Any failure in the lookups or the constructor leaves this method as a plain Exception carrying
// only this message.
throw new Exception("Exception in Convertion of AlarmEventAdapter");
}
}
}
}
