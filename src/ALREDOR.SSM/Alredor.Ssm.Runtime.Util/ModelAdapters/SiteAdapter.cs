/*
 * Converts a CommonLib Site into an SsmSite, adding a flat list of parent/child unit assignments
 * read from the site's table in the data center. Undefined status and capability values become
 * Unknown and None, and failures are logged and rethrown.
 */
using System;
using CommonLib;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Units;
using System.Collections.Generic;
using LogLib;
using CommonLib.Channels.SiteTable;

namespace Alredor.Ssm.Runtime.Util.ModelAdapters
{
	public class SiteAdapter : SsmModelAdapter
	{
		public SiteAdapter ()
		{
			this.adapterType = typeof(CommonLib.Site);
		}
		
		override protected SsmUnit DoConvert(CommonLib.BaseObj unit)
		{
			SsmSite result = null;
			
			try
			{
				var site = unit as CommonLib.Site;
				if (site != null)
				{
					// Unit.Status
					var Status = ENTITY_STATUS.Unknown;
					if (Enum.IsDefined(typeof(ENTITY_STATUS), site.Status))
						Status = site.Status;
					
					// Unit.Capability
					var Capability = ENTITY_CAPABILITY.None;
					if (Enum.IsDefined(typeof(ENTITY_CAPABILITY), site.Capability))
						Capability = site.Capability;
					
					// SsmSite.UnitAssignList
					var UnitAssignList = new List<SsmSite.UnitAssignInfo>();
					// dataCenter comes from the base adapter; a null table or List throws into the
					// catch below.
					var siteTable = dataCenter.GetSiteTable(site.Uuid);
					foreach(var channelNode in siteTable.List)
					{
						// One entry per channel node, in table order, keeping only the node's own
						// UUID and its parent's.
						var info = new SsmSite.UnitAssignInfo();
						info.ParentUID = channelNode.m_LParentUuid;
						info.UID = channelNode.m_Uuid;
						UnitAssignList.Add(info);
					}

					result = new SsmSite(UnitAssignList, site.Uuid, site.ParentUuid, site.Name, site.Description, Status, Capability);
				}
			}
			
			catch (Exception e)
			{
                LogManager.OutputDebugString(DEBUG_DISPLAY.ALARM, SUB_LOG_TYPE.ERROR, "[SITEADAPTER] Exception in Do Convert of Site Adapter");
               throw e;
			}
			
			return result;
		}
	}
}
