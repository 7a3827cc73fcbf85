/*
 * A track bar tied to the owning form's AppOverallScale setting. Reading ScaleValue first copies
 * the stored setting into TrackBarValue and then returns Value; on any exception, such as the
 * control not being on a _tortaNorForm, it logs to the console and returns 1. Assigning ScaleValue
 * stores TrackBarValue, not the assigned value, into the setting and marks both the setting and
 * the form as changed but unsaved. It does nothing when there is no form or the value is
 * unchanged.
 */
namespace _tortaNor
{
	using System;
	using System.Windows.Forms;

	public class ScaleTrackBar : TrackBarTip
    {
        public ScaleTrackBar() : base()
		{
		}

		public int ScaleValue
		{
			get
			{
				try
				{
					_tortaNorForm form = (_tortaNorForm)FindForm();
                    TrackBarValue = form.CurrentCfg.AppOverallScale.Value;
					return Value;
				}
				catch (Exception ex)
				{
					Console.WriteLine("ScaleTrackBar.ScaleValue.get: Exception: " + ex.Message);
					return 1;
				}
			}
			set
			{
				try
				{
					_tortaNorForm form = (_tortaNorForm)FindForm();
					if (form == null)
					{
						Log.Message("ScaleTrackBar:ScaleValue:set: null Form. Can't save.\r\n");
						return;
					}

                    if (form.CurrentCfg.AppOverallScale.Value == TrackBarValue)
					{
						Log.Message("ScaleTrackBar:ScaleValue:set: no change\r\n");
						return;
					}
					form.ChangesMadeNotSaved = true;
                    form.CurrentCfg.AppOverallScale.Value = TrackBarValue;
					form.CurrentCfg.AppOverallScale.State = CfgPropertyState.ChangedNotSaved;
				}
				catch (Exception ex)
				{
					Console.WriteLine("ScaleTrackBar.ScaleValue.set: Exception: " + ex.Message);
				}
			}
		}
    }
}
