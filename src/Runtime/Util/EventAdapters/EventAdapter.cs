/*
 * A single shared MEF export that turns an incoming EventObj into an SsmEvent. It takes a Log out
 * of the object and hands it to the first imported SsmEventAdapter whose CanConvert accepts the
 * log's type. It returns null when the object is null, no Log is found or no adapter matches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonLib;
using CommonLib.Control;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using Alredor.Ssm.Runtime.Util.Composition;

namespace Alredor.Ssm.Runtime.Util.EventAdapters
{
[PartCreationPolicy(CreationPolicy.Shared)]
[Export]
public class EventAdapter
{
/// <summary>
/// MEF fills this with every exported SsmEventAdapter. Lazy holds off each adapter's construction
/// until its Value is first read in the loops below.
/// </summary>
[ImportMany(typeof(SsmEventAdapter), AllowRecomposition = false)]
private List<Lazy<SsmEventAdapter>> adapterList;

public Alredor.Ssm.Common.Types.Events.SsmEvent GetSsmEvent(EventObj obj)
{
try
{
if (obj != null)
{
Log log = null;

// Operation events carry the Log as their first data item; any other command is rebuilt into a Log
// by EventToLogConverter.
if (obj.m_nCommand == CommonLib.EVENT_TYPE.OPERATION)
{
log = obj.m_lstData[0] as Log;
}
else
{
log = EventToLogConverter.GetLogFromEvent(obj);
}

if (adapterList != null && log != null)
{
foreach (Lazy<SsmEventAdapter> adapter in adapterList)
{
// The first match wins, so if two adapters listed the same LOG_TYPE, the one earlier in import
// order would handle it.
if (adapter.Value.CanConvert(log.m_nType))
{
return adapter.Value.Convert(log);
}
}
}
}
}
catch (Exception ex)
{
// The thrown exception wraps ex.InnerException rather than ex.
throw new Exception("[EventAdapter]Execption in Event Adapter GetSsmEvent",ex.InnerException);
        }
return null;
}

private Alredor.Ssm.Common.Types.Events.SsmEvent ConvertLog(EventObj obj)
{
try
{
if (adapterList != null)
{
Log log = obj.m_lstData[0] as Log;

if (log != null)
{
foreach (Lazy<SsmEventAdapter> adapter in adapterList)
{
if (adapter.Value.CanConvert(log.m_nType))
return adapter.Value.Convert(log);
}
}
}
return null;
}
catch (Exception ex)
{
throw ex;
}
}
}
}
