/*
 * Converts video MediaObj frames to SSM VideoFrame media through the SsmMediaAdaptor pipeline. It
 * adds a frame type table next to the inherited codec table and otherwise follows the same steps
 * as the audio adaptor, while also copying width and height.
 */
using System;
using System.Collections.Generic;
using Alredor.Ssm.Common.Types.Media;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;

using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Codecs;

namespace Alredor.Ssm.Runtime.Util.MediaAdaptors
{
    using MEDIA_TYPE = CommonLib.MEDIA_TYPE;
    using FRAME_TYPE = CommonLib.FRAME_TYPE;
    using CODEC_TYPE = CommonLib.CODEC_TYPE;
    using SensorDataType = Alredor.Ssm.Common.Types.SensorDataType;
    internal class VideoFrameAdaptor : SsmMediaAdaptor
    {
        /// <summary>
        /// Maps CommonLib frame types to SSM frame types. A frame type missing from this table
        /// throws KeyNotFoundException in DoConvert.
        /// </summary>
        protected IDictionary<FRAME_TYPE, Alredor.Ssm.Common.Types.FRAME_TYPE> FrameTypeMap;

        public VideoFrameAdaptor()
        {
            FrameTypeMap = new Dictionary<FRAME_TYPE, Alredor.Ssm.Common.Types.FRAME_TYPE>
            {
                { FRAME_TYPE.FT_UNKNOWN, Alredor.Ssm.Common.Types.FRAME_TYPE.FRAME_TYPE_I },
                { FRAME_TYPE.FT_IDR_FRAME, Alredor.Ssm.Common.Types.FRAME_TYPE.FRAME_TYPE_I },
                { FRAME_TYPE.FT_I_FRAME, Alredor.Ssm.Common.Types.FRAME_TYPE.FRAME_TYPE_I },
                { FRAME_TYPE.FT_P_FRAME, Alredor.Ssm.Common.Types.FRAME_TYPE.FRAME_TYPE_P },
                { FRAME_TYPE.FT_B_FRAME, Alredor.Ssm.Common.Types.FRAME_TYPE.FRAME_TYPE_B },
                
            };
            // Makes CanConvert accept only MT_VIDEO, so MediaAdaptor routes video objects here.
            supportingMediaType = MEDIA_TYPE.MT_VIDEO;
        }

        protected override SsmMedia DoConvert(MediaObj medObj)
        {
            try
            {
                Alredor.Ssm.Common.Types.Media.VideoFrame ssmframe = new Alredor.Ssm.Common.Types.Media.VideoFrame();
                // A first frame that is not a CommonLib.VideoFrame becomes null here, and the next
                // line then throws, which is wrapped below.
                CommonLib.VideoFrame rawFrame = medObj.m_lstFrame[0] as CommonLib.VideoFrame;
                ssmframe.Frame = rawFrame.m_btFrame;
                ssmframe.FrameType = FrameTypeMap[rawFrame.m_nFrameType];
                ssmframe.CodecType = CodecTypeMap[rawFrame.m_nCodecType];
                ssmframe.Width = rawFrame.m_nWidth;
                ssmframe.Height = rawFrame.m_nHeight;
                // Uses the same recorder time zone lookup as the audio adaptor: the parent
                // channel's base UTC offset in whole seconds, ignoring daylight saving.
                ssmframe.Time = CommUtil.ConvertSystemTimeToUTCDateTime(rawFrame.m_tRecTime, (int)(((Recorder)m_DataCenter.GetParentChannel(medObj.m_Uuid)).m_TimeZone.GetTimeZoneInfo().BaseUtcOffset.TotalSeconds));
                ssmframe.TimeStamp = rawFrame.m_nTimeStamp;
                ssmframe.Sequence = rawFrame.m_nSequence;

                SsmMedia media = new SsmMedia();
                media.CameraID = medObj.m_Uuid;
                media.MediaID = medObj.m_nMediaID;
                media.Frame = ssmframe;
                return media;
            }
            catch (Exception err)
            {
                // Wraps the failure and keeps the original as the inner exception.
                throw new System.Exception("Exception in Convertion of VideoFrameAdaptor", err);
            }
        }
    }
}
