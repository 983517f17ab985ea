/*
 * Mutable containers for converted media. SsmMedia ties one MediaFrame to a camera ID and a media
 * ID, and the frame is either a VideoFrame carrying picture size and frame type or an AudioFrame
 * carrying sample format. Readers cast Frame to the subtype they expect.
 */
using System;

namespace Alredor.Ssm.Common.Types.Media
{
    public class SsmMedia
    {
        public Guid CameraID { get; set; }
        public int MediaID { get; set; }
        public MediaFrame Frame { get; set; }
    }

    public abstract class MediaFrame
    {
        public byte[] Frame { get; set; }
        public CODEC_TYPE CodecType { get; set; }
        public DateTime Time { get; set; }
        public long TimeStamp { get; set; }
        public int Sequence { get; set; }
    }

    public class VideoFrame : MediaFrame
    {
        public FRAME_TYPE FrameType { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class AudioFrame : MediaFrame
    {
        public int Bits { get; set; }
        public int Channel { get; set; }
        public int Sampling { get; set; }
    }
}
