/*
 * Loads a user configuration from its XML file into the inherited AppCfg lists, lets the editor
 * add or overwrite user entries, and writes them back into the same XmlDocument. The constructor
 * fills xmlDocument and then calls ReadFromXml. The CreateIfNeeded overloads build a user device,
 * axis, button bank or button when no matching one exists yet. The SaveElement overloads store a
 * clone of a value on such an entry and mark it FromUserCfg. Save then updates xmlDocument section
 * by section through the WriteToXml overloads and the device and ButtonUI writers, and writes it
 * over cfgInfo.FileName, so it depends on the document and cfgInfo left by the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Xml;

namespace _tortaNor
{
	/// <summary>
	/// xml data structures to represent Kachina.AppUsrCfg and the Kachina.SysUsrCfg Actions part;
	/// and routine to read those files
	/// </summary>
	public class AppUserCfg : AppCfg
    {
        /// <summary>
        /// Constructor sets cfgInfo and loads information from an Xml file.
        /// </summary>
        /// <param name="appInfo">Information from a certain working folder</param>
        public AppUserCfg(CfgInfo appInfo)
		{
            // errStr is passed by ref to ReadFromXml, and the NullReferenceException handler
            // prints its value then; it stays "unknown" unless ReadFromXml changes it.
            string errStr = "unknown";

			try
			{
                // A default profile has no user file of its own, so the constructor stops before
                // cfgInfo is set or anything is loaded.
                if (appInfo.DefaultFlag)
                {
                    return;
                }

                cfgInfo = appInfo;

                // Up to 10 load attempts 200 ms apart, so a file held by another process is waited
                // on for about 2 seconds; after the tenth failure the loop simply ends and reading
                // goes on with xmlDocument as it is.
                for (int retries = 0; retries < 10; retries++)
                {
                    try
                    {
                        xmlDocument.Load( appInfo.FileName );
                        break;
                    }
                    catch (FileNotFoundException)
                    {
                        // No user file yet: the constructor returns with cfgInfo set but nothing
                        // read, and Save can later build the file from an empty document because
                        // it replaces a missing root.
                        return;
                    }
                    catch (IOException) 
                    {
                        // An IOException such as a sharing violation is treated as a busy file, so
                        // the load is tried again after the pause.
                        Thread.Sleep(200);
                    }
                    catch (XmlException)
                    {
                        // Malformed XML does not mend by waiting: it goes to the handler below,
                        // which names the file and the parse error.
                        throw;
                    }
                    catch (Exception) 
                    {
                        // Any other load failure is retried the same way as a busy file.
                        Thread.Sleep(200);
                    }
                }

                // Reached after the load loop; entries read here are tagged FromUserCfg, which is
                // the state the AxisList lookups use to tell user axes from base or default ones.
                ReadFromXml(CfgPropertyState.FromUserCfg, ref errStr);
            }
			catch (FileNotFoundException e)
			{
                // Every failure is only reported on the console; the constructor never rethrows,
                // so a caller can get an object whose lists are partly filled.
                Console.WriteLine("AppUserCfg:  " + e.Message);
            }
            catch (FormatException e)
            {
                Console.WriteLine("AppUsrCfg: Invalid XML format: " + e.Message );
            }
            catch (NullReferenceException e)
            {
                // errStr here names the element that was being read when the null reference
                // occurred, as far as ReadFromXml has updated it.
                Console.WriteLine("AppUserCfg: Error (" + e.Message + ") getting " + errStr + " element from " + appInfo.FileName );
            }
			catch (Exception e)
			{
                // A rethrown XmlException also lands here, since it is not one of the more
                // specific types caught above.
                Console.WriteLine("AppUserCfg: Exception (" + e.Message + ") reading " + appInfo.FileName);
			}
        }

        /// <summary>
        /// create a new device based on info given for device and baseCfg
        /// </summary>
        public Device CreateIfNeeded(DeviceInfo searchFor, BaseCfg baseCfg)
        {
            Device returnDevice;

            // DeviceList is looked up by device name and a null result means no user device yet;
            // the new Device is built from the base config's device of the same name, so later
            // edits land on the user entry and not on the base config.
            if ((returnDevice = DeviceList[searchFor.Name]) == null)
            {
                Device baseCfgDevice = baseCfg.DeviceList[searchFor.Name];
                DeviceList.Add(returnDevice = new Device(baseCfgDevice));
            }

            return returnDevice;
        }

        /// <summary>
        /// create a new device based on the given device
        /// </summary>
        public Device CreateIfNeeded(Device searchFor)
        {
            Device returnDevice;

            // Same as the overload above, but the new user device is built from the given device
            // instead of a base config lookup.
            if ((returnDevice = DeviceList[searchFor.Name]) == null)
            {
                DeviceList.Add(returnDevice = new Device(searchFor));
            }

            return returnDevice;
        }

        public Axis CreateIfNeeded(Device device, Axis searchFor)
        {
            Axis returnAxis;

            // AxisList.Select matches on the input action ID value plus input Min and Max, so the
            // two halves of one input are separate axes; a new axis is built from searchFor and
            // tagged FromUserCfg.
            if ((returnAxis = device.AxisList.Select(searchFor)) == null)
            {
                device.AxisList.Add(returnAxis = new Axis(searchFor, CfgPropertyState.FromUserCfg));
            }

            return returnAxis;
        }

        public ButtonBank CreateIfNeeded(Device device, ButtonBank searchFor)
        {
            ButtonBank returnButtonBank;
            // A null searchFor adds a new default bank on every call without first looking for an
            // existing one; its name is STR_DEFAULT_BUTTONBANK and its ID is Default.
            if (searchFor == null)
            {
                device.ButtonBankList.Add(returnButtonBank = new ButtonBank(new ButtonBankName("STR_DEFAULT_BUTTONBANK", CfgPropertyState.FromUserCfg), new ButtonBankName("Default", CfgPropertyState.FromUserCfg), CfgPropertyState.FromUserCfg));
            }
            else
            {
                // When no bank matches, the new bank takes only the Name and ID of searchFor.
                if ((returnButtonBank = device.ButtonBankList.Select(searchFor)) == null)
                {
                    device.ButtonBankList.Add(returnButtonBank = new ButtonBank(searchFor.Name, searchFor.ID, CfgPropertyState.FromUserCfg));
                }
            }

            return returnButtonBank;
        }

        public Button CreateIfNeeded(ButtonBank buttonBank, Button searchFor)
        {
            Button returnButton;
            if ((returnButton = buttonBank.ButtonList.Select(searchFor)) == null)
            {
                // Only the input action ID value of searchFor is carried into the new button.
                buttonBank.ButtonList.Add(returnButton = new Button(searchFor.Input.ActionID.Value, CfgPropertyState.FromUserCfg));
            }

            return returnButton;
        }

        internal void DeleteAxis(Device device, Axis searchForAxis)
        {
            // The device is found again by name in this config's DeviceList rather than used
            // directly, and AxisList.Remove drops only the first axis matching input action ID,
            // Min, Max and state.
            DeviceList[device.Name].AxisList.Remove( searchForAxis );
        }

        /* begin save table calls */
        public void SaveElement(Device device, Axis axis, OutputScale outputScale)
        {
            // Every SaveElement overload follows this pattern: a null container throws a plain
            // Exception, the value stored is the result of Clone rather than the caller's object,
            // and the stored object is then marked FromUserCfg so it counts as a user setting.
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Output.Scale = (OutputScale)outputScale.Clone();
            // State is set after the assignment, so it is the stored object that carries
            // FromUserCfg.
            axis.Output.Scale.State = CfgPropertyState.FromUserCfg;
        }


        public void SaveElement(Device device, Axis axis, OutputRepeatStyle outputRepeatStyle)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Output.RepeatStyle = (OutputRepeatStyle)outputRepeatStyle.Clone();
            axis.Output.RepeatStyle.State = CfgPropertyState.FromUserCfg;
        }


        public void SaveElement(Device device, Axis axis, OutputMaxEventRate outputMaxEventRate)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Output.MaxEventRate = (OutputMaxEventRate)outputMaxEventRate.Clone();
            axis.Output.MaxEventRate.State = CfgPropertyState.FromUserCfg;
        }


        public void SaveElement(Device device, Axis axis, OutputModifierMask outputModifierMask)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Output.ModifierMask = (OutputModifierMask)outputModifierMask.Clone();
            axis.Output.ModifierMask.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, Axis axis, OutputKeystroke outputKeystroke)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Output.Keystroke = (OutputKeystroke)outputKeystroke.Clone();
            axis.Output.Keystroke.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, Axis axis, InputMin inputMin)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Input.Min = (InputMin)inputMin.Clone();
            axis.Input.Min.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, Axis axis, InputMax inputMax)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Input.Max = (InputMax)inputMax.Clone();
            axis.Input.Max.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, Axis axis, InputDeadband inputDeadband)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Input.Deadband = (InputDeadband)inputDeadband.Clone();
            axis.Input.Deadband.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, AxisFilterWithState axisFilter)
        {
            if (device == null || axisFilter == null)
            {
                throw new Exception("SaveElement: device or axisFilter is null");
            }
            // The axis filter belongs to the device, so this overload checks and writes the device
            // itself and needs no axis.
            device.AxisFilter = (AxisFilterWithState)axisFilter.Clone();
            device.AxisFilter.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, Axis axis, OutputReversed outputReversed)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Output.Reversed = (OutputReversed)outputReversed.Clone();
            axis.Output.Reversed.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, Axis axis, Enabled enabled)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            // Enabled sits on the axis directly, not under its Input or Output.
            axis.Enabled = (Enabled)enabled.Clone();
            axis.Enabled.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, Axis axis, AxisOutputActionID outputActionID)
        {
            if (device == null || axis == null)
            {
                throw new Exception("SaveElement: device or axis is null");
            }
            axis.Output.ActionID = (AxisOutputActionID)outputActionID.Clone();
            axis.Output.ActionID.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, ButtonBank buttonBank, Button button, BoolWithState readOnlyFlag)
        {
            if (device == null || buttonBank == null || button == null)
            {
                throw new Exception("SaveElement: device, buttonBank or button is null");
            }
            // Button overloads require device, bank and button to be non-null before the button is
            // changed.
            button.ReadOnly = (BoolWithState)readOnlyFlag.Clone();
            button.ReadOnly.State = CfgPropertyState.FromUserCfg;
        }

        public void SaveElement(Device device, ButtonBank buttonBank, Button button, ButtonOutputActionID outputActionID)
        {
            if (device == null || buttonBank == null || button == null)
            {
                throw new Exception("SaveElement: device, buttonBank or button is null");
            }
            button.Output.ActionID = (ButtonOutputActionID)outputActionID.Clone();
            button.Output.ActionID.State = CfgPropertyState.FromUserCfg;
        }
        /* end save table calls*/


        /// <summary>
        /// update the xml document;
        /// only write what has changed; operate on this.xmldocument
        /// </summary>
        internal void Save()
        {
            // protection against exceptions 
            // under normal circumstances we should've checked if saving is possible before calling this function
            try
            {
                // check if user profile needs to be converted to the new format
                if (xmlDocument.DocumentElement == null || xmlDocument.DocumentElement.Name != "AppCfg")
                {
                    // user profile is from older version of the app so replace its content with empty document
                    xmlDocument.LoadXml("<?xml version='1.0' encoding='UTF-8' standalone='no'?><AppCfg Default='false' xmlns=''></AppCfg>");
                }

                // These writers run after the root check because each one works from
                // DocumentElement; the WriteToXml overloads below append any missing section under
                // the root, so a new file gets them in this call order.
                cfgInfo.WriteToXml( xmlDocument, namespaceManager );
                WriteToXml( xmlDocument, namespaceManager, AppOverallScale );
                WriteToXml( xmlDocument, namespaceManager, axisActionList );
                WriteToXml( xmlDocument, namespaceManager, buttonActionList );
                WriteToXml( xmlDocument, namespaceManager, macroTable );
                DeviceList.WriteToXml( xmlDocument, namespaceManager );
                ButtonUI.WriteToXml(xmlDocument, namespaceManager);

                // save changes
                bool saveSucessfull = false;
                // Up to 10 save attempts 200 ms apart, as in the constructor; only IOException is
                // retried, while any other error leaves the loop at once for the outer catch.
                for (int retries = 0; retries < 10; retries++)
                {
                    try
                    {
                        xmlDocument.Save(cfgInfo.FileName);
                        saveSucessfull = true;
                        break;
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(200);
                    }
                }
                if (!saveSucessfull)
                {
                    // Shown only when all 10 attempts hit an IOException; nothing is thrown to the
                    // caller.
                    MessageBox.Show("AppUserCfg.Save: Failed to write file. Another process is using it?  Try to save again.", "tortaNor");
                }
            }
            catch (Exception saveExc)
            {
                // Any other failure, in the writers or in saving, ends up here as a message box,
                // so Save never throws.
                MessageBox.Show("AppUserCfg.Save: Exception: " + saveExc.Message, "tortaNor");
            }

            // check if save was successful
            if (!File.Exists(cfgInfo.FileName))
            {
                // This check runs even after an error was shown; it only notices a missing file,
                // not one that exists but holds older content.
                MessageBox.Show("Error writing user profile: " + cfgInfo.FileName + " File doesn't exist", "tortaNor");
            }
        }

        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, AppOverallScale appOverallScale)
        {
            // The // path searches the whole document for the first Settings element, not only the
            // root's direct children.
            XmlNode settingsNode = xmlDocument.DocumentElement.SelectSingleNode("//Settings", namespaceManager);
            if (settingsNode == null)
            {
                // Settings is created whatever the scale's state is, so after Save the document
                // always has a Settings element even when it stays empty.
                settingsNode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("Settings", ""));
            }

            // A Missing value (a reset) deletes the user override, so the default value applies
            // again next time. Any other state leaves the node as it is.
            if (appOverallScale.State == CfgPropertyState.Missing)
            {
                // remove user node
                XmlNode userOverallScaleNode = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OverallScale", namespaceManager);
                if (userOverallScaleNode != null)
                {
                    settingsNode.RemoveChild(userOverallScaleNode);
                }
            }

            if (appOverallScale.State == CfgPropertyState.FromUserCfg)
            {
                // A user value either updates the existing OverallScale node or creates one, with
                // its text taken from appOverallScale.ToString().
                XmlNode userOverallScaleNode = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OverallScale", namespaceManager);
                if (userOverallScaleNode == null)
                {
                    userOverallScaleNode = settingsNode.AppendChild(xmlDocument.CreateElement("OverallScale", ""));
                }
                userOverallScaleNode.InnerText = appOverallScale.ToString();
            }
        }

        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, AxisActionList actionList)
        {
            XmlNode axisActionsNode = xmlDocument.DocumentElement.SelectSingleNode("//AxisActions", namespaceManager);
            // The section is only created when there is something to write; with an empty list and
            // no section, nothing is created and the loop below does not run, so the null node is
            // never used.
            if (axisActionsNode == null && actionList.Count > 0)
            {
                axisActionsNode = 
                    xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("AxisActions", ""));
            }

            // remove all axis actions
            if (axisActionsNode != null)
            {
                // RemoveAll clears children and attributes, so the whole list is rewritten on each
                // save and actions removed from the list also vanish from the file.
                axisActionsNode.RemoveAll();
            }

            // add axis actions from the list
            foreach (AxisAction axisAction in actionList)
            {
                // Each action becomes an AxisAction element with ID and Name children and a Type
                // attribute.
                XmlNode axisActionNode = axisActionsNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("AxisAction", ""));
                XmlNode idNode = axisActionNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("ID", ""));
                XmlNode nameNode = axisActionNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("Name", ""));
                idNode.InnerText = axisAction.ID;
                nameNode.InnerText = axisAction.Name;

                XmlNode newAtt = axisActionNode.OwnerDocument.CreateAttribute("Type", ""); 
                newAtt.InnerText = axisAction.Type;
                axisActionNode.Attributes.SetNamedItem(newAtt);

                // The Type string picks the extra children, and the cast requires the runtime
                // class to match it or an InvalidCastException ends up in Save's catch; other
                // types get only ID and Name.
                if (axisAction.Type == "DLL")
                {
                    DllAxisAction dllAction = (DllAxisAction)axisAction;

                    XmlNode executableNode = axisActionNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("Executable"));
                    XmlNode functionNode = axisActionNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("Function"));
                    XmlNode argNode = axisActionNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("Arg"));
                    executableNode.InnerText = dllAction.Executable;
                    functionNode.InnerText = dllAction.Function;
                    argNode.InnerText = dllAction.Arg;
                 }
                else if (axisAction.Type == "Exe")
                {
                    // Exe actions store Executable and Arg but no Function.
                    ExeAxisAction exeAction = (ExeAxisAction)axisAction;

                    XmlNode executableNode = axisActionNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("Executable"));
                    XmlNode argNode = axisActionNode.AppendChild(axisActionsNode.OwnerDocument.CreateElement("Arg"));
                    executableNode.InnerText = exeAction.Executable;
                    argNode.InnerText = exeAction.Arg;
                }
            }
        }

        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, ButtonActionList actionList)
        {
            // Button actions use the same layout and the same create-only-when-needed rule as axis
            // actions, with an extra AppCommand type.
            XmlNode buttonActionsNode = xmlDocument.DocumentElement.SelectSingleNode("//ButtonActions", namespaceManager);
            if (buttonActionsNode == null && actionList.Count > 0)
            { 
                buttonActionsNode = 
                    xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("ButtonActions", ""));
            }

            // remove all button actions
            if (buttonActionsNode != null)
            {
                // The section is cleared and rebuilt from actionList, so its content always
                // mirrors the list at save time.
                buttonActionsNode.RemoveAll();
            }

            // add button actions from the list
            foreach (ButtonAction buttonAction in actionList)
            {
                XmlNode buttonActionNode = buttonActionsNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("ButtonAction", ""));
                XmlNode idNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("ID", ""));
                XmlNode nameNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("Name", ""));
                idNode.InnerText = buttonAction.ID;
                nameNode.InnerText = buttonAction.Name;

                XmlNode newAtt = buttonActionNode.OwnerDocument.CreateAttribute("Type", ""); 
                newAtt.InnerText = buttonAction.Type;
                buttonActionNode.Attributes.SetNamedItem(newAtt);

                if (buttonAction.Type == "DLL")
                {
                    DllButtonAction dllAction = (DllButtonAction)buttonAction;

                    XmlNode executableNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("Executable"));
                    XmlNode functionNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("Function"));
                    XmlNode argNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("Arg"));
                    executableNode.InnerText = dllAction.Executable;
                    functionNode.InnerText = dllAction.Function;
                    argNode.InnerText = dllAction.Arg;
                 }
                else if (buttonAction.Type == "Exe")
                {
                    ExeButtonAction exeAction = (ExeButtonAction)buttonAction;

                    XmlNode executableNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("Executable"));
                    XmlNode argNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("Arg"));
                    executableNode.InnerText = exeAction.Executable;
                    argNode.InnerText = exeAction.Arg;
                }
                else if (buttonAction.Type == "AppCommand")
                {
                    // AppCommand actions store only their AppCmdID besides ID and Name.
                    AppCommandButtonAction appCmdAction = (AppCommandButtonAction)buttonAction;

                    XmlNode appCmdIDNode = buttonActionNode.AppendChild(buttonActionsNode.OwnerDocument.CreateElement("AppCmdID"));
                    appCmdIDNode.InnerText = appCmdAction.AppCmdID;
                }
            }
        }

        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, Hashtable macroTable)
        {
            // Unlike the action sections, MacroTable is created even when there are no macros, so
            // Save always leaves one.
            XmlNode macroTableNode = xmlDocument.DocumentElement.SelectSingleNode("//MacroTable", namespaceManager);
            if (macroTableNode == null)
            {
                macroTableNode = 
                    xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("MacroTable", ""));
            }

            // remove all macro entries
            macroTableNode.RemoveAll();
            // A Hashtable enumerates in no defined order, so the MacroEntry elements may come out
            // in a different order from one save to the next.
            foreach (DictionaryEntry dictEntry in this.macroTable)
            {
                MacroEntry macroEntry = (MacroEntry)dictEntry.Value;
                XmlNode macroEntryNode = macroTableNode.AppendChild(macroTableNode.OwnerDocument.CreateElement("MacroEntry", ""));
                XmlNode idNode = macroEntryNode.AppendChild(macroEntryNode.OwnerDocument.CreateElement("ID", ""));
                idNode.InnerText = macroEntry.ID;
                if (macroEntry.Type == MacroType.KeyStroke)
                {
                    XmlNode keyStrokeNode = macroEntryNode.AppendChild(macroEntryNode.OwnerDocument.CreateElement("KeyStroke", ""));
                    // UsageID is written as uppercase hex without a prefix; for example 30 becomes
                    // "1E".
                    keyStrokeNode.InnerText = macroEntry.KeyStroke.UsageID.ToString("X");
                }
                else if (macroEntry.Type == MacroType.Sequence)
                {
                    XmlNode sequenceNode = macroEntryNode.AppendChild(macroEntryNode.OwnerDocument.CreateElement("Sequence", ""));
                    // Sequence elements are written in list order; elements of any type other than
                    // KeyPress or KeyRelease produce no node.
                    foreach (MacroElement macroElement in macroEntry.SequenceList.List)
                    {
                        switch (macroElement.Type)
                        {
                            case MacroElementType.KeyPress:
                                XmlNode keyStrokeNode = sequenceNode.AppendChild(sequenceNode.OwnerDocument.CreateElement("KeyPress", ""));
                                keyStrokeNode.InnerText = macroElement.UsageID.ToString("X");
                                break;
                            case MacroElementType.KeyRelease:
                                keyStrokeNode = sequenceNode.AppendChild(sequenceNode.OwnerDocument.CreateElement("KeyRelease", ""));
                                keyStrokeNode.InnerText = macroElement.UsageID.ToString("X");
                                break;
                        }
                    }
                }
            }
        }
    }
}
