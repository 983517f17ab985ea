/*
 * Builds a three-level device tree of site, recorder and camera, registers each node with the
 * DataCenter singleton, wires the model, event and media adapters through a Composer, then
 * converts one object of each kind and prints the results. Each node's ParentUuid points at the
 * node created just before it, so the camera sits under the recorder and the recorder under the
 * site. As written, the tree is filled and the adapters are composed before any conversion call is
 * made.
 */
using System;
using Alredor.Ssm.Common.Types.Events;
using Alredor.Ssm.Common.Types.Media;
using Alredor.Ssm.Common.Types.Units;
using Alredor.Ssm.Runtime.Util.Composition;
using Alredor.Ssm.Runtime.Util.EventAdapters;
using Alredor.Ssm.Runtime.Util.MediaAdaptors;
using Alredor.Ssm.Runtime.Util.ModelAdapters;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Control;

// The host's part: fill the device tree, compose the adapters from this program's folder, convert.
Site site = new Site { Uuid = Guid.NewGuid(), Name = "HQ" };
Recorder recorder = new Recorder { Uuid = Guid.NewGuid(), ParentUuid = site.Uuid, Name = "recorder", Name2 = "NVR-1",
                                   m_TimeZone = new DeviceTimeZone { m_UtcOffset = TimeSpan.FromHours(9) } };
recorder.NetInfo.SetAddress(ADDRESS_TYPE.request, "nvr-1.local", 8016);
Camera camera = new Camera { Uuid = Guid.NewGuid(), ParentUuid = recorder.Uuid, Name = "camera", Name2 = "Lobby", m_bVideoOn = true };
DataCenter.GetInstance().AddChannel(site);
DataCenter.GetInstance().AddChannel(recorder);
DataCenter.GetInstance().AddChannel(camera);

ModelAdapter model = new ModelAdapter();
EventAdapter events = new EventAdapter();
MediaAdaptor media = new MediaAdaptor();
Composer composer = new Composer();
composer.AddDirectory(AppContext.BaseDirectory, false);
composer.Compose(model, events, media);

// The explicit casts assume the model adapter returns the matching subtype for each host object.
// If it returns a different SsmUnit subtype, the cast throws InvalidCastException.
SsmDevice device = (SsmDevice)model.GetSsmUnit(recorder);
Console.WriteLine("Recorder: {0} at {1}:{2}, UTC offset {3}", device.DeviceName, device.Address, device.Port, device.TimeZone.BaseUtcOffset);
SsmCamera ssmCamera = (SsmCamera)model.GetSsmUnit(camera);
Console.WriteLine("Camera: {0} under {1}, video {2}", ssmCamera.CameraName, ssmCamera.ParentUuid, ssmCamera.VideoEnabled);
SsmSite ssmSite = (SsmSite)model.GetSsmUnit(site);
foreach (SsmSite.UnitAssignInfo info in ssmSite.UnitAssignList)
{
    Console.WriteLine("Site {0}: unit {1} under {2}", ssmSite.Name, info.UID, info.ParentUID);
}

// GetType().Name in the output shows which SsmEvent subclass the adapter picked for this SETUP
// event.
SsmEvent ssmEvent = events.GetSsmEvent(new EventObj { m_nCommand = CommonLib.EVENT_TYPE.SETUP, m_Uuid = camera.Uuid, m_nLogID = 1 });
Console.WriteLine("Event: {0} {1} of {2}, {3}", ssmEvent.GetType().Name, ssmEvent.Type, ssmEvent.Uuid, ssmEvent.Status);

MediaObj frame = new MediaObj { m_Uuid = camera.Uuid, m_nMediaID = 1 };
frame.m_lstFrame.Add(new CommonLib.VideoFrame { m_btFrame = new byte[1024], m_nFrameType = CommonLib.FRAME_TYPE.FT_I_FRAME,
                                                m_nCodecType = CommonLib.CODEC_TYPE.CD_H264, m_nWidth = 1920, m_nHeight = 1080,
                                                m_tRecTime = new DateTime(2026, 12, 10, 18, 30, 0) });
// SsmMedia carries a single Frame even though the MediaObj holds a list. The cast throws if that
// frame is not a VideoFrame, for example if it is an AudioFrame.
Alredor.Ssm.Common.Types.Media.VideoFrame video = (Alredor.Ssm.Common.Types.Media.VideoFrame)media.GetSsmMedia(frame).Frame;
// The u format specifier writes the DateTime as stored, with a trailing Z, and converts nothing
// itself. Whether the printed hour differs from 18:30 therefore depends only on what the media
// adapter put in Time.
Console.WriteLine("Video: {0} {1} {2}x{3}, {4} bytes, recorded 18:30 local = {5:u}", video.FrameType, video.CodecType,
                  video.Width, video.Height, video.Frame.Length, video.Time);
