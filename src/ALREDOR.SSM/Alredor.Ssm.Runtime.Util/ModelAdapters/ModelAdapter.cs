/*
 * Shared MEF export that chooses among every imported SsmModelAdapter to turn a CommonLib object
 * into an SsmUnit.
 */
using System;
using CommonLib;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Events;
using Alredor.Ssm.Common.Types.Units;
using CommonLib.Channels;
using LogLib;
using CommonLib.Alarms;
using CommonLib.Events;

namespace Alredor.Ssm.Runtime.Util.ModelAdapters
{
	[Export]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class ModelAdapter
	{
		/// <summary>
		/// Filled by MEF composition; each Lazy creates its adapter on the first access of Value.
		/// </summary>
		[ImportMany(typeof(SsmModelAdapter), AllowRecomposition = false)]
		private List<Lazy<SsmModelAdapter>> adapterList;
		

		public SsmUnit GetSsmUnit(BaseObj obj)
		{
            try
            {
                if (adapterList != null)
                {
                    foreach (var adapter in adapterList)
                    {
                        // The first adapter in list order whose CanConvert accepts the runtime
                        // type wins; later matches are not tried.
                        if (adapter.Value.CanConvert(obj.GetType()))
                            return adapter.Value.Convert(obj);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when the list is null, no adapter matches, or any exception occurs,
            // including a null obj failing at GetType.
            return null;
		}
	}
}
