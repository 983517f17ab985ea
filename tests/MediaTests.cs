/*
 * Checks that the composed MediaAdaptor turns a recorder MediaObj into SsmMedia. The frame's
 * fields are mapped to the Ssm enums, and its recorder-local time is shifted to UTC by the time
 * zone of the camera's parent recorder, which is looked up in the DataCenter cache.
 */
using System;
using System.Collections.Generic;
using Alredor.Ssm.Common.Types.Media;
using Alredor.Ssm.Runtime.Util.MediaAdaptors;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Control;
using Xunit;

namespace Alredor.Ssm.Runtime.Util.Tests
{
    public class MediaTests
    {
        /// <summary>
        /// Each test gets a fresh Adapters, but DataCenter.GetInstance returns one shared cache, so
        /// channels added here stay for later tests. New Guids keep them from clashing.
        /// </summary>
        private readonly MediaAdaptor media = new Adapters().Media;

        [Fact]
        public void ConvertsVideoAndAudioFramesToUtc()
        {
            Recorder recorder = new Recorder { Uuid = Guid.NewGuid(), m_TimeZone = new DeviceTimeZone { m_UtcOffset = TimeSpan.FromHours(9) } };
            Camera camera = new Camera { Uuid = Guid.NewGuid(), ParentUuid = recorder.Uuid };
            DataCenter.GetInstance().AddChannel(recorder);
            DataCenter.GetInstance().AddChannel(camera);
            // At UTC+9, local 18:30 becomes 18:30 − 9 h = 09:30 UTC.
            DateTime local = new DateTime(2026, 12, 10, 18, 30, 0);

            MediaObj video = new MediaObj { m_Uuid = camera.Uuid, m_nMediaID = 4 };
            video.m_lstFrame.Add(new CommonLib.VideoFrame { m_btFrame = new byte[] { 1, 2 }, m_nFrameType = CommonLib.FRAME_TYPE.FT_P_FRAME,
                                                            m_nCodecType = CommonLib.CODEC_TYPE.CD_AVC1, m_nWidth = 1920, m_nHeight = 1080,
                                                            m_tRecTime = local, m_nTimeStamp = 900, m_nSequence = 5 });
            SsmMedia ssmVideo = media.GetSsmMedia(video);
            Assert.Equal((camera.Uuid, 4), (ssmVideo.CameraID, ssmVideo.MediaID));
            Alredor.Ssm.Common.Types.Media.VideoFrame frame = Assert.IsType<Alredor.Ssm.Common.Types.Media.VideoFrame>(ssmVideo.Frame);
            Assert.Equal(new byte[] { 1, 2 }, frame.Frame);
            // CD_AVC1 is expected as CODEC_TYPE_H264 and FT_P_FRAME as FRAME_TYPE_P. 900L makes
            // that tuple element a long, matching TimeStamp.
            Assert.Equal((Alredor.Ssm.Common.Types.FRAME_TYPE.FRAME_TYPE_P, Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_H264, 1920, 1080, 900L, 5),
                         (frame.FrameType, frame.CodecType, frame.Width, frame.Height, frame.TimeStamp, frame.Sequence));
            Assert.Equal(new DateTime(2026, 12, 10, 9, 30, 0, DateTimeKind.Utc), frame.Time);
            // DateTime equality ignores Kind, so Kind Utc needs its own check.
            Assert.Equal(DateTimeKind.Utc, frame.Time.Kind);

            MediaObj audio = new MediaObj { m_Uuid = camera.Uuid, m_nMediaID = 6 };
            audio.m_lstFrame.Add(new CommonLib.AudioFrame { m_nCodecType = CommonLib.CODEC_TYPE.CD_G711A, m_tRecTime = local,
                                                            m_nBits = 16, m_nChannel = 2, m_nSampling = 8000 });
            Alredor.Ssm.Common.Types.Media.AudioFrame sound = Assert.IsType<Alredor.Ssm.Common.Types.Media.AudioFrame>(media.GetSsmMedia(audio).Frame);
            // The audio frame has the same local 18:30, so its Time must equal the video's 09:30
            // UTC.
            Assert.Equal((Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_TYPE_G711, 16, 2, 8000, frame.Time),
                         (sound.CodecType, sound.Bits, sound.Channel, sound.Sampling, sound.Time));

            // A failed conversion passes on its cause: a codec with no mapping, a camera with no recorder.
            ((CommonLib.VideoFrame)video.m_lstFrame[0]).m_nCodecType = CommonLib.CODEC_TYPE.CODEC_RTSP_H264_T;
            // Only the codec changed, so the recorder is still found and the KeyNotFoundException
            // comes from the codec map. The ?. turns a shallower chain into a failed IsType
            // instead of a crash in the test.
            Assert.IsType<KeyNotFoundException>(Assert.ThrowsAny<Exception>(() => media.GetSsmMedia(video)).InnerException?.InnerException);
            audio.m_Uuid = Guid.NewGuid();
            // The audio codec maps, but a fresh Guid has no cached parent recorder, so this
            // failure comes from the missing recorder, wrapped twice like the codec one.
            Assert.IsType<NullReferenceException>(Assert.ThrowsAny<Exception>(() => media.GetSsmMedia(audio)).InnerException?.InnerException);
        }

        [Fact]
        public void NoFrameGivesNull()
        {
            Assert.Null(media.GetSsmMedia(new MediaObj()));
            Assert.Null(media.GetSsmMedia(null));
        }
    }
}
