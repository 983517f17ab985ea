/*
 * Chooses the right media converter for a raw MediaObj. MEF fills adapterList with every exported
 * SsmMediaAdaptor, and GetSsmMedia returns the result of the first adapter whose CanConvert
 * accepts the media type of the object's first frame. It returns null if there is no match, no
 * frames, no object, or no import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Media;
using System.ComponentModel.Composition.Hosting;

namespace Alredor.Ssm.Runtime.Util.MediaAdaptors
{
    using CommonLib;
    using LogLib;

    /// <summary>
    /// Shared creation policy gives one MediaAdaptor instance per composition container.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)] 
    public class MediaAdaptor
    {
        /// <summary>
        /// Lazy defers creating each adapter until its Value is first read.
        /// AllowRecomposition=false fixes the list after the first composition.
        /// </summary>
        [ImportMany(typeof(SsmMediaAdaptor), AllowRecomposition = false)]
        private List<Lazy<SsmMediaAdaptor>> adapterList;
        
        public SsmMedia GetSsmMedia(MediaObj obj)
        {
            try
            {
                if (obj != null && obj.m_lstFrame.Count > 0 && adapterList != null)
                {
                    foreach (var adapter in adapterList)
                    {
                        // Only the first frame's media type decides the match, and list order
                        // decides which adapter wins when more than one accepts it.
                        if (adapter.Value.CanConvert(obj.m_lstFrame[0].nMediaType))
                        {
                            return adapter.Value.Convert(obj);
                        }
                    }
                }
                return null;
            }
            catch (Exception err)
            {
                // Wraps any failure, keeping the original as the inner exception.
                throw new System.Exception("[EventAdapter]Execption in Event Adapter GetSsmEvent", err);
            }
        }
    }
}
