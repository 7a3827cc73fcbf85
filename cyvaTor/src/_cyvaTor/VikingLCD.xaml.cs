/*
 * A window for product id 0xc62b that, whenever its source changes, reads that device's entry from
 * an Lcdcfg reader. It fills the info line and four button labels from that entry. It then picks
 * one background image from the pressed state of buttons P1 to P4.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Controls;

namespace _cyvaTor
{
	public partial class VikingLCD : VirtualLCD
	{
		public VikingLCD()
		{
			this.InitializeComponent();

            // OnSourceChanged looks up the device data by this id; App creates this window only
            // when the pid argument is c62b.
            m_pid = 0xc62b;
        }

        protected override void OnSourceChanged(briteza.Lcdcfg.Reader lcdcfgReader)
        {
            // Device returns null when the file has no entry for this product id; an empty device
            // then clears the labels.
            briteza.Lcdcfg.DeviceData device = lcdcfgReader.Device(m_pid) ?? new briteza.Lcdcfg.DeviceData();

            text_infoline.Text = device.Infoline;

            text_v3dk_p1.Text = device.Text(brasatra.V3DK.P1);
            text_v3dk_p2.Text = device.Text(brasatra.V3DK.P2);
            text_v3dk_p3.Text = device.Text(brasatra.V3DK.P3);
            text_v3dk_p4.Text = device.Text(brasatra.V3DK.P4);

            // Only one background can show, so the checks run from P1 to P4 and the first pressed
            // button wins; with P2 and P4 both pressed, the p2 image is used. If none is pressed,
            // the plain background is used.
            if (device.Pressed(brasatra.V3DK.P1))
            {
                this.Background = (ImageBrush)this.TryFindResource("WindowBackground_p1_active");
            }
            else if (device.Pressed(brasatra.V3DK.P2))
            {
                this.Background = (ImageBrush)this.TryFindResource("WindowBackground_p2_active");
            }
            else if (device.Pressed(brasatra.V3DK.P3))
            {
                this.Background = (ImageBrush)this.TryFindResource("WindowBackground_p3_active");
            }
            else if (device.Pressed(brasatra.V3DK.P4))
            {
                this.Background = (ImageBrush)this.TryFindResource("WindowBackground_p4_active");
            }
            else
            {
                this.Background = (ImageBrush)this.TryFindResource("WindowBackground");
            }

            return;
        }
    }
}
