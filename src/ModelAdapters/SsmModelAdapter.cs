/*
 * Converts runtime channel objects derived from BaseObj into SSM unit models. Callers use the
 * public Convert, which rejects null and any object whose exact runtime type differs from
 * adapterType, then hands off to the subclass's DoConvert. Each subclass sets adapterType in its
 * constructor: Sensor objects become SsmAlarmIn and Relay objects become SsmAlarmOut. Status and
 * capability values that are not named enum members are replaced with Unknown and None before the
 * model is built. InheritedExport lets MEF discover every concrete subclass as an SsmModelAdapter.
 */
using System;
using System.ComponentModel.Composition;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Units;

namespace Alredor.Ssm.Runtime.Util.ModelAdapters
{
    using CommonLib;
    using CommonLib.Channels;
    using CommonLib.Control;
    using LogLib;
    
    /// <summary>
    /// InheritedExport makes every concrete subclass an MEF export under the SsmModelAdapter
    /// contract, without marking each one separately.
    /// </summary>
    [InheritedExport]
    public abstract class SsmModelAdapter
    {
        protected DataCenter dataCenter = DataCenter.GetInstance();
        /// <summary>
        /// The exact runtime type this adapter accepts. The base constructor runs before the
        /// derived one, so the BaseObj default here is replaced by each subclass constructor.
        /// </summary>
        protected Type adapterType;

        protected SsmModelAdapter()
        {
            adapterType = typeof(BaseObj);
        }

        public virtual bool CanConvert(Type type)
        {
            // Exact type equality, not assignability. A class derived from Sensor is rejected by
            // AlarmInAdapter unless CanConvert is overridden.
            return (type == adapterType);
        }

        public SsmUnit Convert(BaseObj unit)
        {
            if (null == unit)
            {
                throw new ArgumentNullException();
            }

            // Checks the object's runtime type, not the static BaseObj parameter type. This
            // guarantees that the cast in each DoConvert succeeds.
            if (!CanConvert(unit.GetType()))
            {
                throw new InvalidOperationException("This adapter can't convert the unit!");
            }

            return DoConvert(unit);
        }

        protected abstract SsmUnit DoConvert(BaseObj unit);
    }

    public class AlarmInAdapter : SsmModelAdapter
    {
        public AlarmInAdapter()
        {
            adapterType = typeof(Sensor);
        }

        protected override SsmUnit DoConvert(BaseObj unit)
        {
            SsmAlarmIn alarmIn = null;

            try
            {
                Sensor sensor = unit as Sensor;
                if (null != sensor)
                {
                    try
                    {
                        ENTITY_STATUS status = ENTITY_STATUS.Unknown;
                        // Enum.IsDefined is true only for a named member. A value made of several
                        // combined flags that has no name of its own is reset to Unknown here.
                        if(Enum.IsDefined(typeof(ENTITY_STATUS), sensor.Status))
                        {
                            status = sensor.Status;
                        }

                        ENTITY_CAPABILITY capability = ENTITY_CAPABILITY.None;
                        if(Enum.IsDefined(typeof(ENTITY_CAPABILITY), sensor.Capability))
                        {
                            capability = sensor.Capability;
                        }
                        // The channel subtype, ids, name and description are passed through
                        // unchanged. Only status and capability are normalised first.
                        alarmIn = new SsmAlarmIn(
                            sensor.ChannelSubType,
                            sensor.Uuid,
                            sensor.ParentUuid,
                            sensor.Name, 
                            sensor.Description, 
                            status, 
                            capability);
                    }
                    catch (Exception e1)
                    {
                        // Logs and rethrows. The outer catch then logs a second message and
                        // replaces the exception.
                        LogManager.OutputDebugString(1, SUB_LOG_TYPE.SUB_LOG_TYPE3, "[SSMMODELADAPTER] Exception in Do Convert of SSM Model Adapter" );
                        throw e1;
                    }
                }
            }
            catch (Exception)
            {
                LogManager.OutputDebugString(1, SUB_LOG_TYPE.SUB_LOG_TYPE3, "[ALARM ADAPTER] Exception in Do Convert of AlarmIn Adapter");
                // The caller gets a plain Exception without the original attached as its inner
                // exception, so the original type and message do not reach it.
                throw new System.Exception("[ALARM ADAPTER] Exception in Do Convert of AlarmIn Adapter");
            }

            return alarmIn;
        }
    }
    public class AlarmOutAdapter : SsmModelAdapter
    {
        public AlarmOutAdapter()
        {
            adapterType = typeof(Relay);
        }

        protected override SsmUnit DoConvert(BaseObj unit)
        {
            SsmAlarmOut alarmOut = null;

            try
            {
                Relay relay = unit as Relay;
                if (null != relay)
                {
                    ENTITY_STATUS status = ENTITY_STATUS.Unknown;
                    if(Enum.IsDefined(typeof(ENTITY_STATUS), relay.Status))
                    {
                        status = relay.Status;
                    }

                    ENTITY_CAPABILITY capability = ENTITY_CAPABILITY.None;
                    if(Enum.IsDefined(typeof(ENTITY_CAPABILITY), relay.Capability))
                    {
                        capability = relay.Capability;
                    }

                    // Reduces the USER_RETRIGGER flag to 1 or 0. Because status was normalised
                    // above, a combined value that is not a named member is already Unknown, and
                    // this test then gives 0 unless Unknown itself contains that bit.
                    int USRETRIG = (status & ENTITY_STATUS.USER_RETRIGGER) == ENTITY_STATUS.USER_RETRIGGER ? 1 : 0;

                    alarmOut = new SsmAlarmOut(
                        relay.IsBeep, 
                        relay.IsAux, 
                        USRETRIG, 
                        relay.ChannelSubType,
                        relay.Uuid, 
                        relay.ParentUuid, 
                        relay.Name, 
                        relay.Description, 
                        status, 
                        capability);
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(1, SUB_LOG_TYPE.SUB_LOG_TYPE3, "[ALARM ADAPTER] Exception in Do Convert of AlarmOut Adapter");
                // Unlike AlarmInAdapter, the same exception object is rethrown after logging
                // rather than replaced.
                throw e;
            }

            return alarmOut;
        }
    }
}
