/*
 * Checks that the composed ModelAdapter turns recorder channels into Ssm units, with fields
 * renamed or derived. A site lists the parent and child pairs of the channels below it in the
 * DataCenter. Anything no adapter converts gives null.
 */
using System;
using System.Linq;
using Alredor.Ssm.Common.Types.Units;
using Alredor.Ssm.Runtime.Util.ModelAdapters;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Control;
using Xunit;

namespace Alredor.Ssm.Runtime.Util.Tests
{
    public class UnitTests
    {
        private readonly ModelAdapter model = new Adapters().Model;

        [Fact]
        public void ConvertsCameraRecorderAndSiteWithItsChannels()
        {
            // These three go into the shared DataCenter because the site's assign list is built
            // from it. New Guids keep other tests' channels out, since only channels whose parent
            // chain reaches this site are listed.
            Site site = new Site { Uuid = Guid.NewGuid(), Name = "HQ" };
            Recorder recorder = new Recorder { Uuid = Guid.NewGuid(), ParentUuid = site.Uuid, Name2 = "NVR-1", Disable = true,
                                               m_TimeZone = new DeviceTimeZone { m_UtcOffset = TimeSpan.FromHours(9) } };
            recorder.NetInfo.m_strMacAddress = "00:1A:2B:3C:4D:5E";
            recorder.NetInfo.m_strVersion = "4.2";
            recorder.NetInfo.SetAddress(ADDRESS_TYPE.request, "nvr-1.local", 8016);
            // Name2 is expected as CameraName and Name as Name. m_bAudioOn is left false and
            // m_bCovert is set, so AudioEnabled is false and CamMasked is true.
            Camera camera = new Camera { Uuid = Guid.NewGuid(), ParentUuid = recorder.Uuid, Name = "cam", Name2 = "Lobby",
                                         m_fAngle = 45f, m_bVideoOn = true, m_bCovert = true, m_nUnitSupport = 3,
                                         Capability = ENTITY_CAPABILITY.AUTO_FOCUS, Status = ENTITY_STATUS.USER_RETRIGGER };
            DataCenter.GetInstance().AddChannel(site);
            DataCenter.GetInstance().AddChannel(recorder);
            DataCenter.GetInstance().AddChannel(camera);

            SsmCamera ssmCamera = Assert.IsType<SsmCamera>(model.GetSsmUnit(camera));
            // AutoFocusEnabled is true because the camera has AUTO_FOCUS and Disable is left
            // false.
            Assert.Equal(("Lobby", 45f, true, false, true, true, 3), (ssmCamera.CameraName, ssmCamera.PtzAngle, ssmCamera.VideoEnabled,
                         ssmCamera.AudioEnabled, ssmCamera.CamMasked, ssmCamera.AutoFocusEnabled, ssmCamera.UnitSupport));
            Assert.Equal((camera.Uuid, recorder.Uuid, "cam", ENTITY_STATUS.USER_RETRIGGER, ENTITY_CAPABILITY.AUTO_FOCUS),
                         (ssmCamera.Uuid, ssmCamera.ParentUuid, ssmCamera.Name, ssmCamera.Status, ssmCamera.Capability));

            SsmDevice device = Assert.IsType<SsmDevice>(model.GetSsmUnit(recorder));
            // Address and Port come from the request entry set above. The 9 h offset passes
            // through the recorder's DeviceTimeZone as BaseUtcOffset.
            Assert.Equal(("NVR-1", "00:1A:2B:3C:4D:5E", "nvr-1.local", 8016, true, "4.2", TimeSpan.FromHours(9)),
                         (device.DeviceName, device.MacAddress, device.Address, device.Port, device.Disable, device.Version, device.TimeZone.BaseUtcOffset));

            SsmSite ssmSite = Assert.IsType<SsmSite>(model.GetSsmUnit(site));
            // The pairs are (parent, child): the recorder under the site and the camera under the
            // recorder, with the site itself not listed. Both sides are sorted by child Uuid
            // because the cache is a ConcurrentDictionary, whose order is not fixed.
            Assert.Equal(new[] { (site.Uuid, recorder.Uuid), (recorder.Uuid, camera.Uuid) }.OrderBy(p => p.Item2),
                         ssmSite.UnitAssignList.Select(i => (i.ParentUID, i.UID)).OrderBy(p => p.Item2));
        }

        [Fact]
        public void RulesOfTheUnitAdapters()
        {
            // Auto focus needs the capability and a camera that is not disabled.
            Camera camera = new Camera { Capability = ENTITY_CAPABILITY.AUTO_FOCUS, Disable = true };
            // These cameras are never added to the DataCenter and have no parent, yet they
            // convert.
            Assert.False(((SsmCamera)model.GetSsmUnit(camera)).AutoFocusEnabled);
            Assert.False(((SsmCamera)model.GetSsmUnit(new Camera())).AutoFocusEnabled);

            // A relay retriggers when its status holds bit 0x08.
            Assert.Equal(1, ((SsmAlarmOut)model.GetSsmUnit(new Relay { Status = ENTITY_STATUS.USER_RETRIGGER })).USRETRIG);
            // USRETRIG is compared with the ints 1 and 0, not with a status value.
            Assert.Equal(0, ((SsmAlarmOut)model.GetSsmUnit(new Relay())).USRETRIG);

            // A status or capability that the enums do not define becomes Unknown or None.
            SsmUnit sensor = model.GetSsmUnit(new Sensor { Status = (ENTITY_STATUS)0x04, Capability = (ENTITY_CAPABILITY)0x10 });
            // Sensor channels become SsmAlarmIn, as relays become SsmAlarmOut.
            Assert.IsType<SsmAlarmIn>(sensor);
            Assert.Equal((ENTITY_STATUS.Unknown, ENTITY_CAPABILITY.None), (sensor.Status, sensor.Capability));

            // The transaction server takes the request address and the transaction port.
            TransactionServer ts = new TransactionServer { SessionID = "s1", SystemUuid = Guid.NewGuid(), SetupURI = "http://ts.local/setup" };
            ts.NetInfo.SetAddress(ADDRESS_TYPE.request, "ts.local", 80);
            ts.NetInfo.SetAddress(ADDRESS_TYPE.transaction, "tx.local", 9100);
            SsmTransactionServer ssmTs = Assert.IsType<SsmTransactionServer>(model.GetSsmUnit(ts));
            // Address is the request entry's host and TransactionPort is the transaction entry's
            // 9100, not port 80. With m_TimeZone left null, TimeZone is expected to be null rather
            // than a throw.
            Assert.Equal(("s1", ts.SystemUuid, "http://ts.local/setup", "ts.local", 9100, null),
                         (ssmTs.SessionID, ssmTs.SystemUuid, ssmTs.SetupURI, ssmTs.Address, ssmTs.TransactionPort, ssmTs.TimeZone));

            // What no adapter converts gives null; an adapter refuses null and a type it does not convert.
            Assert.Null(model.GetSsmUnit(new BaseObj()));
            Assert.Null(model.GetSsmUnit(null));
            // A bare CameraAdapter, built without a Composer, throws on its own, whereas the
            // composed GetSsmUnit gives null for null.
            Assert.Throws<ArgumentNullException>(() => new CameraAdapter().Convert(null));
            Assert.Throws<InvalidOperationException>(() => new CameraAdapter().Convert(new Relay()));
        }
    }
}
