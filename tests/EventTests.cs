/*
 * Checks that the composed EventAdapter turns recorder EventObj values into Ssm events. An
 * OPERATION event is judged by the type of the Log it carries, and other commands by the command
 * itself. Unqualified EVENT_TYPE is the Ssm enum through the alias, and the recorder's enum is
 * written CommonLib.EVENT_TYPE.
 */
using System;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using Alredor.Ssm.Runtime.Util.EventAdapters;
using CommonLib;
using CommonLib.Control;
using Xunit;
using EVENT_TYPE = Alredor.Ssm.Common.Types.EVENT_TYPE;

namespace Alredor.Ssm.Runtime.Util.Tests
{
    public class EventTests
    {
        private readonly EventAdapter events = new Adapters().Event;

        /// <summary>
        /// The first test expects the Log's own Uuid back as both EventUuid and Uuid, not a Uuid of
        /// the EventObj.
        /// </summary>
        private static EventObj Operation(LOG_TYPE type, CONFIRM_STATUS status)
        {
            EventObj obj = new EventObj { m_nCommand = CommonLib.EVENT_TYPE.OPERATION };
            obj.m_lstData.Add(new Log(type) { Uuid = Guid.NewGuid(), m_nLogID = 7, m_strName = "cam-3", m_nStatus = status });
            return obj;
        }

        [Fact]
        public void ConvertsAnOperationLogAndAnEvent()
        {
            EventObj operation = Operation(LOG_TYPE.LOG_DEVICE_CON, CONFIRM_STATUS.VIEWED);
            Log log = (Log)operation.m_lstData[0];
            DeviceEvent device = Assert.IsType<DeviceEvent>(events.GetSsmEvent(operation));
            Assert.Equal((log.Uuid, EVENT_TYPE.CAM_CONNECT, 7, log.Uuid, "cam-3", EVENT_STATUS.VIEWED),
                         (device.EventUuid, device.Type, device.LogID, device.Uuid, device.Name, device.Status));

            // A SETUP event carries no Log, so LogID, Uuid, status and both times are read from
            // the EventObj. The times must come back unchanged, with 01:00 staying 01:00 and no
            // shift to UTC as in the media frames.
            EventObj setup = new EventObj { m_nCommand = CommonLib.EVENT_TYPE.SETUP, m_nLogID = 12, m_Uuid = Guid.NewGuid(),
                                            m_nStatus = CONFIRM_STATUS.EXAMINED, m_tEvent = new DateTime(2026, 12, 10, 1, 0, 0),
                                            m_tLocalEvent = new DateTime(2026, 12, 10, 10, 0, 0) };
            ApplicationEvent application = Assert.IsType<ApplicationEvent>(events.GetSsmEvent(setup));
            Assert.Equal((EVENT_TYPE.SETUP, 12, setup.m_Uuid, EVENT_STATUS.EXAMINED, setup.m_tEvent, setup.m_tLocalEvent),
                         (application.Type, application.LogID, application.Uuid, application.Status, application.Time, application.LocalTime));
        }

        [Fact]
        public void RulesOfTheEventAdapters()
        {
            // The alarm and media adapters answer for the log types of their maps.
            Assert.Equal(EVENT_TYPE.EXTERNAL, Assert.IsType<AlarmEvent>(events.GetSsmEvent(Operation(LOG_TYPE.CALLBACK, 0))).Type);
            // An alarm-notify log type still becomes a MediaEvent, not an AlarmEvent, so only its
            // type is checked.
            Assert.IsType<MediaEvent>(events.GetSsmEvent(Operation(LOG_TYPE.MONITOR_COMPONENT_OPERATION_NOTIFY_ALARM, 0)));

            // The status map: CONFIRM_ALL is still not confirmed, an unset status maps too.
            Assert.Equal(EVENT_STATUS.NOT_CONFIRMED, events.GetSsmEvent(Operation(LOG_TYPE.CALLBACK, CONFIRM_STATUS.CONFIRM_ALL)).Status);

            // Null, an event with no log type, and a log type that no adapter holds give null.
            Assert.Null(events.GetSsmEvent(null));
            // 999 is no defined command, and the adapter answers null rather than throwing.
            Assert.Null(events.GetSsmEvent(new EventObj { m_nCommand = (CommonLib.EVENT_TYPE)999 }));
            // SQL_QUERY is a defined command that no adapter's map holds, which is a separate case
            // from 999.
            Assert.Null(events.GetSsmEvent(new EventObj { m_nCommand = CommonLib.EVENT_TYPE.SQL_QUERY }));
        }
    }
}
