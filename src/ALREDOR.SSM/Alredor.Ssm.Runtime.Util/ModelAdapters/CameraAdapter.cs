/*
 * Converts a CommonLib Camera channel object into an SsmCamera unit for the SSM model. The
 * constructor registers Camera as the handled type and builds a lookup that folds CommonLib codec
 * values onto the smaller SSM codec set. DoConvert copies the camera's fields across. It falls
 * back to Unknown and None for status and capability values the enums do not define, and derives
 * an autofocus flag from the disabled state and the capability bits. Failures are logged and yield
 * null rather than an exception.
 */
using System;
using CommonLib;
using Alredor.Ssm.Common.Types;
using Alredor.Ssm.Common.Types.Units;
using CommonLib.Channels;
using System.Collections.Generic;
using CommonLib.Channels.Entities;
using LogLib;

namespace Alredor.Ssm.Runtime.Util.ModelAdapters
{
	public class CameraAdapter : SsmModelAdapter
	{
		/// <summary>
		/// Many-to-one: several CommonLib codecs share one SSM codec, e.g. CODEC_JPEG,
		/// CODEC_WAVELET and CODEC_MOTION_JPEG all become CODEC_MPEG4, so the map cannot be
		/// inverted. Codecs absent from the table have no entry here.
		/// </summary>
		protected IDictionary<CommonLib.CODEC_TYPE, Alredor.Ssm.Common.Types.CODEC_TYPE> CodecTypeMap;
		
		public CameraAdapter ()
		{
			// Ties this adapter to the Camera channel type; ModelAdapter picks an adapter by
			// passing the object's runtime type to CanConvert.
			this.adapterType = typeof(CommonLib.Channels.Camera);
			this.CodecTypeMap = new Dictionary<CommonLib.CODEC_TYPE, Alredor.Ssm.Common.Types.CODEC_TYPE>() {
				{ CommonLib.CODEC_TYPE.CODEC_MPEG4,					Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_MPEG4},
				{ CommonLib.CODEC_TYPE.CODEC_JPEG,					Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_MPEG4},
				{ CommonLib.CODEC_TYPE.CODEC_ALREDOR_LOSSLESS,			Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_MPEG4},
				{ CommonLib.CODEC_TYPE.CODEC_MOTION_JPEG,			Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_MPEG4},
				{ CommonLib.CODEC_TYPE.CODEC_WAVELET,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_MPEG4},
				{ CommonLib.CODEC_TYPE.CODEC_MPEG4_2,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP},
				{ CommonLib.CODEC_TYPE.CODEC_WAVELET_2,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP},
				{ CommonLib.CODEC_TYPE.CODEC_WAVELET_WINDOW,		Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP},
				{ CommonLib.CODEC_TYPE.CODEC_ACS_WAVELET,			Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP},
				{ CommonLib.CODEC_TYPE.CODEC_ACS_WAVELET_WINDOW,	Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP},
				{ CommonLib.CODEC_TYPE.CODEC_WAVELET_2_3,			Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP_H264},
				{ CommonLib.CODEC_TYPE.CODEC_ALREDOR_LOSSLESS_2,		Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP_H264},
				{ CommonLib.CODEC_TYPE.CODEC_MPEG4_3,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP_H264},
				{ CommonLib.CODEC_TYPE.CODEC_ACS_ALREDOR_LOSSLESS,		Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP_H264},
				{ CommonLib.CODEC_TYPE.CODEC_WAVELET_WINDOW_3,		Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP_H264},
				{ CommonLib.CODEC_TYPE.CODEC_RTSP,					Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSP},
				{ CommonLib.CODEC_TYPE.CODEC_MPEG4_T,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_CPY_M4T},
				{ CommonLib.CODEC_TYPE.CODEC_MJPEG_T,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_CPY_MJT},
				{ CommonLib.CODEC_TYPE.CODEC_WAVELET_T,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_CPY_WVT},
				{ CommonLib.CODEC_TYPE.CODEC_ACS_WAVELET_WINDOW_T,	Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_CPY_WVT},
				{ CommonLib.CODEC_TYPE.CODEC_RTSP_T,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSPT},
				{ CommonLib.CODEC_TYPE.CODEC_RTSP_WAVELET,			Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSPT},
				{ CommonLib.CODEC_TYPE.CODEC_RTSP_H264_T,			Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSPT},
				{ CommonLib.CODEC_TYPE.CODEC_MPEG4_3_T,				Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_RTSPT},
				{ CommonLib.CODEC_TYPE.CODEC_MJPEG,					Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_MJPG},
				{ CommonLib.CODEC_TYPE.CODEC_MJPEG_OTHER,			Alredor.Ssm.Common.Types.CODEC_TYPE.CODEC_MJPG}
			};
		}
		
		/// <summary>
		/// Returns null when unit is not a Camera. PtzInstallType and PtzCapType are plain integer
		/// casts, so unlike Status an out-of-range number is kept as is rather than replaced.
		/// </summary>
		override protected SsmUnit DoConvert(CommonLib.BaseObj unit)
		{
			SsmCamera result = null;

			try
			{
				var camera = unit as CommonLib.Channels.Camera;
				if (camera != null)
				{										
					// Unit.Status
					var Status = ENTITY_STATUS.Unknown;
					// An undefined status number becomes Unknown rather than being carried into
					// the unit.
					if (Enum.IsDefined(typeof(ENTITY_STATUS), camera.Status))
						Status = camera.Status;
					
					// Unit.Capability
					var Capability = ENTITY_CAPABILITY.None;
					// Enum.IsDefined only accepts values declared as single members, so if a
					// capability holds two flags OR-ed together it is not defined and Capability
					// stays None even though the bits are set.
					if (Enum.IsDefined(typeof(ENTITY_CAPABILITY), camera.Capability))
						Capability = camera.Capability;

                    var CameraName = camera.Name2;
					var PtzAngle = camera.m_fAngle;
					
					// Camera.PtzInstallType
					var PtzInstallType = (PTZ_INSTALL_TYPE)camera.m_nInstType;
				
					var VideoEnabled = camera.m_bVideoOn;
					var AudioEnabled = camera.m_bAudioOn;
					var CamMasked = camera.m_bCovert;
					
					// Camera.PtzCapType
					var PtzCapType = (PTZ_CAP_TYPE)camera.m_nPtzCap;
						
					//adding unit support
                    int UnitSupport = camera.m_nUnitSupport;

                		//// autofocus enabled ////
						var AutoFocusEnabled =  false;
						// Reads the raw camera.Capability, not the checked Capability above, so a
						// combined value such as AUTO_FOCUS plus another flag still enables
						// autofocus while Capability itself may have become None; a disabled
						// camera never reports autofocus.
						if((!camera.Disable) && ((camera.Capability & ENTITY_CAPABILITY.AUTO_FOCUS) == ENTITY_CAPABILITY.AUTO_FOCUS))
						{	
							AutoFocusEnabled = true;
						}
					// Name2 is passed as the camera name, while Name is passed separately with the
					// common unit fields.
					result = new SsmCamera(CameraName, PtzAngle, PtzInstallType, VideoEnabled, AudioEnabled, CamMasked, PtzCapType, AutoFocusEnabled, camera.ChannelSubType, camera.Uuid, camera.ParentUuid, camera.Name, camera.Description, Status, Capability, UnitSupport);
				}
			}
			catch (Exception)
			{
                    // The exception is swallowed, so the caller gets null from the return below.
                    LogManager.OutputDebugString(DEBUG_DISPLAY.ALARM, SUB_LOG_TYPE.ERROR, "[ALARM ADAPTER] Exception in Do Convert of Camera Adapter");

			}
			
			return result;
		}
	}
}
