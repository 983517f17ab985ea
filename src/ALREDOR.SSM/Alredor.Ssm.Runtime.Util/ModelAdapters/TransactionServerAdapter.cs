/*
 * Converts a CommonLib TransactionServer channel object into an SsmTransactionServer unit,
 * carrying session and system identifiers, time zone, setup URI and network details alongside the
 * common unit fields. Undefined status and capability values become Unknown and None, and any
 * failure is logged and rethrown to the caller.
 */
using System;
using CommonLib;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Units;
using CommonLib.Channels;
using LogLib;



namespace Alredor.Ssm.Runtime.Util.ModelAdapters
{
	public class TransactionServerAdapter : SsmModelAdapter
	{
		public TransactionServerAdapter ()
		{
			this.adapterType = typeof(CommonLib.Channels.TransactionServer);
		}
		
		override protected SsmUnit DoConvert(CommonLib.BaseObj unit)
		{
			SsmTransactionServer result = null;
			
			try
			{
				var ts = unit as CommonLib.Channels.TransactionServer;
				if (ts != null)
				{					
					// Unit.Status
					var Status = ENTITY_STATUS.Unknown;
					if (Enum.IsDefined(typeof(ENTITY_STATUS), ts.Status))
						Status = ts.Status;

                    //Unit Capability
					var Capability = ENTITY_CAPABILITY.None;
					if (Enum.IsDefined(typeof(ENTITY_CAPABILITY), ts.Capability))
						Capability = ts.Capability;
                    
					// The address is read for ADDRESS_TYPE.request but the port for
					// ADDRESS_TYPE.transaction; NetInfo must be non-null, whereas a null
					// m_TimeZone just yields a null time zone.
					result = new SsmTransactionServer(ts.SessionID, ts.SystemUuid, 
					                                  ts.m_TimeZone == null ? null : ts.m_TimeZone.GetTimeZoneInfo(), 
					                                  ts.SetupURI, 
					                                  ts.NetInfo.m_strMacAddress, 
					                                  ts.NetInfo.GetAddress(ADDRESS_TYPE.request), 
					                                  (int)ts.NetInfo.GetPort(ADDRESS_TYPE.transaction), 
					                                  ts.Uuid, 
					                                  ts.ParentUuid, 
					                                  ts.Name, 
					                                  ts.Description,
					                                  Status, 
					                                  Capability);
				}
			}
			
			catch (Exception e)
			{
                LogManager.OutputDebugString(DEBUG_DISPLAY.ALARM, SUB_LOG_TYPE.ERROR, "[TRANSACTIONSERVERADAPTER] Exception in Do Convert of TransactionServer Adapter");
				// ModelAdapter.GetSsmUnit catches this and returns null.
				throw e;
			}
			
			return result;
		}
	}
}
