/*
 * Checks profile loading, saving and resetting on the shipped Cfg files, using files written into
 * the user's Cfg folder. Values merge from the user profile over the default profile over the
 * base, and each value's CfgPropertyState records which of them it came from. Saving writes
 * changed values to the user file, and a reset removes them from it again. Profile lookup by
 * executable signature, the driver's device list, and the paths for bad or missing input are
 * checked as well.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Globalization;
using _tortaNor;
using Xunit;

namespace Tests.TortaNor
{
    /// <summary>
    /// The configuration model of 004 on a fresh copy of the shipped Cfg files, driven the way
    /// the panel drives it: a CfgList of the profiles, a Cfg for the chosen one, the device from
    /// the driver's list, changes marked ChangedNotSaved and saved with SaveAll.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// Every test gets its own Install, so files written in one test never reach another.
        /// </summary>
        readonly Install install = new Install();
        readonly string userCfg;

        public ModelTests()
        {
            // The panel's folder watcher creates the user's Cfg folder at start.
            userCfg = Path.Combine(install.AppData, "dravaNo/obviRoWare/Cfg/");
            // Tests write user profiles into this folder before anything reads it.
            Directory.CreateDirectory(userCfg);
        }

        public void Dispose() { install.Dispose(); }

        static CfgList Profiles()
        {
            // The profiles are read from disk on every call, so each call sees the files as they
            // are at that moment.
            return new CfgList(new Cfg(null));
        }

        /// <summary>The profile as the panel opens it, with the stand-in's device made current.</summary>
        static Cfg Open(CfgInfo info, string device)
        {
            Cfg cfg = new Cfg(info);
            cfg.CurrentDevice = new DeviceInfoList(IntPtr.Zero)[device];
            return cfg;
        }

        static Axis AxisOf(Cfg cfg, string device, string axis)
        {
            // Picks the axis by the action ID of its input. First throws if the device has no such
            // axis.
            return cfg.FullDeviceList[device].AxisList.First(a => a.Input.ActionID.Value.Value == axis);
        }

        static void SaveAll(Cfg cfg)
        {
            // SaveAll takes one argument, and null is passed for it.
            Install.Call(cfg, "SaveAll", new object[] { null });
        }

        /// <summary>
        /// The placeholders are the display name, the executable name, extra AppInfo elements such
        /// as Transport, and the content after AppInfo such as Devices or MacroTable.
        /// </summary>
        const string Profile = "<AppCfg Default='false'><AppInfo><Name>{0}</Name><ExecutableName>{1}</ExecutableName>{2}</AppInfo>{3}</AppCfg>";

        [Fact]
        public void Load_MergesUserOverDefaultOverBaseWithEachValueStamped()
        {
            // X is reversed in the user file, and the SpaceMouse Pro gets a button bank that
            // changes button 1's flags.
            File.WriteAllText(userCfg + "Desktop.xml", string.Format(Profile, "STR_DESKTOP", "explorer.exe", "<Transport>S80</Transport>",
                "<Devices><Device><Name>SpaceNavigator</Name><VendorID>046D</VendorID><ProductID>C626</ProductID><CurrentButtonBank>Default</CurrentButtonBank>" +
                "<Axis><Input><ActionID>HIDMultiAxis_X</ActionID><Min>-350</Min><Max>350</Max></Input><Output><ActionID>HIDMultiAxis_X</ActionID><Reversed>true</Reversed></Output></Axis>" +
                "</Device><Device><Name>SpaceMouse Pro</Name><VendorID>046D</VendorID><ProductID>C62B</ProductID>" +
                "<ButtonBank Default='true'><ID>Default</ID><Button ReadOnly='true' Hidden='false'><Input><ActionID>HIDButton_1</ActionID></Input><Output><ActionID>Driver_Fit</ActionID></Output></Button></ButtonBank>" +
                "</Device></Devices>"));
            // The user's global settings give OverallScale 2.
            File.WriteAllText(userCfg + "Global_User.xml", "<Global><Settings><OverallScale>2</OverallScale></Settings></Global>");

            CfgList list = Profiles();
            // STR_DESKTOP is listed twice, as the default profile and as the user's copy.
            // OrderBy(f => !f) puts the default first.
            Assert.Equal(new[] { true, false }, list.Where(c => c.DisplayNameID == "STR_DESKTOP").Select(c => c.DefaultFlag).OrderBy(f => !f));
            // The lookup returns the user's copy, which points back to the default through
            // DefaultCfg.
            CfgInfo user = list.FindDisplayNameIDCfgInfo("STR_DESKTOP");
            Assert.False(user.DefaultFlag);
            Assert.Equal("Desktop", user.DisplayName);
            Assert.True(user.DefaultCfg.DefaultFlag);

            Cfg cfg = Open(user, "SpaceNavigator");
            Axis x = AxisOf(cfg, "SpaceNavigator", "HIDMultiAxis_X");
            Assert.True(x.Output.Reversed.Value);
            // Reversed comes from the user file, while X's scale, which neither profile sets,
            // comes from the base.
            Assert.Equal(CfgPropertyState.FromUserCfg, x.Output.Reversed.State);
            Assert.Equal(CfgPropertyState.FromBaseCfg, x.Output.Scale.State);
            Axis y = AxisOf(cfg, "SpaceNavigator", "HIDMultiAxis_Y");
            Assert.Equal(2.0, y.Output.Scale.Value);
            Assert.Equal(CfgPropertyState.FromDefaultCfg, y.Output.Scale.State);
            // The SpaceMouse Pro has 15 buttons.
            Assert.Equal(15, cfg.FullDeviceList["SpaceMouse Pro"].ButtonList.Count);
            // Not the current device, so only the merge has filled its buttons: both flags come from the user.
            Button pro1 = cfg.FullDeviceList["SpaceMouse Pro"].ButtonList.Select(new ButtonInputActionID("HIDButton_1", CfgPropertyState.Unknown));
            Assert.True(pro1.ReadOnly.Value);
            Assert.Equal(CfgPropertyState.FromUserCfg, pro1.Hidden.State);
            Assert.Equal("Driver_Menu", cfg.ButtonAssignmentList.First().ButtonActionID.Value);

            Assert.Equal(2.0, cfg.OverallScale.Value);
            // OverallScale comes from the global user file, while Deadband comes from the default.
            Assert.Equal(CfgPropertyState.FromUserCfg, cfg.OverallScale.State);
            Assert.Equal(CfgPropertyState.FromDefaultCfg, cfg.Deadband.State);
            Assert.Equal("Pan right/left", cfg.AxisActionsList.Find(new HIDAxisID("HIDMultiAxis_X")).LocalizedName);
        }

        [Fact]
        public void Save_WritesChangesToTheUserProfileAndAResetLeavesIt()
        {
            Cfg cfg = Open(Profiles().FindDisplayNameIDCfgInfo("STR_DESKTOP"), "SpaceNavigator");
            Axis x = AxisOf(cfg, "SpaceNavigator", "HIDMultiAxis_X");
            // A changed value is marked ChangedNotSaved so that SaveAll writes it.
            x.Output.Scale.Value = 3;
            x.Output.Scale.State = CfgPropertyState.ChangedNotSaved;
            // The upper half of Z as a keystroke axis, as the panel splits an axis.
            Axis half = new Axis(new HIDAxisID("HIDMultiAxis_Z"), new HIDAxisID("Kbd_Keystroke"), CfgPropertyState.ChangedNotSaved);
            half.Input.Min = new InputMin(0, CfgPropertyState.ChangedNotSaved);
            half.Input.Max = new InputMax(511, CfgPropertyState.ChangedNotSaved);
            half.Output.Max = new OutputMax { Value = 0.5, State = CfgPropertyState.ChangedNotSaved };
            half.Output.Keystroke = new OutputKeystroke(0x04, CfgPropertyState.ChangedNotSaved);
            cfg.FullDeviceList["SpaceNavigator"].AxisList.Add(half);
            // A changed button assignment, saved even though no state is set on it.
            cfg.ButtonAssignmentList.First().ButtonActionID = new ButtonActionID("Driver_Top");
            cfg.AppOverallScale.Value = 1.5;
            cfg.AppOverallScale.State = CfgPropertyState.ChangedNotSaved;
            // Only the value is set, and its state stays FromDefaultCfg until SaveAll.
            cfg.AxisFilter.Value = AxisFilter.Dominant;
            // Creates AppUserCfg, so its macro table exists before the macro is added.
            Install.Call(cfg, "CreateAppUserCfg");
            MacroEntry macro = new MacroEntry("Copy") { Type = MacroType.KeyStroke, KeyStroke = new MacroKeyStroke("6") };
            cfg.AppUserCfg.macroTable.Add(macro.ID, macro);
            SaveAll(cfg);
            // The filter that came from the default profile is now the user's; the default's own stays put.
            Assert.Equal(CfgPropertyState.FromUserCfg, cfg.AxisFilter.State);
            // The default profile's own copy of the filter keeps its state.
            Assert.Equal(CfgPropertyState.FromDefaultCfg, cfg.AppDefCfg.DeviceList["SpaceNavigator"].AxisFilter.State);

            Assert.True(File.Exists(userCfg + "Desktop.xml"));
            // Reopened from disk, so every value below is what the user file holds.
            Cfg saved = Open(Profiles().FindDisplayNameIDCfgInfo("STR_DESKTOP"), "SpaceNavigator");
            Axis savedX = AxisOf(saved, "SpaceNavigator", "HIDMultiAxis_X");
            Assert.Equal(3.0, savedX.Output.Scale.Value);
            Assert.Equal(CfgPropertyState.FromUserCfg, savedX.Output.Scale.State);
            Assert.Equal(2.0, AxisOf(saved, "SpaceNavigator", "HIDMultiAxis_Y").Output.Scale.Value);
            // The added half is the only SpaceNavigator axis whose input starts at 0.
            Axis savedHalf = saved.FullDeviceList["SpaceNavigator"].AxisList.Single(a => a.Input.Min.Value == 0);
            // The keystroke set as 0x04 reads back with the text "A".
            Assert.Equal("A", savedHalf.Output.Keystroke.ToString());
            Assert.Equal(0.5, savedHalf.Output.Max.Value);
            Assert.Equal("Driver_Top", saved.ButtonAssignmentList.First().ButtonActionID.Value);
            Assert.Equal(1.5, saved.AppOverallScale.Value);
            Assert.Equal(AxisFilter.Dominant, saved.AxisFilter.Value);
            MacroEntry savedMacro = (MacroEntry)saved.AppUserCfg.macroTable["Copy"];
            Assert.Equal(MacroType.KeyStroke, savedMacro.Type);
            Assert.Equal(6, savedMacro.KeyStroke.UsageID);
            // Macros deleted from the user's language file stay deleted.
            File.WriteAllText(userCfg + "en-US_User.xml", "<LocalizationTables><MacroTable><MacroEntry><ID>Old</ID><KeyStroke>4</KeyStroke></MacroEntry></MacroTable></LocalizationTables>");
            LanguageUserCfg language = new LanguageUserCfg(new LanguageDefCfg());
            language.MacroTable.Clear();
            Install.Call(language, "Save");
            // Saving the cleared table leaves no macro to read back.
            Assert.Empty(new LanguageUserCfg(new LanguageDefCfg()).MacroTable);

            Button button1 = saved.FullDeviceList["SpaceNavigator"].ButtonList.Select(new ButtonInputActionID("HIDButton_1", CfgPropertyState.Unknown));
            // Resetting button 1 returns the default's assignment.
            Assert.Equal("Driver_Menu", saved.ResetButton(saved.CurrentDevice, button1).Output.ActionID.Value.Value);
            saved.AppOverallScale = saved.Reset_AppOverallScale(saved.AppOverallScale);
            Assert.Equal(CfgPropertyState.Missing, saved.AppOverallScale.State);
            // The reset also rewrites the user file, which no longer holds OverallScale.
            Assert.DoesNotContain("OverallScale", File.ReadAllText(userCfg + "Desktop.xml"));
            Cfg reset = null;
            // Reopening shows no messages, and button 1 is back to its default assignment on disk.
            Assert.Equal("", Install.MessagesOf(() => reset = Open(Profiles().FindDisplayNameIDCfgInfo("STR_DESKTOP"), "SpaceNavigator")));
            Assert.Equal("Driver_Menu", reset.ButtonAssignmentList.First().ButtonActionID.Value);
        }

        [Fact]
        public void AxisFilter_SavedOverTheDefaultIsResetToIt()
        {
            Cfg cfg = Open(Profiles().FindDisplayNameIDCfgInfo("STR_DESKTOP"), "SpaceNavigator");
            Assert.Equal(CfgPropertyState.FromDefaultCfg, cfg.AxisFilter.State);
            cfg.AxisFilter.Value = AxisFilter.Dominant;
            // The filter is saved to the user file with FromDefaultCfg state, as in the save test.
            SaveAll(cfg);
            // The reset brings back the default's state and removes the value from the user file.
            cfg.AxisFilter = cfg.ResetAxisFilter(cfg.CurrentDevice, cfg.AxisFilter);
            Assert.Equal(CfgPropertyState.FromDefaultCfg, cfg.AxisFilter.State);
            Assert.DoesNotContain("Dominant", File.ReadAllText(userCfg + "Desktop.xml"));
        }

        [Fact]
        public void ExeProfile_IsWrittenFoundMatchedToItsProgramAndDeleted()
        {
            CfgSignature signature = new CfgSignature("gedit.exe", "Gedit", "Untitled Document 1", WindowCaptionSearch.PerfectMatch);
            // A new profile for gedit.exe, with its file under the user Cfg folder.
            CfgInfo info = new CfgInfo(false, install.AppData + "\\dravaNo\\obviRoWare\\Cfg\\gedit.xml", "Text editor", "Text editor", "", TransportMechanism.S80, signature);
            // SaveAll creates the profile's file.
            SaveAll(Open(info, "SpaceNavigator"));

            // Found with a signature built anew from the same values.
            CfgInfo found = Profiles().FindCfgSignature(new CfgSignature("gedit.exe", "Gedit", "Untitled Document 1", WindowCaptionSearch.PerfectMatch));
            Assert.Equal("Text editor", found.DisplayNameID);
            Assert.False(found.CfgSignature == null);
            Assert.True(found.CfgSignature != null);
            Type exeScore = typeof(Cfg).Assembly.GetType("_tortaNor.ExeScore");
            // Builds an ExeScore from the stored signature and a candidate window of gedit.exe
            // with the given class name and caption, searched Anywhere, and reads its Score.
            Func<string, string, int> score = (className, caption) => (int)exeScore.GetProperty("Score").GetValue(
                Activator.CreateInstance(exeScore, found.CfgSignature, new CfgSignature("gedit.exe", className, caption, WindowCaptionSearch.Anywhere)));
            // A caption that differs only in case still matches, giving 8 | 16 | 32.
            Assert.Equal(8 | 16 | 32, score("Gedit", "untitled document 1"));
            // A different caption or a different class name gives 0.
            Assert.Equal(0, score("Gedit", "Untitled Document 2"));
            Assert.Equal(0, score("Other", "Untitled Document 1"));

            File.Delete(found.FileName);
            // Once the file is gone, a fresh list no longer finds the signature.
            Assert.Null(Profiles().FindCfgSignature(signature));
        }

        [Fact]
        public void DeviceList_YieldsTheDriversDevicesWhoseHandlesReachIt()
        {
            DeviceInfoList devices = new DeviceInfoList(IntPtr.Zero);
            Assert.Equal(new[] { "SpaceNavigator", "SpaceMouse Pro" }, devices.Select(d => d.Name));
            // Button counts are listed per device, in the same order as the names.
            Assert.Equal(new[] { 2, 15 }, devices.Select(d => d.NumberOfButtons));
            DeviceInfo pro = devices["SpaceMouse Pro"];
            Assert.True(pro.OnScreenDisplay);
        }

        [Fact]
        public void ErrorPaths_BadProfileIsSkippedMissingLanguageFallsBackDuplicateMacroStopsReading()
        {
            // The third argument is empty, so this profile has no Transport element.
            File.WriteAllText(userCfg + "NoTransport.xml", string.Format(Profile, "No transport", "x.exe", "", ""));
            // The macro ID M appears twice, and a Devices section follows the macro table.
            File.WriteAllText(userCfg + "Twice.xml", string.Format(Profile, "Twice", "twice.exe", "<Transport>S80</Transport>",
                "<MacroTable><MacroEntry><ID>M</ID><KeyStroke>4</KeyStroke></MacroEntry><MacroEntry><ID>M</ID><KeyStroke>5</KeyStroke></MacroEntry></MacroTable>" +
                "<Devices><Device><Name>SpaceNavigator</Name><VendorID>046D</VendorID><ProductID>C626</ProductID></Device></Devices>"));
            // No language files are shipped for fr-FR, so names must fall back.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");

            CfgList list = Profiles();
            // The profile without Transport is left out of the list.
            Assert.DoesNotContain(list, c => c.DisplayNameID == "No transport");
            Assert.Equal("Desktop", list.FindDisplayNameIDCfgInfo("STR_DESKTOP").DisplayName);
            AppUserCfg twice = new AppUserCfg(list.FindDisplayNameIDCfgInfo("Twice"));
            // The first entry for M is kept, and reading stops there, so the Devices after it are
            // never read.
            Assert.Equal(4, ((MacroEntry)twice.macroTable["M"]).KeyStroke.UsageID);
            Assert.Empty(twice.DeviceList);
            // A profile that no row shows is not found, before and after all profiles are shown.
            CategorizedList rows = new CategorizedList(list);
            CfgInfo gone = new CfgInfo { DisplayNameID = "Gone" };
            Assert.Equal(-1, rows.GetSelectIndex(gone, list));
            // Asked twice, because the first lookup can change which rows are shown.
            Assert.Equal(-1, rows.GetSelectIndex(gone, list));

            // A base file that does not parse is reported.
            Cfg any = new Cfg(null);
            File.WriteAllText(install.Home + "Cfg/Base.xml", "<Base><Devices>");
            // The parse error is shown as a message starting with "BaseCfg: ".
            Assert.Contains("BaseCfg: ", Install.MessagesOf(() => new Cfg(null)));
            // A home without its Cfg folder gives no templates, and the profile list reports it.
            Directory.Move(install.Home + "Cfg", install.Home + "Cfg.gone");
            // With the Cfg folder moved away, the template list is empty.
            Assert.Empty(new CfgTemplateList(any));
            Assert.Contains("CfgList: RefillList: Exception: ", Install.MessagesOf(() => Profiles()));
            // A LogLevel written without a format reads back as the same value.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml("<Settings/>");
            // Written with no format given, then parsed from the element's text.
            new UIntWithState(0x1F, CfgPropertyState.FromUserCfg).WriteToXml(doc.DocumentElement, "LogLevel", new System.Xml.XmlNamespaceManager(doc.NameTable));
            Assert.Equal(0x1Fu, new UIntWithState().Parse(doc.DocumentElement.InnerText, CfgPropertyState.FromUserCfg).Value);
            // A new button input clones.
            Assert.Equal(HIDButtonID.HIDUnspecified, ((ButtonInput)new ButtonInput().Clone()).ActionID.Value.Value);
        }
    }
}
