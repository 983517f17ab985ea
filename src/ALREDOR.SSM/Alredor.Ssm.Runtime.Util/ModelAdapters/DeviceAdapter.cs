/*
 * Converts a CommonLib Recorder channel object into an SsmDevice unit, copying its name, network
 * details, disabled flag, version string and time zone. Undefined status and capability values are
 * replaced by Unknown and None, and any failure is logged and rethrown.
 */
using System;
using CommonLib;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Units;
using CommonLib.Channels;
using LogLib;


namespace Alredor.Ssm.Runtime.Util.ModelAdapters
{
	public class DeviceAdapter : SsmModelAdapter
	{
		public DeviceAdapter ()
		{
			this.adapterType = typeof(CommonLib.Channels.Recorder);
		}
		
		override protected SsmUnit DoConvert(CommonLib.BaseObj unit)
		{
			SsmDevice result = null;
			
			try
			{
				var device = unit as CommonLib.Channels.Recorder;
				if (device != null)
				{
					// Unit.Status
					var Status = ENTITY_STATUS.Unknown;
					if (Enum.IsDefined(typeof(ENTITY_STATUS), device.Status))
						Status = device.Status;
					
					// Unit.Capability
					var Capability = ENTITY_CAPABILITY.None;
					if (Enum.IsDefined(typeof(ENTITY_CAPABILITY), device.Capability))
                        Capability = device.Capability;

                    // NetInfo is dereferenced without a check, so a null NetInfo throws and
                    // reaches the catch; a null m_TimeZone instead gives a null time zone. The
                    // request port is cast to int.
                    result = new SsmDevice(device.Name2, 
					                       device.NetInfo.m_strMacAddress,
					                       device.NetInfo.GetAddress(ADDRESS_TYPE.request), 
					                       (int)device.NetInfo.GetPort(ADDRESS_TYPE.request),
					                       device.Disable,
					                       device.NetInfo.m_strVersion,
					                       device.m_TimeZone == null ? null : device.m_TimeZone.GetTimeZoneInfo(),
					                       device.Uuid, 
					                       device.ParentUuid, 
					                       device.Name, 
					                       device.Description, 
					                       Status, 
					                       Capability);
				}
			}
			
			catch (Exception e)
			{
                LogManager.OutputDebugString(DEBUG_DISPLAY.ALARM, SUB_LOG_TYPE.ERROR, "[DEVICEADAPTERS] Exception in Do Convert of Device Adapter");
				// Rethrown after logging; ModelAdapter.GetSsmUnit catches it and returns null.
				throw e;
			}
			
			return result;
		}
	}
}
