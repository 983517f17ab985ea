/*
 * Translates device-related log records into DeviceEvent objects. The constructor builds a fixed
 * table from LOG_TYPE to EVENT_TYPE and publishes its keys as the supported types inherited from
 * SsmEventAdapter. DoConvert looks up the event type for the record's m_nType and its status in
 * statusMap, then copies the remaining log fields into the event. Any failure during conversion
 * surfaces as a single generic Exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using Alredor.Ssm.Common.Types.Codecs;
using CommonLib;
using CommonLib.Control;
using LogLib;
using EVENT_TYPE = Alredor.Ssm.Common.Types.EVENT_TYPE;



namespace Alredor.Ssm.Runtime.Util.EventAdapters
{
    internal class DeviceEventAdapter : SsmEventAdapter
    {
        /// <summary>
        /// Each log type maps to exactly one event type. The collection initializer calls Add, so
        /// listing a key twice throws ArgumentException when the adapter is constructed.
        /// </summary>
        private IDictionary<LOG_TYPE, EVENT_TYPE> deviceEventMap;

        public DeviceEventAdapter()
        {
            // Entries are grouped by source: camera connection and power, storage lifecycle,
            // hardware faults, signal errors, alarm buttons, detection and alarm signal status,
            // storage health, auto-sensor info, edge status, disk, FPS and bitrate info, then
            // buffer and PWM info. Several log types can map to related event kinds, but each key
            // appears only once.
            deviceEventMap = new Dictionary<LOG_TYPE, EVENT_TYPE>
            {
                {LOG_TYPE.LOG_DEVICE_CON, EVENT_TYPE.CAM_CONNECT},
                {LOG_TYPE.LOG_DEVICE_DISCON, EVENT_TYPE.CAM_DISCONNECT},
                {LOG_TYPE.LOG_DEVICE_RECONN, EVENT_TYPE.CAM_RECONNECT},
                {LOG_TYPE.LOG_DEVICE_PWRON, EVENT_TYPE.CAM_POWER_ON},
                {LOG_TYPE.LOG_DEVICE_PWROFF, EVENT_TYPE.CAM_POWER_OFF},
                {LOG_TYPE.LOG_DEVICE_PWRINFO, EVENT_TYPE.CAM_POWER_STATUS},

                {LOG_TYPE.LOG_DEVICE_SYSBOOTING, EVENT_TYPE.STORAGE_BOOTING},
                {LOG_TYPE.LOG_DEVICE_SYSREADY, EVENT_TYPE.STORAGE_READY},
                {LOG_TYPE.LOG_DEVICE_PWRSHUTDOWN, EVENT_TYPE.STORAGE_SHUTDOWN},
                {LOG_TYPE.LOG_DEVICE_PWRRESTART, EVENT_TYPE.STORAGE_RESTART},
                {LOG_TYPE.LOG_DEVICE_STABLECODECTIMEOUT, EVENT_TYPE.STORAGE_STABLE_COLDEC_TIMEOUT},
                {LOG_TYPE.LOG_DEVICE_PWRERROR, EVENT_TYPE.STORAGE_PWR_ERROR},

                {LOG_TYPE.LOG_DEVICE_R_TEMPERATURE, EVENT_TYPE.DEVICE_TEMPERATURE_RISE},
                {LOG_TYPE.LOG_DEVICE_R_FAN1ERROR, EVENT_TYPE.FAN1_ERROR},
                {LOG_TYPE.LOG_DEVICE_R_FAN2ERROR, EVENT_TYPE.FAN2_ERROR},
                {LOG_TYPE.LOG_DEVICE_N_VIDEOLOSS, EVENT_TYPE.VIDEO_LOSS},
                {LOG_TYPE.LOG_DEVICE_CONTHRESHOLD, EVENT_TYPE.NETWORK_TRAFFIC_OVER},
                {LOG_TYPE.LOG_DEVICE_RETHRESHOLD, EVENT_TYPE.NETWORK_BANDWIDTH_OVER},
                {LOG_TYPE.LOG_DEVICE_CPU, EVENT_TYPE.NETWORK_CPU_OVER},
                {LOG_TYPE.LOG_DEVICE_MEMORY, EVENT_TYPE.NETWORK_MEMORY_OVER},
                {LOG_TYPE.LOG_DEVICE_R_NETWORKERROR, EVENT_TYPE.NETWORK_ERROR},
                {LOG_TYPE.LOG_DEVICE_R_RECORDERROR, EVENT_TYPE.RECORD_ERROR},
                
                {LOG_TYPE.LOG_DEVICE_R_VIDEOSIGNAL, EVENT_TYPE.VIDEO_ERROR},
                {LOG_TYPE.LOG_DEVICE_R_AUDIOSIGNAL, EVENT_TYPE.AUDIO_ERROR},

                {LOG_TYPE.LOG_DEVICE_ALARMBTN, EVENT_TYPE.BTN_ALARM},
                {LOG_TYPE.LOG_DEVICE_ALARMCALL, EVENT_TYPE.BTN_CALL},

                {LOG_TYPE.LOG_DEVICE_R_VMDSIGNAL, EVENT_TYPE.VMD_STATUS},
                {LOG_TYPE.LOG_DEVICE_R_TMDSIGNAL, EVENT_TYPE.TMD_STATUS},
                {LOG_TYPE.LOG_DEVICE_R_ALARMINSIGNAL, EVENT_TYPE.ALARM_IN_STATUS},
                {LOG_TYPE.LOG_DEVICE_R_ALARMOUTSIGNAL, EVENT_TYPE.ALARM_OUT_STATUS},

                {LOG_TYPE.LOG_DEVICE_R_HDDERROR, EVENT_TYPE.STORAGE_ERROR},
                {LOG_TYPE.LOG_DEVICE_W_ARRAYERROR, EVENT_TYPE.STORAGE_ARRAY_STATUS},
                {LOG_TYPE.LOG_DEVICE_W_PMID, EVENT_TYPE.STORAGE_PM_STATUS},
                {LOG_TYPE.LOG_DEVICE_W_FANSTATUS, EVENT_TYPE.STORAGE_FAN_STATUS},
                {LOG_TYPE.LOG_DEVICE_W_DISKSTATUS, EVENT_TYPE.STORAGE_DISK_STATUS},
                {LOG_TYPE.LOG_DEVICE_W_PSUSTATUS, EVENT_TYPE.STORAGE_PSU_STATUS},
                {LOG_TYPE.LOG_DEVICE_W_TEMPSTATUS, EVENT_TYPE.STORAGE_TEMP_STATUS},
                
                {LOG_TYPE.LOG_DEVICE_AUTOSENSOR_INFO, EVENT_TYPE.ALARM_IN_SENSOR_INFO},

                {LOG_TYPE.LOG_DEVICE_EDGESTATUS, EVENT_TYPE.EDGE_STATUS},
                {LOG_TYPE.LOG_DEVICE_EDGETHROUGHPUT, EVENT_TYPE.EDGE_THROUGHPUT},
                {LOG_TYPE.LOG_DEVICE_EDGEHWINFO, EVENT_TYPE.EDGE_HW_INFO},
                {LOG_TYPE.LOG_DEVICE_EDGESIZEINFO, EVENT_TYPE.EDGE_SIZE_INFO},
                {LOG_TYPE.LOG_DEVICE_EDGESYNCINFO, EVENT_TYPE.EDGE_SYNC_INFO},

                {LOG_TYPE.LOG_DEVICE_I_DISKIO, EVENT_TYPE.DEVICE_DISK_IO_INFO},
                {LOG_TYPE.LOG_DEVICE_I_FPS, EVENT_TYPE.DEVICE_FPS_INFO},
                {LOG_TYPE.LOG_DEVICE_I_BITRATE, EVENT_TYPE.DEVICE_BITRATE_INFO},

                {LOG_TYPE.LOG_DEVICE_BUF_INFO, EVENT_TYPE.BUFFER_INFO},
                {LOG_TYPE.LOG_DEVICE_PWMRATIO_INFO, EVENT_TYPE.AUX_PWM_RATIO_INFO}
                
            };

            // The supported list is built from the table's keys. Adding a mapping above is enough
            // to make that log type convertible, and any type not in the table is absent from this
            // list.
            supportedEventTypes = new List<LOG_TYPE>(deviceEventMap.Keys);
            
        }

        /// <summary>
        /// Builds the event in one constructor call. Only the event type and status are translated;
        /// every other field is copied from the log record as is.
        /// </summary>
        protected override Alredor.Ssm.Common.Types.Events.SsmEvent DoConvert(Log obj)
        {
            try
            {
                // obj.Uuid is passed twice, once in the general event section and once in the
                // device event section. The event type comes from deviceEventMap and the status
                // from statusMap. A key missing from either map throws KeyNotFoundException, which
                // the catch below replaces.
                return new DeviceEvent(

                    //Event
                    obj.Uuid,
                    deviceEventMap[obj.m_nType],
                    obj.m_nLogID,
                    obj.m_nSubLogType,

                    //Device Event
                    obj.Uuid,
                    obj.m_DeviceUuid,
                    obj.m_strName,
                    obj.m_strUser,
                    obj.m_strKeyword,
                    obj.m_nKeyword,
                    obj.m_strDescription,
                    obj.m_tTime,
                    obj.m_tLocalTime,
                    obj.m_nDeviceTime,
                    obj.m_tConfirmTime,
                    obj.m_nElementID,
                    obj.m_strLogMsg,
                    obj.m_evtExtraInfo,
                    obj.m_bCallbackLog,
                    statusMap[obj.m_nStatus]
                    );
            }
            catch (Exception)
            {
                // All errors, including a missing map key, reach the caller as this message with
                // no inner exception attached.
                throw new System.Exception("Exception in Convertion of DeviceEventAdapter");
            }
        }
    }
}
