/*
 * Base class for the log-to-event adapters. InheritedExport makes every subclass an MEF export
 * under this contract. Convert checks the input against supportedEventTypes before calling the
 * subclass's DoConvert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib;
using CommonLib.Control;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using System.ComponentModel.Composition;
namespace Alredor.Ssm.Runtime.Util.EventAdapters
{
[InheritedExport]
internal abstract class SsmEventAdapter
{
/// <summary>
/// Each subclass constructor sets this; if it stays null, CanConvert rejects every type.
/// </summary>
protected IList<LOG_TYPE> supportedEventTypes;

/// <summary>
/// Filled before any subclass constructor body runs, so DoConvert can always use it.
/// </summary>
protected IDictionary<CONFIRM_STATUS, EVENT_STATUS> statusMap;
        
protected abstract SsmEvent DoConvert(Log obj);

protected SsmEventAdapter()
{
statusMap = new Dictionary<CONFIRM_STATUS, EVENT_STATUS>();
statusMap.Add(CONFIRM_STATUS.NOT_CONFIRMED, EVENT_STATUS.NOT_CONFIRMED);
// CONFIRM_ALL is reported as NOT_CONFIRMED.
statusMap.Add(CONFIRM_STATUS.CONFIRM_ALL, EVENT_STATUS.NOT_CONFIRMED);
statusMap.Add(CONFIRM_STATUS.ALREADY_BEING_EXAMINED, EVENT_STATUS.ALREADY_BEING_EXAMINED);
statusMap.Add(CONFIRM_STATUS.INCORRECT_EVENT, EVENT_STATUS.INCORRECT_EVENT);

statusMap.Add(CONFIRM_STATUS.SUSPENDED, EVENT_STATUS.SUSPENDED);
statusMap.Add(CONFIRM_STATUS.INACTIVE, EVENT_STATUS.INACTIVE);
statusMap.Add(CONFIRM_STATUS.VIEWED, EVENT_STATUS.VIEWED);
statusMap.Add(CONFIRM_STATUS.EXAMINED, EVENT_STATUS.EXAMINED);
}

public virtual bool CanConvert(LOG_TYPE type)
{
if (supportedEventTypes == null)
{
return false;
}
return supportedEventTypes.Contains(type);
}

public SsmEvent Convert(Log obj)
{
if (obj == null)
{
throw new ArgumentNullException();
}

// Guards DoConvert, whose map lookups assume a supported type.
if (!CanConvert(obj.m_nType))
{
throw new InvalidOperationException("This adapter can't convert the sent event!");
}

return DoConvert(obj);
}
}
}
