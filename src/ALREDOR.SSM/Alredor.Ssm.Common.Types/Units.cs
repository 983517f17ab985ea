/*
 * Defines the converted unit model: SsmUnit holds the identity, parent link, name, status and
 * capability shared by every unit, and each subclass adds the fields of one kind of unit. Units
 * form a tree through ParentUuid, and a site can also list its assignments as pairs of parent and
 * child IDs. Every unit is fixed after construction except the site's assignment list and its
 * entries, which are ordinary mutable objects. Subclass constructors mostly take their own fields
 * first and the shared base fields last, forwarding the latter to SsmUnit unchanged.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Alarms;

namespace Alredor.Ssm.Common.Types.Units
{
    /// <summary>
    /// Abstract with a protected constructor, so a unit exists only as one of the subclasses. No
    /// argument is validated or normalised.
    /// </summary>
    public abstract class SsmUnit
    {
        protected SsmUnit(Guid uuid, Guid parentUuid, string name, string description, ENTITY_STATUS status, ENTITY_CAPABILITY capability)
        {
            Uuid = uuid;
            ParentUuid = parentUuid;
            Name = name;
            Description = description;
            Status = status;
            Capability = capability;
        }

        public Guid Uuid { get; }
        public Guid ParentUuid { get; }
        public string Name { get; }
        public string Description { get; }
        public ENTITY_STATUS Status { get; }
        public ENTITY_CAPABILITY Capability { get; }
    }

    public class SsmCamera : SsmUnit
    {
        /// <summary>
        /// unitSupport is taken last, after the base fields, unlike the other camera fields.
        /// cameraName is stored apart from the inherited name, so the two can differ.
        /// </summary>
        public SsmCamera(string cameraName, float ptzAngle, PTZ_INSTALL_TYPE ptzInstallType, bool videoEnabled, bool audioEnabled,
                         bool camMasked, PTZ_CAP_TYPE ptzCapType, bool autoFocusEnabled, CHANNEL_SUB_TYPE channelSubType,
                         Guid uuid, Guid parentUuid, string name, string description, ENTITY_STATUS status,
                         ENTITY_CAPABILITY capability, int unitSupport)
            : base(uuid, parentUuid, name, description, status, capability)
        {
            CameraName = cameraName;
            PtzAngle = ptzAngle;
            PtzInstallType = ptzInstallType;
            VideoEnabled = videoEnabled;
            AudioEnabled = audioEnabled;
            CamMasked = camMasked;
            PtzCapType = ptzCapType;
            AutoFocusEnabled = autoFocusEnabled;
            ChannelSubType = channelSubType;
            UnitSupport = unitSupport;
        }

        public string CameraName { get; }
        public float PtzAngle { get; }
        public PTZ_INSTALL_TYPE PtzInstallType { get; }
        public bool VideoEnabled { get; }
        public bool AudioEnabled { get; }
        public bool CamMasked { get; }
        public PTZ_CAP_TYPE PtzCapType { get; }
        public bool AutoFocusEnabled { get; }
        public CHANNEL_SUB_TYPE ChannelSubType { get; }
        public int UnitSupport { get; }
    }

    public class SsmDevice : SsmUnit
    {
        /// <summary>
        /// timeZone is stored without a null check. A reader that calls TimeZone.BaseUtcOffset, as
        /// the example does, would throw if null was passed.
        /// </summary>
        public SsmDevice(string deviceName, string macAddress, string address, int port, bool disable, string version,
                         TimeZoneInfoEx timeZone, Guid uuid, Guid parentUuid, string name, string description,
                         ENTITY_STATUS status, ENTITY_CAPABILITY capability)
            : base(uuid, parentUuid, name, description, status, capability)
        {
            DeviceName = deviceName;
            MacAddress = macAddress;
            Address = address;
            Port = port;
            Disable = disable;
            Version = version;
            TimeZone = timeZone;
        }

        public string DeviceName { get; }
        public string MacAddress { get; }
        public string Address { get; }
        public int Port { get; }
        public bool Disable { get; }
        public string Version { get; }
        public TimeZoneInfoEx TimeZone { get; }
    }

    public class SsmSite : SsmUnit
    {
        /// <summary>
        /// Mutable pair naming a unit (UID) and its parent (ParentUID). The setters let a converter
        /// fill entries field by field.
        /// </summary>
        public class UnitAssignInfo
        {
            public Guid ParentUID { get; set; }
            public Guid UID { get; set; }
        }

        /// <summary>
        /// The list is stored as the same object that was passed in, not a copy, so later changes
        /// made through the caller's reference show in UnitAssignList. A null list is stored as
        /// null and makes enumeration throw.
        /// </summary>
        public SsmSite(List<UnitAssignInfo> unitAssignList, Guid uuid, Guid parentUuid, string name, string description,
                       ENTITY_STATUS status, ENTITY_CAPABILITY capability)
            : base(uuid, parentUuid, name, description, status, capability)
        {
            UnitAssignList = unitAssignList;
        }

        /// <summary>
        /// Being get-only blocks replacing the list, but its contents stay open to Add, Remove and
        /// edits of each entry.
        /// </summary>
        public List<UnitAssignInfo> UnitAssignList { get; }
    }

    public class SsmTransactionServer : SsmUnit
    {
        /// <summary>
        /// SessionID, SetupURI, address and transactionPort are kept verbatim, with no format or
        /// range checks.
        /// </summary>
        public SsmTransactionServer(string sessionID, Guid systemUuid, TimeZoneInfoEx timeZone, string setupURI,
                                    string macAddress, string address, int transactionPort, Guid uuid, Guid parentUuid,
                                    string name, string description, ENTITY_STATUS status, ENTITY_CAPABILITY capability)
            : base(uuid, parentUuid, name, description, status, capability)
        {
            SessionID = sessionID;
            SystemUuid = systemUuid;
            TimeZone = timeZone;
            SetupURI = setupURI;
            MacAddress = macAddress;
            Address = address;
            TransactionPort = transactionPort;
        }

        public string SessionID { get; }
        public Guid SystemUuid { get; }
        public TimeZoneInfoEx TimeZone { get; }
        public string SetupURI { get; }
        public string MacAddress { get; }
        public string Address { get; }
        public int TransactionPort { get; }
    }

    public class SsmAlarmIn : SsmUnit
    {
        /// <summary>
        /// Adds only a channel sub-type to the base fields.
        /// </summary>
        public SsmAlarmIn(CHANNEL_SUB_TYPE channelSubType, Guid uuid, Guid parentUuid, string name, string description,
                          ENTITY_STATUS status, ENTITY_CAPABILITY capability)
            : base(uuid, parentUuid, name, description, status, capability)
        {
            ChannelSubType = channelSubType;
        }

        public CHANNEL_SUB_TYPE ChannelSubType { get; }
    }

    public class SsmAlarmOut : SsmUnit
    {
        /// <summary>
        /// usRetrig is stored in USRETRIG unchanged, with no range enforced on it.
        /// </summary>
        public SsmAlarmOut(bool isBeep, bool isAux, int usRetrig, CHANNEL_SUB_TYPE channelSubType, Guid uuid,
                           Guid parentUuid, string name, string description, ENTITY_STATUS status,
                           ENTITY_CAPABILITY capability)
            : base(uuid, parentUuid, name, description, status, capability)
        {
            IsBeep = isBeep;
            IsAux = isAux;
            USRETRIG = usRetrig;
            ChannelSubType = channelSubType;
        }

        public bool IsBeep { get; }
        public bool IsAux { get; }
        public int USRETRIG { get; }
        public CHANNEL_SUB_TYPE ChannelSubType { get; }
    }
}
