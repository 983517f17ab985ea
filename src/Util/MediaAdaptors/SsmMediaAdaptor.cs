/*
 * Defines the base converter from raw MediaObj frames to SsmMedia, along with its audio subclass.
 * Convert checks that the object is non-null, has at least one frame, and that the first frame's
 * media type equals supportingMediaType, then calls DoConvert. DoConvert copies that first frame
 * into an SSM frame, translating the codec through CodecTypeMap and the recording time through the
 * parent recorder's time zone offset. InheritedExport makes each concrete subclass discoverable by
 * MediaAdaptor's ImportMany.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Codecs;
using Alredor.Ssm.Common.Types.Media;

namespace Alredor.Ssm.Runtime.Util.MediaAdaptors
{
    using CommonLib;
    using CommonLib.Channels;
    using CommonLib.Control;
    using LogLib;
    using MEDIA_TYPE = CommonLib.MEDIA_TYPE;
    using FRAME_TYPE = CommonLib.FRAME_TYPE;
    using CODEC_TYPE = CommonLib.CODEC_TYPE;
    using SensorDataType = Alredor.Ssm.Common.Types.SensorDataType;

    /// <summary>
    /// Every concrete subclass is exported under the SsmMediaAdaptor contract that MediaAdaptor
    /// imports.
    /// </summary>
    [InheritedExport]
    internal abstract class SsmMediaAdaptor
    {
        protected DataCenter m_DataCenter = DataCenter.GetInstance();
        /// <summary>
        /// Left at its default value here; each subclass constructor sets the one media type it
        /// handles.
        /// </summary>
        protected MEDIA_TYPE supportingMediaType;
        /// <summary>
        /// Maps CommonLib codec ids to the SSM codec enum. Several source codecs collapse to one
        /// target: CD_AVC1, CD_X264, CD_H264 and CD_DIVX all become CODEC_TYPE_H264, and the
        /// container-like or raw ids become CODEC_TYPE_UNKNOWN.
        /// </summary>
        protected IDictionary<CODEC_TYPE, Alredor.Ssm.Common.Types.CODEC_TYPE> CodecTypeMap;

        public SsmMediaAdaptor()
        {
            // A codec id missing from this table makes the lookup in DoConvert throw
            // KeyNotFoundException, which DoConvert wraps.
            CodecTypeMap = new Dictionary<CODEC_TYPE, Alredor.Ssm.Common.Types.CODEC_TYPE>
            {
                { CODEC_TYPE.CD_UNKNOWN, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_UNKNOWN },
                { CODEC_TYPE.CD_DUMMY, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_UNKNOWN },
                { CODEC_TYPE.CD_DIGITALINPUT, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_UNKNOWN },
                { CODEC_TYPE.CD_METADATA_STRUCT, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_UNKNOWN },
                { CODEC_TYPE.CD_YUV, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_UNKNOWN },
                { CODEC_TYPE.CD_AVC1, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_H264 },
                { CODEC_TYPE.CD_X264, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_H264 },
                { CODEC_TYPE.CD_H264, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_H264 },
                { CODEC_TYPE.CD_DIVX, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_H264 },
                { CODEC_TYPE.CD_H265, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_H265 },
                { CODEC_TYPE.CD_MJPG, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_MJPG },
                { CODEC_TYPE.CD_QSVC, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_QSVC },
                { CODEC_TYPE.CD_QSVC2, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_QSVC },
                { CODEC_TYPE.CD_QSVC3, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_QSVC },
                { CODEC_TYPE.CD_QSVC4, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_QSVC },
                { CODEC_TYPE.CD_MPEG4, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_MPEG4 },
                { CODEC_TYPE.CD_WVC1, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_WVC1 },
                { CODEC_TYPE.CD_DIGITALINPUT2, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_DIGITALINPUT },
                { CODEC_TYPE.CD_G711U, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_G711 },
                { CODEC_TYPE.CD_G711A, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_G711 },
                { CODEC_TYPE.CD_G726_16, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_G726 },
                { CODEC_TYPE.CD_G726_24, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_G726 },
                { CODEC_TYPE.CD_G726_32, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_G726 },
                { CODEC_TYPE.CD_G726_40, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_G726 },
                { CODEC_TYPE.CD_AAC, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_AAC },
                { CODEC_TYPE.CD_AAC2, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_AAC }
            };
        }

        /// <summary>
        /// The order of checks matters. The empty-frame check must come before CanConvert, because
        /// CanConvert reads m_lstFrame[0].
        /// </summary>
        public SsmMedia Convert(MediaObj obj)
        {
            if (null == obj)
            {
                throw new ArgumentNullException();
            }
            
            if (obj.m_lstFrame.Count == 0)
            {
                throw new ArgumentException("There is no frame in media object!");
            }
            

            if (!CanConvert(obj.m_lstFrame[0].nMediaType))
            {
                throw new InvalidOperationException("This adapter can't convert the sent event!");
            }
            
            return DoConvert(obj);
        }

        /// <summary>
        /// Plain equality against the single media type set by the subclass; override it to accept
        /// more than one type.
        /// </summary>
        public virtual bool CanConvert(MEDIA_TYPE medType)
        {
            return this.supportingMediaType == medType;
        }

        protected abstract SsmMedia DoConvert(MediaObj medObj);
    }

    internal class AudioFrameAdaptor : SsmMediaAdaptor
    {
        public AudioFrameAdaptor()
        {
            supportingMediaType = MEDIA_TYPE.MT_AUDIO;
        }

        protected override SsmMedia DoConvert(MediaObj medObj)
        {
            try
            {
                Alredor.Ssm.Common.Types.Media.AudioFrame ssmframe = new Alredor.Ssm.Common.Types.Media.AudioFrame();
                // `as` yields null if the first frame is not a CommonLib.AudioFrame. The next line
                // then throws NullReferenceException, which the catch wraps.
                CommonLib.AudioFrame rawFrame = medObj.m_lstFrame[0] as CommonLib.AudioFrame;
                ssmframe.Frame = rawFrame.m_btFrame;
                // For example, CD_G711A and CD_G711U both become CODEC_TYPE_G711.
                ssmframe.CodecType = CodecTypeMap[rawFrame.m_nCodecType];
                // The time zone comes from the camera's parent channel, cast to Recorder.
                // BaseUtcOffset excludes daylight saving and is converted to whole seconds, so
                // UTC+9 gives 32400. A parent that is not a Recorder throws InvalidCastException.
                ssmframe.Time = CommUtil.ConvertSystemTimeToUTCDateTime(rawFrame.m_tRecTime, (int)(((Recorder)m_DataCenter.GetParentChannel(medObj.m_Uuid)).m_TimeZone.GetTimeZoneInfo().BaseUtcOffset.TotalSeconds));
                ssmframe.TimeStamp = rawFrame.m_nTimeStamp;
                ssmframe.Sequence = rawFrame.m_nSequence;
                ssmframe.Bits = rawFrame.m_nBits;
                ssmframe.Channel = rawFrame.m_nChannel;
                ssmframe.Sampling = rawFrame.m_nSampling;

                // Only the first frame is converted, even when m_lstFrame holds more than one.
                SsmMedia media = new SsmMedia();
                media.CameraID = medObj.m_Uuid;
                media.MediaID = medObj.m_nMediaID;
                media.Frame = ssmframe;
                return media;
            }
            catch (Exception err)
            {
                throw new System.Exception("Exception in Convertion of VideoFrameAdaptor", err);
            }
        }
    }
}
