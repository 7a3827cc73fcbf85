/*
 * Pairs one device from a Cfg with the axis and button assignment lists built for it, and finds
 * its six multi-axis inputs by action ID so callers can reach them directly. DeviceBinding does
 * all its work in the constructor. After that it only exposes what it found, except AxisFilter,
 * which reads and writes through to the Device. DeviceBindingList holds several bindings and lets
 * callers get or replace one by matching the device's Name against a DeviceInfo's Name.
 */
using System;
using System.Collections.Generic;

namespace _tortaNor
{
    /// <summary>
    /// Represents the association of a obviRo device with its configuration 
    /// </summary>
    public class DeviceBinding
    {
        #region private data

        /// <summary>
        /// Looked up from cfg.FullDeviceList by the DeviceInfo's Name; AxisFilter reads and writes
        /// go to this object, not to the binding.
        /// </summary>
        private Device m_device;
        private DeviceInfo m_deviceInfo;
        private AxisAssignmentList m_axisAssignmentList;
        private ButtonAssignmentList m_buttonAssignmentList;

        /// <summary>
        /// Each of the six axis fields stays null when the device has no axis whose ActionID value
        /// equals the matching string in the constructor, so callers of X through Rz must allow for
        /// null.
        /// </summary>
        Axis m_x;
        Axis m_y;
        Axis m_z;
        Axis m_rx;
        Axis m_ry;
        Axis m_rz;

        #endregion

        #region constructors

        public DeviceBinding(Cfg cfg, DeviceInfo deviceInfo)
        {
            // Both arguments are used right away below, so either being null stops construction
            // before any field is set.
            if ((deviceInfo == null) || (cfg == null))
            {
                throw new NullReferenceException("DeviceBinding ctor");
            }
            m_deviceInfo = deviceInfo;
            m_axisAssignmentList = new AxisAssignmentList(cfg, m_deviceInfo);
            m_buttonAssignmentList = new ButtonAssignmentList(cfg, m_deviceInfo);
            m_device = cfg.FullDeviceList[m_deviceInfo.Name];

            // find the translation and rotation axis (if they exist)
            foreach (Axis ax in m_device.AxisList.List)
            {
                // Each axis is tested against all six IDs with separate ifs rather than else-if;
                // if two axes carry the same ID, the later one in AxisList wins.
                if (ax.Input.ActionID.Value.Value == "HIDMultiAxis_X")
                {
                    m_x = ax;
                }
                if (ax.Input.ActionID.Value.Value == "HIDMultiAxis_Y")
                {
                    m_y = ax;
                }
                if (ax.Input.ActionID.Value.Value == "HIDMultiAxis_Z")
                {
                    m_z = ax;
                }
                if (ax.Input.ActionID.Value.Value == "HIDMultiAxis_Rx")
                {
                    m_rx = ax;
                }
                if (ax.Input.ActionID.Value.Value == "HIDMultiAxis_Ry")
                {
                    m_ry = ax;
                }
                if (ax.Input.ActionID.Value.Value == "HIDMultiAxis_Rz")
                {
                    m_rz = ax;
                }
            }
            
        }


        #endregion

        #region properties

        public Device Device
        {
            get { return m_device; }
        }

        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo; }
        }

        public AxisAssignmentList AxisAssignmentList
        {
            get { return m_axisAssignmentList; }
        }

        public ButtonAssignmentList ButtonAssignmentList
        {
            get { return m_buttonAssignmentList; }
        }

        /// <summary>
        /// Nothing is stored in the binding: the getter and setter go straight to the Device's
        /// AxisFilter.
        /// </summary>
        public AxisFilterWithState AxisFilter
        {
            get { return m_device.AxisFilter; }
            set { m_device.AxisFilter = value; }
        }

        public Axis X
        {
            get { return m_x; }
        }

        public Axis Y
        {
            get { return m_y; }
        }
        public Axis Z
        {
            get { return m_z; }
        }

        public Axis Rx
        {
            get { return m_rx; }
        }

        public Axis Ry
        {
            get { return m_ry; }
        }

        public Axis Rz
        {
            get { return m_rz; }
        }


        #endregion

    }

    /// <summary>
    /// A collection of DeviceBinding objects
    /// </summary>
    public class DeviceBindingList : List<DeviceBinding>
    {

        #region constructors
        
        public DeviceBindingList()
            : base()
        { }


        #endregion

        #region indexers

        /// <summary>
        /// Set or get a device binding using the device info value as a key.
        /// If setting, if the device info value is not already present, the new value is appended to the end of the 
        /// list.
        /// </summary>
        public DeviceBinding this[DeviceInfo deviceInfo]
        {
            // Linear scan with a case-sensitive == on Name; the first match is returned, or null
            // when no binding has that device name.
            get 
            {
                foreach (DeviceBinding db in this)
                {
                    // string match on the obviRo device name
                    if (db.Device.Name == deviceInfo.Name)
                    {
                        return db;
                    }
                }
                return null;
            }
            set
            {
                // this[ii] here is the int indexer inherited from List, not this DeviceInfo
                // indexer. A match is replaced in place, so list order is kept. The new value is
                // not checked against deviceInfo, so it takes the key's slot even if its own
                // device name differs. Without a match it is appended: setting a key that is
                // absent from a 2-item list makes Count 3.
                for (int ii = 0; ii < this.Count; ii++)
                {
                    if (this[ii].Device.Name == deviceInfo.Name)
                    {
                        this[ii] = value;
                        return;
                    }
                }
                this.Add(value);
            }
        }

        #endregion

    }


}
