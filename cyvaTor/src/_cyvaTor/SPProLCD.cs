/*
 * Virtual LCD window for the SpacePilot PRO pid. Each time lcdcfg.xml is read, it copies that
 * device's info line into its text elements, along with the labels of the ten programmable keys P1
 * to P10.
 */
using System.Windows;
using System.Windows.Controls;

namespace _cyvaTor
{
    public partial class SPProLCD : VirtualLCD
    {
        /// <summary>
        /// m_pid is assigned only after the base constructor has already made its first read of
        /// lcdcfg.xml, so the right labels arrive with the 100 ms timer retry or the next file
        /// change.
        /// </summary>
        public SPProLCD() : base ()
        {
            m_pid = (int)briteza.PID.eSpacePilotPRO;
            InitializeComponent();
        }

        override protected void OnSourceChanged (briteza.Lcdcfg.Reader lcdcfgReader)
        {
            briteza.Lcdcfg.DeviceData device;
            // A file with no entry for this pid clears the labels.
            device = lcdcfgReader.Device (m_pid) ?? new briteza.Lcdcfg.DeviceData ();

            text_infoline.Text = device.Infoline;
            text_v3dk_p1.Text = device.Text (brasatra.V3DK.P1);
            text_v3dk_p2.Text = device.Text (brasatra.V3DK.P2);
            text_v3dk_p3.Text = device.Text (brasatra.V3DK.P3);
            text_v3dk_p4.Text = device.Text (brasatra.V3DK.P4);
            text_v3dk_p5.Text = device.Text (brasatra.V3DK.P5);
            text_v3dk_p6.Text = device.Text (brasatra.V3DK.P6);
            text_v3dk_p7.Text = device.Text (brasatra.V3DK.P7);
            text_v3dk_p8.Text = device.Text (brasatra.V3DK.P8);
            text_v3dk_p9.Text = device.Text (brasatra.V3DK.P9);
            text_v3dk_p10.Text = device.Text (brasatra.V3DK.P10);
        }
    }
}
