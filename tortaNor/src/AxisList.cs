/*
 * Holds a device's axes and finds them by what identifies an axis here: the value of its input
 * action ID together with its input Min and Max, in some lookups also filtered by the state of
 * that action ID. AppUserCfg uses Select to decide whether a user axis must be created and Remove
 * to delete one. SelectBest picks the axis with the highest-ranked state, and Cleanup drops
 * whole-range user axes once an unsaved half-range axis for the same input exists, both here and
 * in the user config. WriteToXml hands each axis the device node in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace _tortaNor
{
    public class AxisList : List<Axis>
    {
        public AxisList() : base()
        {
        }

        /// <summary>
        /// Matches on the action ID value alone, ignoring range and state, and returns the first
        /// hit in list order.
        /// </summary>
        public Axis Select(InputActionID searchFor)
        {
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.Value.Value == searchFor.Value.Value)
                {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Ignores state, so when a base and a user axis share input and range the one earlier in
        /// the list is returned.
        /// </summary>
        public Axis Select(Axis searchFor)
        {
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.Value.Value == searchFor.Input.ActionID.Value.Value &&
                    i.Input.Min.Value == searchFor.Input.Min.Value &&
                    i.Input.Max.Value == searchFor.Input.Max.Value)
                {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts either a saved user axis or an edited but unsaved one; the range must still
        /// match.
        /// </summary>
        public Axis SelectUserOrChangedNotSavedState(Axis searchFor)
        {
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.Value.Value == searchFor.Input.ActionID.Value.Value &&
                    i.Input.Min.Value == searchFor.Input.Min.Value &&
                    i.Input.Max.Value == searchFor.Input.Max.Value &&
                    (i.Input.ActionID.State == CfgPropertyState.FromUserCfg ||
                    i.Input.ActionID.State == CfgPropertyState.ChangedNotSaved))
                {
                    return i;
                }
            }
            return null;
        }

        public Axis SelectUserState(Axis searchFor)
        {
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.Value.Value == searchFor.Input.ActionID.Value.Value &&
                    i.Input.Min.Value == searchFor.Input.Min.Value &&
                    i.Input.Max.Value == searchFor.Input.Max.Value &&
                    i.Input.ActionID.State == CfgPropertyState.FromUserCfg)
                {
                    return i;
                }
            }
            return null;
        }

        public Axis SelectChangedNotSavedState(Axis searchFor)
        {
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.Value.Value == searchFor.Input.ActionID.Value.Value &&
                    i.Input.Min.Value == searchFor.Input.Min.Value &&
                    i.Input.Max.Value == searchFor.Input.Max.Value &&
                    i.Input.ActionID.State == CfgPropertyState.ChangedNotSaved)
                {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Also matches state, so a user axis can be removed while a base axis with the same input
        /// and range stays; callers holding an AxisList reach this method, not List.Remove.
        /// </summary>
        public void Remove(Axis searchFor)
        {
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.Value.Value == searchFor.Input.ActionID.Value.Value &&
                    i.Input.Min.Value == searchFor.Input.Min.Value &&
                    i.Input.Max.Value == searchFor.Input.Max.Value &&
                    i.Input.ActionID.State == searchFor.Input.ActionID.State)
                {
                    base.Remove( i );
                    // Stopping right after the removal matters, because continuing a foreach over
                    // a modified List throws InvalidOperationException.
                    break;
                }
            }
        }

        /// <summary>
        /// this function uses hierarchie user-> defaults-> baseCfg to return the first match
        /// </summary>
        public Axis SelectBest()
        {
            // ChangedNotSaved ranks above FromUserCfg; each rank is a full scan, so with a base
            // axis first and a user axis later, the user axis is returned.
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.State == CfgPropertyState.ChangedNotSaved)
                    return i;
            }
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.State == CfgPropertyState.FromUserCfg)
                    return i;
            }
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.State == CfgPropertyState.FromDefaultCfg)
                    return i;
            }
            foreach (Axis i in this)
            {
                if (i.Input.ActionID.State == CfgPropertyState.FromBaseCfg)
                    return i;
            }
            return null;
        }

        public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
        {
            foreach (Axis axis in this)
            {
                axis.WriteToXml( deviceNode, namespaceManager );
            }
        }

        /// <summary>
        /// when an unsaved axis covers only one half of the input range (-512..0 or 0..511),
        /// delete the user axes with the same input that cover the whole range (-512..511)
        /// </summary>
        internal void Cleanup(DeviceInfo currentDevice, AppUserCfg appUserCfg)
        {
            // Example: a user axis for input 5 over -512..511 sits before an unsaved axis for
            // input 5 over 0..511; the unsaved axis finds and removes the whole-range one, and the
            // scan restarts.
            for ( int index = 0; index < this.Count; index++ )
            {
                Axis axis = this[ index ];
                Console.WriteLine( "Cleanup: axis: Input: " + axis.Input.ActionID.ToString() + " Output: " + axis.Output.ActionID.ToString() + " State: " + axis.Input.ActionID.State );
                if (axis.Input.ActionID.State == CfgPropertyState.ChangedNotSaved)
                {
                    // Only the exact halves -512..0 and 0..511 trigger a cleanup; any other range
                    // is left alone.
                    if ((axis.Input.Min.Value == -512 && axis.Input.Max.Value == 0 ) ||
                        (axis.Input.Min.Value == 0 && axis.Input.Max.Value == 511))
                    {
                        // remove any user axes which are -512 511
                        for ( int i = 0; i < this.Count; i++ )
                        {
                            Axis otherAxis = this[i];
                            if (otherAxis.Input.ActionID.Value.Value == axis.Input.ActionID.Value.Value &&
                                otherAxis.Input.ActionID.State == CfgPropertyState.FromUserCfg &&
                                otherAxis.Input.Min.Value == -512 &&
                                otherAxis.Input.Max.Value == 511)
                            {
                                Console.WriteLine("Deleting whole user axis: Input: " + otherAxis.Input.ActionID.ToString() + " Output: " + otherAxis.Output.ActionID.ToString());
                                // The axis is removed from this list and then, through DeleteAxis,
                                // from the matching device in the user config.
                                this.RemoveAt(i);
                                appUserCfg.DeleteAxis(appUserCfg.DeviceList[currentDevice.Name], otherAxis);
                                // RemoveAt shifts later items down, so both scans restart from the
                                // beginning; the loop increments bring -1 to 0, and each restart
                                // follows a removal, so the loop ends.
                                i = -1;
                                index = -1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns this list itself as IList&lt;Axis&gt;, so changes made through it change this
        /// list.
        /// </summary>
        public IList<Axis> List
        {
            get
            {
                return this;
            }
        }
    }
}
