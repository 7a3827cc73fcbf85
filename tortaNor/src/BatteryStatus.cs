/*
 * A small user control that shows battery state as an icon plus a text label. SetBatteryStatus
 * picks the text and image from the charge percentage and the charging flag, then pushes them
 * through write-only properties onto the designer-created label and picture box. A negative charge
 * hides both, and the constructor passes -1 so the control starts hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
    public partial class BatteryStatus : UserControl
    {
        public BatteryStatus()
        {
            InitializeComponent();
            SetBatteryStatus(0, -1, false);            
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// batteryWarningLevel is not read here; only batteryLife and batteryCharging choose what
        /// is shown.
        /// </summary>
        public void SetBatteryStatus(int batteryWarningLevel, int batteryLife, bool batteryCharging)
        {
            if (batteryLife < 0)
            {  // Status unavailable
                Show = false;
                return;
            }

            Show = true;

            if (batteryLife == 0)
            {  // Battery life == 0 means we don't know the current status.
                BatteryText = _tortaNor.Properties.Resources.BatteryUnknown;
                BatteryImage = _tortaNor.Properties.Resources.Battery_Unknown;
                return;
            }

            // While charging, the label shows a fixed text and the icon switches at 50: for
            // example, 50 gives the first charging image and 51 the second.
            if (batteryCharging)
            {
                this.BatteryText = _tortaNor.Properties.Resources.BatteryCharging;
                if (batteryLife <= 50)
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_Charging_1;
                }
                else
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_Charging_2;
                }
            }
            else
            {
                BatteryText = String.Format("{0}%", batteryLife);
                // Thresholds are inclusive upper bounds checked in order: 4 critical, 10 low, then
                // 40, 60 and 90, then full. For example, 35 shows Battery_25 with the text 35%.
                if (batteryLife <= 4)
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_Critical;
                }
                else if (batteryLife <= 10)
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_Low;
                }
                else if (batteryLife <= 40)
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_25;
                }
                else if (batteryLife <= 60)
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_50;
                }
                else if (batteryLife <= 90)
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_75;
                }
                else
                {
                    BatteryImage = _tortaNor.Properties.Resources.Battery_100;
                }
            }
        }

        /// <summary>
        /// Write-only; sets the visibility of both child controls together, so the text and icon
        /// never show separately.
        /// </summary>
        public bool Show
        {
            set
            {
                LevelLabel.Visible = LevelPictureBox.Visible = value;
            }
        }

        public String BatteryText
        {
            set
            {
                LevelLabel.Text = value;
            }
        }

        public Bitmap BatteryImage
        {
            set
            {
                LevelPictureBox.Image = value;
            }
        }
    }
}
