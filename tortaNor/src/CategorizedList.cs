using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// A list that contains categories and profiles, with
    /// the profiles grouped underneath their categories.
    /// </summary>
    public class CategorizedList : BindingList<CategorizedListElement>
    {
        #region Object Model
        // some fields to hold interesting CfgInfo objects
        public CfgInfo lastCfg1;
        public CfgInfo lastCfg2;
        public CfgInfo lastCfg3;
        public CfgInfo lastCfg4;
        public CfgInfo lastCfg5;
        public List<CfgInfo> runningProcessCfgList;

        public bool AllProfilesShown;
        #endregion // Object Model

        #region Constructors
        /// <summary>
        /// Builds the three groups in a fixed order: the category row, then the last viewed
        /// profiles, then the running application profiles, then the "Show All Profiles..." row.
        /// Row indexes returned by GetSelectIndex depend on this order.
        /// </summary>
        public CategorizedList(CfgList cfgList)
        {
            // last viewed profiles group
            this.Add(new CategorizedListElement(CategorizedListEntryType.CategoryName, "STR_LAST_VIEWED_PROFILES", "Last Viewed Profiles"));
            CfgInfo cfgInfo;
            // A saved ID that no longer matches a profile in cfgList is skipped. Its lastCfgN
            // field then stays null, so this group can have fewer than five rows.
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg1)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg1 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg2)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg2 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg3)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg3 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg4)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg4 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg5)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg5 = cfgInfo));
            // running process profiles group
            this.Add(new CategorizedListElement(CategorizedListEntryType.CategoryName, "STR_RUNNING_APPLICATION_PROFILES", "Running Application Profiles"));
            // Must exist before AddProfilesForRunningProcesses runs, because that method clears it
            // first.
            runningProcessCfgList = new List<CfgInfo>();
            AddProfilesForRunningProcesses(cfgList);
            // link to display complete list of profiles
            this.Add(new CategorizedListElement(CategorizedListEntryType.CategoryName, "STR_SHOW_ALL_PROFILES", "Show All Profiles..."));

            // Starts collapsed, so the full profile list is only appended by a later RebuildList
            // call.
            AllProfilesShown = false;
        }
        #endregion // Constructors

        #region Methods
        public void RebuildList(CfgList cfgList)
        {
            // Turns off per-Add notifications during the rebuild so that bound controls get one
            // Reset at the end instead of one event per row. The previous setting is restored
            // afterwards.
            bool listChangedCondition = this.RaiseListChangedEvents;
            this.RaiseListChangedEvents = false;

            // clear entire list and rebuild. As in the constructor, a saved ID that no longer
            // matches a profile leaves its lastCfgN field null.
            this.Clear();
            lastCfg1 = lastCfg2 = lastCfg3 = lastCfg4 = lastCfg5 = null;
            this.Add(new CategorizedListElement(CategorizedListEntryType.CategoryName, "STR_LAST_VIEWED_PROFILES", "Last Viewed Profiles"));
            CfgInfo cfgInfo;
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg1)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg1 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg2)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg2 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg3)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg3 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg4)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg4 = cfgInfo));
            if ((cfgInfo = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg5)) != null)
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, lastCfg5 = cfgInfo));
            // running process profiles group
            this.Add(new CategorizedListElement(CategorizedListEntryType.CategoryName, "STR_RUNNING_APPLICATION_PROFILES", "Running Application Profiles"));
            AddProfilesForRunningProcesses(cfgList);
            // link to display complete list of profiles
            this.Add(new CategorizedListElement(CategorizedListEntryType.CategoryName, "STR_SHOW_ALL_PROFILES", "Show All Profiles..."));
            // The complete profile list goes after the "Show All Profiles..." row, so that row
            // acts as the header for it.
            if (AllProfilesShown)
            {
                foreach (CfgInfo cfg in cfgList.FilteredList)
                    this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, cfg));
            }

            // list changed events are turned back on, if they were on when this method was called
            this.RaiseListChangedEvents = listChangedCondition;
            // raise a list changed event, possibly
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Find the index in this list of the given CfgInfo.
        /// </summary>
        /// <param name="cfgInfoToFind"></param>
        /// <param name="cfgList">
        /// this is needed in case the specified CfgInfo object is in the CfgList but not in
        /// this CategorizedList.  If it's not in the CategorizedList, it's because it's not
        /// one of the currently running applications and it's not one of the last five
        /// selected profiles and all profiles are not currently shown (they will be after
        /// this method completes, in this case.
        /// </param>
        /// <returns></returns>
        public int GetSelectIndex(CfgInfo cfgInfoToFind, CfgList cfgList)
        {
            // The index counts category rows as well as profile rows, so it matches the row
            // position in a control bound to this list.
            int selIndex = -1;
            foreach (CategorizedListElement element in this)
            {
                selIndex++;
                if (element.EntryType == CategorizedListEntryType.CfgName &&
                    element.DisplayNameID == cfgInfoToFind.DisplayNameID)
                    return selIndex;
            }
            // If the profile is not found, the list expands to all profiles and is rebuilt, which
            // raises a Reset event. The search then runs a second time on the larger list.
            if (!AllProfilesShown)
            {
                AllProfilesShown = true;
                RebuildList(cfgList);
                selIndex = -1;
                foreach (CategorizedListElement element in this)
                {
                    selIndex++;
                    if (element.EntryType == CategorizedListEntryType.CfgName &&
                        element.DisplayNameID == cfgInfoToFind.DisplayNameID)
                        return selIndex;
                }
            }
            // did not find it with an equals display name id?  bizzarre
            return -1;
        }

        /// <summary>
        /// Find the element in this list for the given CfgInfo.
        /// </summary>
        /// <param name="cfgInfoToFind"></param>
        /// <param name="cfgList">
        /// this is needed in case the specified CfgInfo object is in the CfgList but not in
        /// this CategorizedList.  If it's not in the CategorizedList, it's because it's not
        /// one of the currently running applications and it's not one of the last five
        /// selected profiles and all profiles are not currently shown (they will be after
        /// this method completes, in this case.
        /// </param>
        /// <returns></returns>
        public CategorizedListElement GetSelectedItem(CfgInfo cfgInfoToFind, CfgList cfgList)
        {
            // A null profile returns null without expanding the list.
            if (cfgInfoToFind == null)
                return null;
            foreach (CategorizedListElement element in this)
            {
                if (element.EntryType == CategorizedListEntryType.CfgName &&
                    element.DisplayNameID == cfgInfoToFind.DisplayNameID)
                    return element;
            }

            if (!AllProfilesShown)
            {
                AllProfilesShown = true;
                RebuildList(cfgList);
                foreach (CategorizedListElement element in this)
                {
                    if (element.EntryType == CategorizedListEntryType.CfgName &&
                        element.DisplayNameID == cfgInfoToFind.DisplayNameID)
                        return element;
                }
            }
            // did not find it with an equals display name id?  bizzarre
            return null;
        }

        /// <summary>
        /// Unlike the CfgInfo overload, this one also compares category rows. A category ID such as
        /// "STR_SHOW_ALL_PROFILES" can therefore be returned.
        /// </summary>
        public CategorizedListElement GetSelectedItem(string displayNameID, CfgList cfgList)
        {
            foreach (CategorizedListElement element in this)
            {
                if (element.DisplayNameID == displayNameID)
                    return element;
            }

            if (!AllProfilesShown)
            {
                AllProfilesShown = true;
                RebuildList(cfgList);
                foreach (CategorizedListElement element in this)
                {
                    if (element.DisplayNameID == displayNameID)
                        return element;
                }
            }
            // did not find it with an equals display name id?  bizzarre
            return null;
        }

        private void AddProfilesForRunningProcesses(CfgList cfgList)
        {
            // Cleared on every call, so repeated rebuilds do not pile up duplicate running process
            // entries.
            runningProcessCfgList.Clear();

            // add all profiles for the running processes
            try
            {
                CfgSignature cs;
                ExeScore exeScore;
                bool alreadyListed;

                Process[] processes = Process.GetProcesses();
                foreach (Process p in processes)
                {
                    // I don't know for sure this handle is for a visible window (not a guarantee), so check
                    if (p.MainWindowHandle.ToInt32() != 0)
                    {
                        // Reading MainModule can throw for processes this tool cannot inspect.
                        // Each process is caught on its own, so one failure does not stop the scan
                        // of the others.
                        try
                        {
                            cs = new CfgSignature(p.ProcessName, p.MainModule.ModuleName, p.MainWindowHandle, p.MainWindowTitle);
                            foreach (CfgInfo cfgInfo in cfgList.FilteredList)
                            {
                                // Read-only profiles are never offered as running application
                                // matches.
                                if (!cfgInfo.ReadOnly)
                                {
                                    exeScore = new ExeScore(cfgInfo.CfgSignature, cs);
                                    // A score of zero means the profile signature does not match
                                    // this process.
                                    if (exeScore.Score != ExeScore.ExeScoreValue.NoMatch)
                                    {
                                        // alreadyListed becomes true when a profile with the same
                                        // signature is already listed. In that case the new
                                        // profile is not added again, so two processes matching
                                        // one profile give one row.
                                        alreadyListed = false;
                                        foreach (CfgInfo info in runningProcessCfgList)
                                        {
                                            if (info.CfgSignature == cfgInfo.CfgSignature)
                                                alreadyListed = true;
                                        }
                                        if (!alreadyListed)
                                            runningProcessCfgList.Add(cfgInfo);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            { }
            // Sorted by display name before the rows are added, so the group appears in that
            // order. FirstRunningProcess also depends on this sort.
            runningProcessCfgList.Sort(new CfgInfoDisplayNameComparer());
            foreach (CfgInfo cfgInfo in runningProcessCfgList)
            {
                this.Add(new CategorizedListElement(CategorizedListEntryType.CfgName, cfgInfo));
            }
        }

        /// <summary>
        /// Keeps the five most recently viewed profiles, newest in lastCfg1, and mirrors them into
        /// the user settings.
        /// </summary>
        public void UpdateLastViewedCfg(CfgInfo cfg)
        {
            // A profile already in any slot leaves both the order and the settings untouched.
            if (lastCfg1 != null)
                if (cfg.DisplayNameID == lastCfg1.DisplayNameID)
                    return;
            if (lastCfg2 != null)
                if (cfg.DisplayNameID == lastCfg2.DisplayNameID)
                    return;
            if (lastCfg3 != null)
                if (cfg.DisplayNameID == lastCfg3.DisplayNameID)
                    return;
            if (lastCfg4 != null)
                if (cfg.DisplayNameID == lastCfg4.DisplayNameID)
                    return;
            if (lastCfg5 != null)
                if (cfg.DisplayNameID == lastCfg5.DisplayNameID)
                    return;
            // Shifting every slot down one place drops whatever was in lastCfg5.
            lastCfg5 = lastCfg4;
            lastCfg4 = lastCfg3;
            lastCfg3 = lastCfg2;
            lastCfg2 = lastCfg1;
            lastCfg1 = cfg;

            // Moves empty slots in 2..4 toward the end, so the filled entries stay contiguous
            // after lastCfg1. Three passes are enough to move a gap across three slots. For
            // example, [X,A,null,null,B] becomes [X,A,B,null,null] after the first pass.
            for (int i = 0; i < 3; i++)
            {
                if (lastCfg4 == null)
                {
                    lastCfg4 = lastCfg5;
                    lastCfg5 = null;
                }
                if (lastCfg3 == null)
                {
                    lastCfg3 = lastCfg4;
                    lastCfg4 = null;
                }
                if (lastCfg2 == null)
                {
                    lastCfg2 = lastCfg3;
                    lastCfg3 = null;
                }
            }

            // An empty slot is written as null, so a stale ID is not left in the settings for that
            // slot.
            if (lastCfg1 != null)
                Properties.Settings.Default.LastCfg1 = lastCfg1.DisplayNameID;
            else
                Properties.Settings.Default.LastCfg1 = null;
            if (lastCfg2 != null)
                Properties.Settings.Default.LastCfg2 = lastCfg2.DisplayNameID;
            else
                Properties.Settings.Default.LastCfg2 = null;
            if (lastCfg3 != null)
                Properties.Settings.Default.LastCfg3 = lastCfg3.DisplayNameID;
            else
                Properties.Settings.Default.LastCfg3 = null;
            if (lastCfg4 != null)
                Properties.Settings.Default.LastCfg4 = lastCfg4.DisplayNameID;
            else
                Properties.Settings.Default.LastCfg4 = null;
            if (lastCfg5 != null)
                Properties.Settings.Default.LastCfg5 = lastCfg5.DisplayNameID;
            else
                Properties.Settings.Default.LastCfg5 = null;
        }
        #endregion // Methods

        #region Properties
        /// <summary>
        /// Returns null when no running process matched any profile.
        /// </summary>
        public CfgInfo FirstRunningProcess
        {
            get
            {
                if (runningProcessCfgList.Count == 0)
                    return null;
                return runningProcessCfgList[0];
            }
        }
        #endregion // Properties

        /// <summary>
        /// Skips category rows. Returns null when the list holds no profile rows.
        /// </summary>
        internal CategorizedListElement FirstCfg()
        {
            foreach (CategorizedListElement element in this)
            {
                if (element.EntryType == CategorizedListEntryType.CfgName)
                    return element;
            }
            return null;
        }
    }

    /// <summary>
    /// An element of a CategorizedList
    /// </summary>
    public class CategorizedListElement
    {
        // datamember
        private string displayNameID;
        private string displayName;
        private CategorizedListEntryType entryType;
        private CfgInfo cfgInfo;

        #region Constructors
        /// <summary>
        /// Constructor for category rows. If the entry type is not CategoryName, the element is
        /// left with all fields at their defaults.
        /// </summary>
        public CategorizedListElement(CategorizedListEntryType entryType, string categoryNameID, string categoryName)
        {
            if (entryType != CategorizedListEntryType.CategoryName)
                return;
            EntryType = entryType;
            DisplayNameID = categoryNameID;
            DisplayName = categoryName;
            CfgInfo = null;
        }
        /// <summary>
        /// Constructor for profile rows. The ID and name are copied from cfgInfo when the element
        /// is created.
        /// </summary>
        public CategorizedListElement(CategorizedListEntryType entryType, CfgInfo cfgInfo)
        {
            if (entryType != CategorizedListEntryType.CfgName)
                return;
            EntryType = entryType;
            DisplayNameID = cfgInfo.DisplayNameID;
            DisplayName = cfgInfo.DisplayName;
            CfgInfo = cfgInfo;
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Two elements are equal when their names, IDs and entry type match and they refer to the
        /// very same CfgInfo instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return base.Equals(obj);
            CategorizedListElement other = obj as CategorizedListElement;
            if (other == null)
                return base.Equals(obj);
            if (other.displayName == displayName &&
                other.displayNameID == displayNameID &&
                other.entryType == entryType &&
                ReferenceEquals(other.cfgInfo, cfgInfo))
                return true;
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion // Methods

        #region Properties
        public string DisplayNameID
        {
            get { return displayNameID; }
            set { displayNameID = value; }
        }
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        public CategorizedListEntryType EntryType
        {
            get { return entryType; }
            set { entryType = value; }
        }
        public CfgInfo CfgInfo
        {
            get { return cfgInfo; }
            set { cfgInfo = value; }
        }
        #endregion // Properties
    }
}
