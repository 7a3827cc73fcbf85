/*
 * A 0-to-100 track bar whose ThresholdValue reads and writes the Deadband value in the current
 * config of the form that hosts it.
 */
using System;
using System.Windows.Forms;

namespace _tortaNor {
    #region ThresholdTrackBar
    public class ThresholdTrackBar : TrackBarTip0To100 {

        public int ThresholdValue {
            get { 
                try {
                _tortaNorForm frm = (_tortaNorForm)this.FindForm();
                    return (int)(frm.CurrentCfg.Deadband.Value);
                }
                catch (Exception){
                    // Any failure, such as no hosting form of that type or a null config, yields
                    // 0, and the setter ignores failures the same way.
                    return 0;
                }
            }

            set {
                try {
                _tortaNorForm frm = (_tortaNorForm)this.FindForm();
                    // Only a real change marks the form as unsaved.
                    if(frm.CurrentCfg.Deadband.Value != value) {
                        frm.ChangesMadeNotSaved = true;
                        frm.CurrentCfg.Deadband.Value = value;
                    }
                }
                catch (Exception){
                }
    
            }
        }

        public ThresholdTrackBar() : base() {
        }
    }
    #endregion
}
