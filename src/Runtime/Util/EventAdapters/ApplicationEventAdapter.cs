/*
 * Turns application and operation Log records into ApplicationEvent objects. The constructor
 * builds a LOG_TYPE to EVENT_TYPE table whose keys become the supported types, and the base class
 * checks those before DoConvert runs.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using System.ComponentModel.Composition;
using EVENT_TYPE = Alredor.Ssm.Common.Types.EVENT_TYPE;
namespace Alredor.Ssm.Runtime.Util.EventAdapters
{
internal class ApplicationEventAdapter : SsmEventAdapter
{
private IDictionary<LOG_TYPE, EVENT_TYPE> applicationEventMap;

public ApplicationEventAdapter()
{
applicationEventMap = new Dictionary<LOG_TYPE, EVENT_TYPE>();
applicationEventMap.Add(LOG_TYPE.SYSTEM, EVENT_TYPE.SYSTEM);
applicationEventMap.Add(LOG_TYPE.SUB_LOG_TYPE, EVENT_TYPE.SUB_LOG_TYPE);
applicationEventMap.Add(LOG_TYPE.OPERATION_PROCESS_SETUP_FINISHED, EVENT_TYPE.SETUP);
applicationEventMap.Add(LOG_TYPE.OPERATION_PROCESS_SHUTDOWN_FINISHED, EVENT_TYPE.SHUTDOWN);
applicationEventMap.Add(LOG_TYPE.OPERATION_ERROR, EVENT_TYPE.OPERATION_ERROR);
applicationEventMap.Add(LOG_TYPE.OPERATION_WARNING, EVENT_TYPE.OPERATION_WARNING);
// APPLICATION_BASE is reported as APPLICATION_START, and the setup and shutdown "finished" types
// also map to shorter event names.
applicationEventMap.Add(LOG_TYPE.APPLICATION_BASE, EVENT_TYPE.APPLICATION_START);
applicationEventMap.Add(LOG_TYPE.APPLICATION_END, EVENT_TYPE.APPLICATION_END);
applicationEventMap.Add(LOG_TYPE.OPERATION_FAILED, EVENT_TYPE.OPERATION_FAILED);
applicationEventMap.Add(LOG_TYPE.GCTS_RESPONSE, EVENT_TYPE.GCTS_RESPONSE);
supportedEventTypes = new List<LOG_TYPE>(applicationEventMap.Keys);
}

protected override SsmEvent DoConvert(Log obj)
{
try
{
// Unlike the alarm and media adapters, no leading Uuid is passed and the event type comes first.
// The status goes through statusMap, so a CONFIRM_STATUS missing from that table ends in the catch
// below.
return new ApplicationEvent(applicationEventMap[obj.m_nType], obj.m_nLogID, obj.m_nSubLogType, obj.Uuid, obj.m_DeviceUuid,
obj.m_strName, obj.m_strUser, obj.m_strKeyword, obj.m_nKeyword, obj.m_strDescription,
obj.m_tTime, obj.m_tLocalTime, obj.m_nDeviceTime, obj.m_tConfirmTime, obj.m_nElementID, obj.m_strLogMsg,
obj.m_evtExtraInfo, obj.m_bCallbackLog, statusMap[obj.m_nStatus]);
}
catch (Exception ex)
{
throw new Exception("Exception in Convertion of ApplicationAdapter");
}
}
}
}
