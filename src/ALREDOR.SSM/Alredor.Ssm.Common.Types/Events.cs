/*
 * Defines the converted event model: an abstract SsmEvent holds every field of one logged event,
 * and four concrete kinds are available for a converter to choose from. All values are fixed at
 * construction through get-only properties, so an event cannot be altered once built, and
 * subclasses cannot reassign base fields either. ApplicationEvent adds nothing to the base.
 * AlarmEvent, MediaEvent and DeviceEvent each add an EventUuid, taken as their first constructor
 * argument, and pass everything else through unchanged. Callers tell the kinds apart by runtime
 * type, as the example program does with GetType().Name.
 */
using System;
using CommonLib.Events;

namespace Alredor.Ssm.Common.Types.Events
{
    /// <summary>
    /// Cannot be instantiated directly; a converter must pick one of the subclasses below.
    /// </summary>
    public abstract class SsmEvent
    {
        /// <summary>
        /// Arguments are positional and several neighbours share a type: uuid and deviceUuid are
        /// both Guid, name, user and keyword are strings, and time, localTime and confirmTime are
        /// DateTime. A swapped pair therefore compiles and is stored silently. Nothing is
        /// validated, and nulls are kept as given.
        /// </summary>
        protected SsmEvent(EVENT_TYPE type, int logID, int subLogType, Guid uuid, Guid deviceUuid, string name,
                           string user, string keyword, int keywordID, string description, DateTime time,
                           DateTime localTime, long deviceTime, DateTime confirmTime, int elementID, string logMsg,
                           EventExtraInfo extraInfo, bool callbackLog, EVENT_STATUS status)
        {
            Type = type;
            LogID = logID;
            SubLogType = subLogType;
            Uuid = uuid;
            DeviceUuid = deviceUuid;
            Name = name;
            User = user;
            Keyword = keyword;
            KeywordID = keywordID;
            Description = description;
            Time = time;
            LocalTime = localTime;
            DeviceTime = deviceTime;
            ConfirmTime = confirmTime;
            ElementID = elementID;
            LogMsg = logMsg;
            ExtraInfo = extraInfo;
            CallbackLog = callbackLog;
            Status = status;
        }

        public EVENT_TYPE Type { get; }
        public int LogID { get; }
        public int SubLogType { get; }
        public Guid Uuid { get; }
        public Guid DeviceUuid { get; }
        public string Name { get; }
        public string User { get; }
        public string Keyword { get; }
        public int KeywordID { get; }
        public string Description { get; }
        public DateTime Time { get; }
        public DateTime LocalTime { get; }
        /// <summary>
        /// Unlike the other times, DeviceTime is a raw long rather than a DateTime, and it is
        /// stored without conversion.
        /// </summary>
        public long DeviceTime { get; }
        public DateTime ConfirmTime { get; }
        public int ElementID { get; }
        public string LogMsg { get; }
        public EventExtraInfo ExtraInfo { get; }
        public bool CallbackLog { get; }
        public EVENT_STATUS Status { get; }
    }

    /// <summary>
    /// Carries only the base fields, with no identifier of its own beyond Uuid and DeviceUuid.
    /// </summary>
    public class ApplicationEvent : SsmEvent
    {
        public ApplicationEvent(EVENT_TYPE type, int logID, int subLogType, Guid uuid, Guid deviceUuid, string name,
                                string user, string keyword, int keywordID, string description, DateTime time,
                                DateTime localTime, long deviceTime, DateTime confirmTime, int elementID, string logMsg,
                                EventExtraInfo extraInfo, bool callbackLog, EVENT_STATUS status)
            : base(type, logID, subLogType, uuid, deviceUuid, name, user, keyword, keywordID, description, time,
                   localTime, deviceTime, confirmTime, elementID, logMsg, extraInfo, callbackLog, status)
        {
        }
    }

    public class AlarmEvent : SsmEvent
    {
        /// <summary>
        /// eventUuid comes first and is a Guid, like the uuid and deviceUuid that follow it.
        /// Positional callers must keep these three in this order, because the compiler cannot
        /// catch a swap.
        /// </summary>
        public AlarmEvent(Guid eventUuid, EVENT_TYPE type, int logID, int subLogType, Guid uuid, Guid deviceUuid,
                          string name, string user, string keyword, int keywordID, string description, DateTime time,
                          DateTime localTime, long deviceTime, DateTime confirmTime, int elementID, string logMsg,
                          EventExtraInfo extraInfo, bool callbackLog, EVENT_STATUS status)
            : base(type, logID, subLogType, uuid, deviceUuid, name, user, keyword, keywordID, description, time,
                   localTime, deviceTime, confirmTime, elementID, logMsg, extraInfo, callbackLog, status)
        {
            EventUuid = eventUuid;
        }

        /// <summary>
        /// Set once in the constructor and kept separate from the inherited Uuid.
        /// </summary>
        public Guid EventUuid { get; }
    }

    public class MediaEvent : SsmEvent
    {
        /// <summary>
        /// Same shape as AlarmEvent. Only the class a converter chooses separates the two.
        /// </summary>
        public MediaEvent(Guid eventUuid, EVENT_TYPE type, int logID, int subLogType, Guid uuid, Guid deviceUuid,
                          string name, string user, string keyword, int keywordID, string description, DateTime time,
                          DateTime localTime, long deviceTime, DateTime confirmTime, int elementID, string logMsg,
                          EventExtraInfo extraInfo, bool callbackLog, EVENT_STATUS status)
            : base(type, logID, subLogType, uuid, deviceUuid, name, user, keyword, keywordID, description, time,
                   localTime, deviceTime, confirmTime, elementID, logMsg, extraInfo, callbackLog, status)
        {
            EventUuid = eventUuid;
        }

        public Guid EventUuid { get; }
    }

    public class DeviceEvent : SsmEvent
    {
        /// <summary>
        /// Same shape as AlarmEvent and MediaEvent, so the three differ only by runtime type.
        /// </summary>
        public DeviceEvent(Guid eventUuid, EVENT_TYPE type, int logID, int subLogType, Guid uuid, Guid deviceUuid,
                           string name, string user, string keyword, int keywordID, string description, DateTime time,
                           DateTime localTime, long deviceTime, DateTime confirmTime, int elementID, string logMsg,
                           EventExtraInfo extraInfo, bool callbackLog, EVENT_STATUS status)
            : base(type, logID, subLogType, uuid, deviceUuid, name, user, keyword, keywordID, description, time,
                   localTime, deviceTime, confirmTime, elementID, logMsg, extraInfo, callbackLog, status)
        {
            EventUuid = eventUuid;
        }

        public Guid EventUuid { get; }
    }
}
