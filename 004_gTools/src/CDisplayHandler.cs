/*
 * Switches one working-area panel between a set of user-control screens, one per DisplayType, and
 * routes file choices and file commands from the list tree to whichever screen is active.
 * SetActiveDisplay is the hub. It first tears down the screen recorded in LastSelectedDisplayType,
 * either by hiding it so the instance survives or by destroying it. It then builds or re-shows the
 * screen for the new type through the matching Create_ method. Each screen is a lazily built field
 * that is null whenever it has been destroyed, so every Destroy_ and Invisible_ method checks for
 * null first. While the update screen is up, any open manual and help file is closed, and it is
 * reopened when that screen goes away.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows;
#pragma warning disable 612, 618

using SyroTix;
using gTools;
using FirmwareUpdaterDLL;

namespace gTools
{   
    /// <summary>
    /// Holds at most one instance of each screen and shares the caller's panel, list tree,
    /// navigator and CConfigData with them.
    /// </summary>
    public class CDisplayHandler
    {
        /// <summary>
        /// The type whose screen should be showing. SetFile, the private file-command dispatch and
        /// HelpPage all read it, and RefreshScreen_Handler passes it back into SetActiveDisplay.
        /// </summary>
        DisplayType SelectedDisplayType = DisplayType.None;
        /// <summary>
        /// The type whose screen is currently built or shown; it picks the teardown step at the
        /// start of SetActiveDisplay and the control SafetySave checks. Both fields are assigned
        /// only inside SetActiveDisplay and start as None, so between calls they hold the same
        /// value.
        /// </summary>
        DisplayType LastSelectedDisplayType = DisplayType.None;

        /// <summary>
        /// Raised by KillApplication_Handler when the update screen raises its own kill event; this
        /// class only forwards it, and nothing happens if no one has subscribed.
        /// </summary>
        public event KillApplication_Delegate KillApplication_Event;

        // ************ System variables
        CConfigData ConfigData;
        /// <summary>
        /// Passed into the IR, serial and Submitiator screens when they are built; this class makes
        /// no other use of it.
        /// </summary>
        CUniversalCommands UniversalCommands;

        // ************ User controls
        HIR_Display uc_HIR_Display;
        /// <summary>
        /// The screen fields in this block are each null until their Create_ method builds them,
        /// and again after their Destroy_ method disposes them. Screens that are only hidden keep
        /// their instance, so their state survives a switch.
        /// </summary>
        HSR_Display uc_HSR_Display;
        TLanguage_Display uc_Language_Display;
        CKeyManager_Display uc_MySystemsKeyManager_Display;
        CMySystems_Display uc_MySystems_Display;
        // ************ User controls
        FirmwareUpdaterDLL.FirmwareUpdaterDLL uc_JoyceDLL_Display; // Joyce Firmware
        /// <summary>
        /// Built anew on each visit to the Update type and destroyed on leaving it; building it is
        /// what closes the manual and help files.
        /// </summary>
        CUpdate_Display uc_UpdateLibrary;
        /// <summary>
        /// Never set back to null by this class: its Destroy_ method only hides it and stops
        /// scanning, so one instance is reused for the life of the handler once built.
        /// </summary>
        CNetwork_Display uc_Network_Display;
        CManualDisplay uc_Manual_Display;
        CHelpDisplay uc_Help_Display;
        CIconDisplay uc_Icon_Display;
        CUploadResources_Display uc_UploadResources_Display;
        CHLService_Display uc_HLSevice_Display;
        CSubmitiator_Display uc_Submitiator_Display;
        CRegistration_Display uc_Registration_Display;
        CRSS_Display uc_RSS_Display;
        // ************ CListTree
        CListTree uc_ListTree;
        /// <summary>
        /// Enabled or disabled to match the flag the firmware screen reports through
        /// uc_JoyceDLL_TransferStatusEvent.
        /// </summary>
        CMainNavigator uc_MainNavigation;
        // ************ Windows Controls
        private ImageList StatusImages;
        /// <summary>
        /// Parent of every screen; each Create_ method sizes its control to this panel and docks it
        /// to fill it.
        /// </summary>
        private Panel pn_Library_WorkingArea;

        /// <summary>
        /// Cleared while a list-tree event is being handled, so any SetActiveDisplay call reached
        /// during that handling does not push the type back into the list tree that raised the
        /// event.
        /// </summary>
        bool m_bReloadList = true;
        /// <summary>
        /// File names saved by Create_Update_Display before it closes the manual and help screens,
        /// and reopened by Destroy_Update_Display. "close" is the name those screens are sent to
        /// close their file; like the empty string, it means nothing is to be reopened.
        /// </summary>
        string LastManualFile = "close";
        string LastHelpFile = "close";
        

        /// <summary>
        /// Stores the shared objects and subscribes to the list tree's two file events. No screen
        /// is built here; the first SetActiveDisplay call does that.
        /// </summary>
        public CDisplayHandler(Panel p, CUniversalCommands u, CConfigData c, ImageList i, CListTree uc, CMainNavigator uc_nav)
        {
            uc_MainNavigation = uc_nav;
            uc_ListTree = uc;
            StatusImages = i;
            pn_Library_WorkingArea = p;
            ConfigData = c;
            UniversalCommands = u;
            uc_ListTree.FileCommand_Event += new FileCommand_Delegate(FileCommand_Handler);
            uc_ListTree.SetFile_Event += new SetFile_Delegate(Setfile_Handler);
        }
        /// <summary>
        /// Runs when a file is picked in the list tree. The reload flag is cleared around the
        /// dispatch and set again afterwards.
        /// </summary>
        private void Setfile_Handler(string filename, bool editible)
        {
            m_bReloadList = false;
            SetFile(filename, editible);
            m_bReloadList = true;
        }
        /// <summary>
        /// Runs when the list tree issues a file command, with the same flag handling as
        /// Setfile_Handler.
        /// </summary>
        private void FileCommand_Handler(FileCommand command, string activePath, bool sortMode)
        {
            m_bReloadList = false;
            SetFileCommand(command, activePath, sortMode);
            m_bReloadList = true;
        }
        /// <summary>
        /// Switches the working area in two steps: tear down the previous type, then build or
        /// re-show the new one. Calling it with the type already active still runs both steps. For
        /// example, with both fields at Update, Destroy_Update_Display disposes the screen and
        /// reopens saved files, then Create_Update_Display rebuilds it from scratch. With both at
        /// IR, the screen is just hidden and then unhidden.
        /// </summary>
        public void SetActiveDisplay(DisplayType type)
        {
            SelectedDisplayType = type;

            // Skipped while a list-tree event handler is running; see m_bReloadList.
            if (m_bReloadList)
            {
                uc_ListTree.SetActiveDisplay(SelectedDisplayType);
            }

            // Types sent to Invisible_ methods keep their control and its state for the next
            // visit. The rest are disposed and rebuilt next time, except Network, whose Destroy_
            // method only hides it.
            switch (LastSelectedDisplayType)
            {
                case DisplayType.None:
                    break;
                case DisplayType.IR:
                    Invisible_HIR_Display();
                    break;
                case DisplayType.Serial:
                    Invisible_HSR_Display();
                    break;
                case DisplayType.Language:
                    Destroy_Language_Display();
                    break;
                case DisplayType.Manuals:
                    Invisible_Manual_Display();
                    break;
                case DisplayType.Help:
                    Invisible_Help_Display();
                    break;
                case DisplayType.MySystemOverview:
                    Invisible_MySystemOverview_Display();
                    break;
                case DisplayType.MySystemKeyManager:
                    Destroy_KeyManager_Display();
                    break;
                case DisplayType.Firmware:
                    Destroy_Firmware_Display();
                    break;
                case DisplayType.Icon:
                    Destroy_Icon_Display();
                    break;
                case DisplayType.Update:
                    Destroy_Update_Display();
                    break;
                case DisplayType.Network:
                    Destroy_Network_Display();
                    break;
                case DisplayType.UploadResources:
                    Destroy_UploadResources_Display();
                    break;
                case DisplayType.HLService:
                    Invisible_HLSevicen_Display();
                    break;
                case DisplayType.Submitiator:
                    Destroy_Submitiator_Display();
                    break;
                case DisplayType.Registration:
                    Destroy_Registration_Display();
                    break;
                case DisplayType.RSS:
                    Invisible_RSS_Display();
                    break;
                default:
                    break;
            }

            // Recorded before creation, so the next call and SafetySave act on this type even when
            // it builds nothing, as with None or TrainingGuide.
            LastSelectedDisplayType = SelectedDisplayType;
           
            // Create_ methods build the control on first use and otherwise re-show the surviving
            // instance. TrainingGuide has no screen here, so nothing is shown by this class for
            // it.
            switch (SelectedDisplayType)
            {
                case DisplayType.None:
                    break;
                case DisplayType.IR:
                    Create_HIR_Display();
                    break;
                case DisplayType.Serial:
                    Create_HSR_Display();
                    break;
                case DisplayType.Language:
                    Create_Language_Display();
                    break;
                case DisplayType.Manuals:
                    Create_Manual_Display();
                    break;
                case DisplayType.Help:
                    Create_Help_Display();
                    break;
                case DisplayType.MySystemOverview:
                    Create_MySystemOverview_Display();
                    break;
                case DisplayType.MySystemKeyManager:
                    Create_KeyManager_Display();
                    break;
                case DisplayType.Firmware:
                    Create_Firmware_Display();
                    break;
                case DisplayType.Icon:
                    Create_Icon_Display();
                    break;
                case DisplayType.Update:
                    Create_Update_Display();
                    break;
                case DisplayType.Network:
                    Create_Network_Display();
                    break;
                case DisplayType.UploadResources:
                    Create_UploadResources_Display();
                    break;
                case DisplayType.HLService:
                    Create_HLSevice_Display();
                    break;
                case DisplayType.Submitiator:
                    Create_Submitiator_Display();
                    break;
                case DisplayType.Registration:
                    Create_Registration_Display();
                    break;
                case DisplayType.RSS:
                    Create_RSS_Display();
                    break;
                case DisplayType.TrainingGuide:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Writes straight into the manual library settings; it makes no call into the manual
        /// screen.
        /// </summary>
        public void SetManualSortMode(int mode)
        {
            ConfigData.ManualLibrary.SortMode = mode;
        }

        /// <summary>
        /// Destroys every screen regardless of which is active, and does not reset
        /// LastSelectedDisplayType. A later SetActiveDisplay then tears down a null control, which
        /// the null checks absorb. Manual and Help are destroyed before Update, so the file restore
        /// at the end of Destroy_Update_Display finds no screen and is skipped. Network is only
        /// hidden, not disposed.
        /// </summary>
        public void DistroyAll()
        {
            Destroy_HIR_Display();
            Destroy_HSR_Display();
            Destroy_Language_Display();
            Destroy_Manual_Display();
            Destroy_Help_Display();
            Destroy_MySystemOverview_Display();
            Destroy_KeyManager_Display();
            Destroy_Firmware_Display();
            Destroy_Icon_Display();
            Destroy_Update_Display();
            Destroy_Network_Display();
            Destroy_UploadResources_Display();
            Destroy_HLSevicen_Display();
            Destroy_Submitiator_Display();
            Destroy_Registration_Display();
            Destroy_RSS_Display();
        }

        /// <summary>
        /// Only the IR, serial or language screen, whichever was last activated, is asked to run
        /// SafetyCheck. Any other type, or a screen that has already been destroyed, does nothing.
        /// </summary>
        public void SafetySave()
        {
            switch (LastSelectedDisplayType)
            {
                case DisplayType.None:
                    break;
                case DisplayType.IR:
                    if (uc_HIR_Display != null) uc_HIR_Display.SafetyCheck();
                    break;
                case DisplayType.Serial:
                    if (uc_HSR_Display != null) uc_HSR_Display.SafetyCheck();
                    break;
                case DisplayType.Language:
                    if (uc_Language_Display != null) uc_Language_Display.SafetyCheck();
                    break;
            }
        }

        /// <summary>
        /// Forwards a list-tree file choice to the active screen. IR and serial names are joined to
        /// their library folder by plain string concatenation, with no separator inserted, while
        /// the other screens get the name unchanged. Types not listed ignore the choice, and only
        /// the Manuals and Help calls are guarded against a null screen.
        /// </summary>
        private void SetFile(string filename, bool editible)
        {
            switch (SelectedDisplayType)
            {
                case DisplayType.None:
                    break;
                case DisplayType.IR:
                    uc_HIR_Display.SetFile(ConfigData.LocalIRFolder + filename, editible);
                    break;
                case DisplayType.Serial:
                    uc_HSR_Display.SetFile(ConfigData.LocalSerialFolder + filename, editible);
                    break;
                case DisplayType.Language:
                    uc_Language_Display.SetFile(filename, editible);
                    break;
                case DisplayType.Manuals:
                    if (uc_Manual_Display != null) uc_Manual_Display.SetFile(filename, editible);
                    break;
                case DisplayType.Help:
                    if (uc_Help_Display != null) uc_Help_Display.SetFile(filename, editible);
                    break;
                case DisplayType.Icon:
                    uc_Icon_Display.SetFile(filename, editible);
                    break;
                case DisplayType.Firmware:
                    uc_JoyceDLL_Display.SetFile(filename, editible);
                    break;
            }
        }

        /// <summary>
        /// Routes a list-tree command by its group, not by its suffix. Import and rename go to
        /// ConfigData together with this handler and the current type. Export and compressed import
        /// go to the IR or serial library in ConfigData, but to the language screen itself for
        /// Language. Every other command goes to the active IR, serial or language screen.
        /// </summary>
        private void SetFileCommand(FileCommand command, string activePath, bool sortMode)
        {
            switch (command)
            {
                case FileCommand.ImportIR:
                case FileCommand.ImportSerial:
                case FileCommand.ImportLanguage:
                    // All three import commands take this one call; the command value is dropped,
                    // and only SelectedDisplayType tells ConfigData which library is meant, so
                    // ImportSerial while IR is active acts on IR.
                    ConfigData.SetFileImport(activePath, this, SelectedDisplayType);
                    break;
                case FileCommand.Rename:
                    // Rename also goes through ConfigData with this handler, rather than straight
                    // to the screen.
                    ConfigData.SetFileRename(activePath, this, SelectedDisplayType);
                    break;
                case FileCommand.ExportIR:
                case FileCommand.ExportSerial:
                case FileCommand.ExportLanguage:
                    // The target is picked by the active type; ExportSerial while IR is active
                    // still exports from the IR library.
                    switch (SelectedDisplayType)
                    {
                        case DisplayType.None:
                            break;
                        case DisplayType.IR:
                            ConfigData.IRLibrary.ExportCommand(activePath, sortMode, SelectedDisplayType);
                            break;
                        case DisplayType.Serial:
                            ConfigData.SerialLibrary.ExportCommand(activePath, sortMode, SelectedDisplayType);
                            break;
                        case DisplayType.Language:
                            uc_Language_Display.ExportCommand(activePath, sortMode);
                            break;
                    }
                    break;
                case FileCommand.ImportCompressedIR:
                case FileCommand.ImportCompressedSerial:
                case FileCommand.ImportCompressedLanguage:
                    // Same choice by active type as the export branch above.
                    switch (SelectedDisplayType)
                    {
                        case DisplayType.None:
                            break;
                        case DisplayType.IR:
                            ConfigData.IRLibrary.ImportCompressedCommand(activePath, sortMode);
                            break;
                        case DisplayType.Serial:
                            ConfigData.SerialLibrary.ImportCompressedCommand(activePath, sortMode);
                            break;
                        case DisplayType.Language:
                            uc_Language_Display.ImportCompressedCommand(activePath, sortMode);
                            break;
                    }
                    break;
                default:
                    // Remaining commands go to the active screen with activePath and null from/to
                    // names; the public overload below is the counterpart that supplies from/to
                    // names and no path.
                    switch (SelectedDisplayType)
                    {
                        case DisplayType.None:
                            break;
                        case DisplayType.IR:
                            uc_HIR_Display.SetFileCommand(command, activePath, null, null, sortMode);
                            break;
                        case DisplayType.Serial:
                            uc_HSR_Display.SetFileCommand(command, activePath, null, null, sortMode);
                            break;
                        case DisplayType.Language:
                            uc_Language_Display.SetFileCommand(command, activePath, null, null, sortMode);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends a two-name file command to the screen for the given type rather than the active
        /// one, with a null active path. The IR, serial and language screens are called without a
        /// null check, so the screen for that type must already exist; other types are ignored.
        /// </summary>
        public void SetFileCommand(string fromFile, string toFile, DisplayType type, FileCommand command, bool sortMode)
        {
            switch (type)
            {
                case DisplayType.None:
                    break;
                case DisplayType.IR:
                    uc_HIR_Display.SetFileCommand(command, null, fromFile, toFile, sortMode);
                    break;
                case DisplayType.Serial:
                    uc_HSR_Display.SetFileCommand(command, null, fromFile, toFile, sortMode);
                    break;
                case DisplayType.Language:
                    uc_Language_Display.SetFileCommand(command, null, fromFile, toFile, sortMode);
                    break;
            }
        }

        /// <summary>
        /// Answers the firmware screen's per-file status query from the firmware library in
        /// ConfigData; hooked up in Create_Firmware_Display.
        /// </summary>
        private int uc_JoyceDLL_FileStuatusHandler(string path)
        {
            return ConfigData.FirmwareLibrary.FileStatus(path);
        }
        // ************************************ IR
        private void Create_HIR_Display()
        {
            // On first use the IR screen is built hidden and added to the panel. Later calls ask
            // the kept instance to show itself through UnhideDisplay, the pair of HideDisplay in
            // Invisible_HIR_Display.
            if (uc_HIR_Display == null)
            {
                uc_HIR_Display = new HIR_Display(UniversalCommands, ConfigData);

                uc_HIR_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_HIR_Display.Location = new System.Drawing.Point(0, 0);
                uc_HIR_Display.Name = "uc_HIR_Display";
                uc_HIR_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_HIR_Display.TabIndex = 6;
                uc_HIR_Display.Visible = false;
                // In Windows Forms, setting Dock clears the Anchor set above, and Fill makes
                // layout stretch the control over the panel's client area as the panel resizes;
                // the Location and Size given above are only starting values.
                uc_HIR_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_HIR_Display);
            }
            else
            {
                uc_HIR_Display.UnhideDisplay();
            }
        }
        private void Destroy_HIR_Display()
        {
            // CloseRequest runs while the control is still in the panel; then it is removed,
            // disposed and the field cleared so the next Create builds a new one. Only DistroyAll
            // reaches this, since SetActiveDisplay merely hides the IR screen.
            if (uc_HIR_Display != null)
            {
                uc_HIR_Display.CloseRequest();
                pn_Library_WorkingArea.Controls.Remove(uc_HIR_Display);
                uc_HIR_Display.Dispose();
                uc_HIR_Display = null;
            }
        }
        private void Invisible_HIR_Display()
        {
            if (uc_HIR_Display != null)
            { 
                uc_HIR_Display.HideDisplay();
            }
        }
        // ************************************ SERIAL
        private void Create_HSR_Display()
        {
            // Same build-hidden-then-unhide pattern as the IR screen.
            if (uc_HSR_Display == null)
            {
                uc_HSR_Display = new HSR_Display(UniversalCommands, ConfigData);
                uc_HSR_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_HSR_Display.Location = new System.Drawing.Point(0, 0);
                uc_HSR_Display.Name = "uc_HSR_Display";
                uc_HSR_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_HSR_Display.TabIndex = 6;
                uc_HSR_Display.Visible = false;
                uc_HSR_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_HSR_Display);
            }
            else
            {
                uc_HSR_Display.UnhideDisplay();
            }
        }
        private void Destroy_HSR_Display()
        {
            // The serial screen runs SafetyCheck rather than CloseRequest before disposal; as with
            // IR, only DistroyAll reaches this.
            if (uc_HSR_Display != null)
            {
                uc_HSR_Display.SafetyCheck();
                pn_Library_WorkingArea.Controls.Remove(uc_HSR_Display);
                uc_HSR_Display.Dispose();
                uc_HSR_Display = null;
            }
        }
        private void Invisible_HSR_Display()
        {
            if (uc_HSR_Display != null)
            {
                uc_HSR_Display.HideDisplay();
            }
        }
        // ************************************ Language
        private void Create_Language_Display()
        {
            // SetActiveDisplay destroys this screen on leaving, so each visit builds a fresh
            // control and there is no re-show branch.
            if (uc_Language_Display == null)
            {
                uc_Language_Display = new TLanguage_Display(ConfigData);

                uc_Language_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_Language_Display.Location = new System.Drawing.Point(0, 0);
                uc_Language_Display.Name = "uc_Language_Display";
                uc_Language_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_Language_Display.TabIndex = 6;
                // Shown at once: its Download button is needed before any file is there to choose.
                uc_Language_Display.Visible = true;
                uc_Language_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_Language_Display);
            }
        }
        private void Destroy_Language_Display()
        {
            // Removed and disposed with no closing call into the control first.
            if (uc_Language_Display != null)
            {
                pn_Library_WorkingArea.Controls.Remove(uc_Language_Display);
                uc_Language_Display.Dispose();
                uc_Language_Display = null;
            }
        }
        // ************************************ My Sytems
        private void Create_MySystemOverview_Display()
        {
            // The first build adds it shown; later visits add the kept instance back to the panel,
            // because Invisible_MySystemOverview_Display took it out, and then tell it to show
            // itself.
            if (uc_MySystems_Display == null)
            {
                uc_MySystems_Display = new CMySystems_Display(ConfigData);

                uc_MySystems_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_MySystems_Display.Location = new System.Drawing.Point(0, 0);
                uc_MySystems_Display.Name = "uc_MySystems_Display";
                uc_MySystems_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_MySystems_Display.TabIndex = 6;
                uc_MySystems_Display.Visible = true;
                uc_MySystems_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_MySystems_Display);
            }
            else
            {
                pn_Library_WorkingArea.Controls.Add(uc_MySystems_Display);
                uc_MySystems_Display.UnhideDispplay();
            }
        }
        private void Destroy_MySystemOverview_Display()
        {
            // Closing runs before removal from the panel; only DistroyAll reaches this, since
            // SetActiveDisplay hides this screen.
            if (uc_MySystems_Display != null)
            {
                uc_MySystems_Display.Closing();
                pn_Library_WorkingArea.Controls.Remove(uc_MySystems_Display);
                uc_MySystems_Display.Dispose();
                uc_MySystems_Display = null;
            }
        }
        private void Invisible_MySystemOverview_Display()
        {
            // Takes the control out of the panel as well as hiding it; the instance stays alive
            // but owns no slot until Create re-adds it.
            if (uc_MySystems_Display != null)
            {
                pn_Library_WorkingArea.Controls.Remove(uc_MySystems_Display);
                uc_MySystems_Display.HideDispplay();
            }
        }
        // ************************************ KeyManager
        private void Create_KeyManager_Display()
        {
            // Rebuilt on each visit, since leaving the type disposes it; Visible is left at the
            // control's default.
            if (uc_MySystemsKeyManager_Display == null)
            {
                uc_MySystemsKeyManager_Display = new CKeyManager_Display(ConfigData);

                uc_MySystemsKeyManager_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_MySystemsKeyManager_Display.Location = new System.Drawing.Point(0, 0);
                uc_MySystemsKeyManager_Display.Name = "uc_Language_Display";
                uc_MySystemsKeyManager_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_MySystemsKeyManager_Display.TabIndex = 6;
                uc_MySystemsKeyManager_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_MySystemsKeyManager_Display);
            }
        }
        private void Destroy_KeyManager_Display()
        {
            if (uc_MySystemsKeyManager_Display != null)
            {
                pn_Library_WorkingArea.Controls.Remove(uc_MySystemsKeyManager_Display);
                uc_MySystemsKeyManager_Display.Dispose();
                uc_MySystemsKeyManager_Display = null;
            }
        }
        // ************************************ Firmware
        private void Create_Firmware_Display()
        {
            // Built fresh on each visit, since leaving the type disposes it; each build therefore
            // re-queries file status.
            if (uc_JoyceDLL_Display == null)
            {
                uc_JoyceDLL_Display = new FirmwareUpdaterDLL.FirmwareUpdaterDLL();

                uc_JoyceDLL_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_JoyceDLL_Display.Location = new System.Drawing.Point(0, 0);
                uc_JoyceDLL_Display.Name = "uc_Language_Display";
                uc_JoyceDLL_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_JoyceDLL_Display.TabIndex = 6;
                uc_JoyceDLL_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                uc_JoyceDLL_Display.SetDoneButton = false;
                // The status handler is attached before InitialFileStatus runs, so that first
                // query can already reach the firmware library through
                // uc_JoyceDLL_FileStuatusHandler.
                uc_JoyceDLL_Display.FileStuatusEvent +=new FileStuatusDelegate(uc_JoyceDLL_FileStuatusHandler);
                uc_JoyceDLL_Display.InitialFileStatus();
                // From here on, transfer status reported by the firmware screen drives whether the
                // main navigator is enabled.
                uc_JoyceDLL_Display.TransferStatusEvent += new TransferStatusDelegate(uc_JoyceDLL_TransferStatusEvent);

                pn_Library_WorkingArea.Controls.Add(uc_JoyceDLL_Display);
            }
        }
        private void Destroy_Firmware_Display()
        {
            // Removed, disposed and cleared so the next visit builds a new control.
            if (uc_JoyceDLL_Display != null)
            {
                pn_Library_WorkingArea.Controls.Remove(uc_JoyceDLL_Display);
                uc_JoyceDLL_Display.Dispose();
                uc_JoyceDLL_Display = null;
            }
        }
        // ************************************ Update Library
        private void Create_Update_Display()
        {
            // A CUpdate_Initialize window is shown and painted at once with Refresh, because
            // InitializeLibrary runs synchronously on this thread before the update screen exists;
            // Treminate closes it once setup is done.
            if (uc_UpdateLibrary == null)
            {
                CUpdate_Initialize uc_init = new CUpdate_Initialize();
                uc_init.Show();
                uc_init.Refresh();
         
                ConfigData.InitializeLibrary(DisplayType.Icon);  // initialize the entire library before doing library update
                uc_UpdateLibrary = new CUpdate_Display(ConfigData);

                uc_UpdateLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_UpdateLibrary.Location = new System.Drawing.Point(0, 0);
                uc_UpdateLibrary.Name = "uc_Language_Display";
                uc_UpdateLibrary.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_UpdateLibrary.TabIndex = 6;
                uc_UpdateLibrary.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_UpdateLibrary);
                // These subscriptions let the update screen end the application through this
                // class, redraw itself through RefreshScreen_Handler, and receive library-version
                // results from ConfigData; Destroy_Update_Display removes all three.
                uc_UpdateLibrary.KillApplication_Event += new KillApplication_Delegate(KillApplication_Handler);
                uc_UpdateLibrary.RefreshScreen_Event += new RefreshScreen_Delegate(RefreshScreen_Handler);
                this.ConfigData.LibraryVersion_ResultsUpdateComplete_Event += new gTools.LibraryVersion_ResultsUpdateComplete_Delegate(uc_UpdateLibrary.LibraryVersion_ResultsUploadComplete_Event);

                uc_init.Treminate();
            }
            else
            {
                uc_UpdateLibrary.Visible = true;
                uc_UpdateLibrary.InitializeTab();
                
            }

            // The manual and help screens are told to close their file while the update screen is
            // up. Their current names are kept first, and an empty name means nothing was open, so
            // no close is sent. Example: a manual showing file A leaves A in LastManualFile, is
            // closed here, and gets A back from Destroy_Update_Display.
            if (uc_Manual_Display != null)
            {
                LastManualFile = uc_Manual_Display.SelectedFile;
                if (LastManualFile != "")
                {
                    uc_Manual_Display.SetFile("close",false);
                }
            }

            if (uc_Help_Display != null)
            {
                LastHelpFile = uc_Help_Display.SelectedFile;
                if (LastHelpFile != "")
                {
                    uc_Help_Display.SetFile("close", false);
                }
            }

        }
        private void Destroy_Update_Display()
        {
            if (uc_UpdateLibrary != null)
            {
                // Each -= builds a new delegate; removal still works because delegates with the
                // same target and method compare equal.
                uc_UpdateLibrary.KillApplication_Event -= new KillApplication_Delegate(KillApplication_Handler);
                uc_UpdateLibrary.RefreshScreen_Event -= new RefreshScreen_Delegate(RefreshScreen_Handler);
                this.ConfigData.LibraryVersion_ResultsUpdateComplete_Event -= new gTools.LibraryVersion_ResultsUpdateComplete_Delegate(uc_UpdateLibrary.LibraryVersion_ResultsUploadComplete_Event);
                pn_Library_WorkingArea.Controls.Remove(uc_UpdateLibrary);
                uc_UpdateLibrary.CloseForm();
                uc_UpdateLibrary.Dispose();
                uc_UpdateLibrary = null;
            }

            // Only real names are reopened: "" means nothing was open, and "close" is the starting
            // value, so before the first update visit nothing is reopened. The saved names are not
            // reset here.
            if (LastManualFile != "" && LastManualFile != "close" && uc_Manual_Display != null) uc_Manual_Display.SetFile(LastManualFile, false);
            if (LastHelpFile != "" && LastHelpFile != "close" && uc_Help_Display != null) uc_Help_Display.SetFile(LastHelpFile, false);
            
        }
        private void KillApplication_Handler()
        {
            // Forwards the update screen's request to this class's own subscribers.
            if (KillApplication_Event != null)
            {
                KillApplication_Event();
            }
        }
        // ************************************ Manual
        private void Create_Manual_Display()
        {
            // Later visits only set Visible, matching Invisible_Manual_Display, so the control and
            // its selected file survive between visits.
            if (uc_Manual_Display == null)
            {
                uc_Manual_Display = new CManualDisplay(ConfigData);

                uc_Manual_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_Manual_Display.Location = new System.Drawing.Point(0, 0);
                uc_Manual_Display.Name = "uc_Language_Display";
                uc_Manual_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_Manual_Display.TabIndex = 6;
                uc_Manual_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_Manual_Display);
            }
            else
            {
                uc_Manual_Display.Visible = true;
            }
        }
        private void Destroy_Manual_Display()
        {
            // Only DistroyAll reaches this, since SetActiveDisplay hides the manual screen.
            if (uc_Manual_Display != null)
            {
                pn_Library_WorkingArea.Controls.Remove(uc_Manual_Display);
                uc_Manual_Display.Dispose();
                uc_Manual_Display = null;
            }
        }
        private void Invisible_Manual_Display()
        {
            if (uc_Manual_Display != null)
            {
                uc_Manual_Display.Visible = false;
            }
        }
        // ******************** Network
        private void Create_Network_Display()
        {
            // On later visits the kept instance is just made visible again.
            if (uc_Network_Display == null)
            {
                uc_Network_Display = new CNetwork_Display(ConfigData);

                uc_Network_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_Network_Display.Location = new System.Drawing.Point(0, 0);
                uc_Network_Display.Name = "uc_Language_Display";
                uc_Network_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_Network_Display.TabIndex = 6;
                uc_Network_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_Network_Display);
            }
            else
            {
                uc_Network_Display.Visible = true;
            }
        }
        private void Destroy_Network_Display()
        {
            // Hides the control and stops its scanning but keeps it in the panel and the field
            // set, so the else branch of Create_Network_Display can show it again.
            if (uc_Network_Display != null)
            {
                uc_Network_Display.Visible = false;
                uc_Network_Display.StopScanning();
            }
        }
        // ********************** Upload Resources
        private void Create_UploadResources_Display()
        {
            // Rebuilt on each visit, since leaving the type disposes it.
            if (uc_UploadResources_Display == null)
            {
                uc_UploadResources_Display = new CUploadResources_Display(ConfigData);

                uc_UploadResources_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_UploadResources_Display.Location = new System.Drawing.Point(0, 0);
                uc_UploadResources_Display.Name = "uc_Language_Display";
                uc_UploadResources_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_UploadResources_Display.TabIndex = 6;
                uc_UploadResources_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_UploadResources_Display);
            }
        }
        private void Destroy_UploadResources_Display()
        {
            if (uc_UploadResources_Display != null)
            {
                pn_Library_WorkingArea.Controls.Remove(uc_UploadResources_Display);
                uc_UploadResources_Display.Dispose();
                uc_UploadResources_Display = null;
            }
        }
        // ******************** Help
        private void Create_Help_Display()
        {
            // Same build-once-then-toggle-Visible pattern as the manual screen;
            // Create_Update_Display and Destroy_Update_Display also close and reopen its file.
            if (uc_Help_Display == null)
            {
                uc_Help_Display = new CHelpDisplay(ConfigData);

                uc_Help_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_Help_Display.Location = new System.Drawing.Point(0, 0);
                uc_Help_Display.Name = "uc_Language_Display";
                uc_Help_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_Help_Display.TabIndex = 6;
                uc_Help_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_Help_Display);
            }
            else
            {
                uc_Help_Display.Visible = true;
            }
        }
        private void Destroy_Help_Display()
        {
            // Only DistroyAll reaches this, since SetActiveDisplay hides the help screen.
            if (uc_Help_Display != null)
            {
                pn_Library_WorkingArea.Controls.Remove(uc_Help_Display);
                uc_Help_Display.Dispose();
                uc_Help_Display = null;
            }
        }
        private void Invisible_Help_Display()
        {
            if (uc_Help_Display != null)
            {
                uc_Help_Display.Visible = false;
            }
        }
        // ******************** Icon
        private void Create_Icon_Display()
        {
            // Runs on every visit, before the null check, so the library is initialized even when
            // the control is not rebuilt.
            ConfigData.InitializeLibrary(DisplayType.Icon);  // initialize the entire library before anything
            if (uc_Icon_Display == null)
            {
                uc_Icon_Display = new CIconDisplay(ConfigData);

                uc_Icon_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_Icon_Display.Location = new System.Drawing.Point(0, 0);
                uc_Icon_Display.Name = "uc_Language_Display";
                uc_Icon_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_Icon_Display.TabIndex = 6;
                uc_Icon_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_Icon_Display);
            }
        }
        private void Destroy_Icon_Display()
        {
            // Closing is called before the control is removed from the panel and disposed.
            if (uc_Icon_Display != null)
            {
                uc_Icon_Display.Closing();
                pn_Library_WorkingArea.Controls.Remove(uc_Icon_Display);
                uc_Icon_Display.Dispose();
                uc_Icon_Display = null;
            }
        }
        // ******************** HLService
        private void Create_HLSevice_Display()
        {
            // Return visits add the kept instance to the panel again and call UnhideDispplay on
            // it.
            if (uc_HLSevice_Display == null)
            {
                uc_HLSevice_Display = new CHLService_Display(ConfigData);

                uc_HLSevice_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_HLSevice_Display.Location = new System.Drawing.Point(0, 0);
                uc_HLSevice_Display.Name = "uc_Language_Display";
                uc_HLSevice_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_HLSevice_Display.TabIndex = 6;
                uc_HLSevice_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_HLSevice_Display);
            }
            else
            {
                pn_Library_WorkingArea.Controls.Add(uc_HLSevice_Display);
                uc_HLSevice_Display.UnhideDispplay();
            }
        }
        private void Destroy_HLSevicen_Display()
        {
            // After disposal the shared service grid in ConfigData reparses the user systems. Only
            // DistroyAll reaches this, since SetActiveDisplay hides this screen.
            if (uc_HLSevice_Display != null)
            {
                uc_HLSevice_Display.Closing();
                pn_Library_WorkingArea.Controls.Remove(uc_HLSevice_Display);
                uc_HLSevice_Display.Dispose();
                uc_HLSevice_Display = null;
                ConfigData.uc_HLServiceGrid.ParseUserSystems();
            }
        }
        private void Invisible_HLSevicen_Display()
        {
            // Keeps the instance and its state for the next visit; HideDispplay does the hiding.
            if (uc_HLSevice_Display != null)
            {
                uc_HLSevice_Display.Controls.Remove(uc_HLSevice_Display);
                uc_HLSevice_Display.HideDispplay();
            }
        }
        // ******************** Submitiator
        private void Create_Submitiator_Display()
        {
            // The only screen here besides IR and serial that also receives UniversalCommands; it
            // is rebuilt on each visit, since leaving the type disposes it.
            if (uc_Submitiator_Display == null)
            {
                uc_Submitiator_Display = new CSubmitiator_Display(ConfigData,UniversalCommands);

                uc_Submitiator_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_Submitiator_Display.Location = new System.Drawing.Point(0, 0);
                uc_Submitiator_Display.Name = "uc_Language_Display";
                uc_Submitiator_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_Submitiator_Display.TabIndex = 6;
                uc_Submitiator_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_Submitiator_Display);
            }
        }
        private void Destroy_Submitiator_Display()
        {
            if (uc_Submitiator_Display != null)
            {
                // Closing is called before the control is removed from the panel and disposed.
                uc_Submitiator_Display.Closing();
                pn_Library_WorkingArea.Controls.Remove(uc_Submitiator_Display);
                uc_Submitiator_Display.Dispose();
                uc_Submitiator_Display = null;
            }
        }
        // ******************** Registration
        private void Create_Registration_Display()
        {
            // The else branch shows a kept instance, but SetActiveDisplay destroys this screen on
            // leaving, so visits made through it always build a new one.
            if (uc_Registration_Display == null)
            {
                uc_Registration_Display = new CRegistration_Display(ConfigData);

                uc_Registration_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_Registration_Display.Location = new System.Drawing.Point(0, 0);
                uc_Registration_Display.Name = "uc_Language_Display";
                uc_Registration_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_Registration_Display.TabIndex = 6;
                uc_Registration_Display.Dock = System.Windows.Forms.DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_Registration_Display);
            }
            else
            {
                uc_Registration_Display.Visible = true;
            }
        }
        private void Destroy_Registration_Display()
        {
            if (uc_Registration_Display != null)
            {
                // Closing is called before the control is removed from the panel and disposed.
                uc_Registration_Display.Closing();
                pn_Library_WorkingArea.Controls.Remove(uc_Registration_Display);
                uc_Registration_Display.Dispose();
                uc_Registration_Display = null;
            }
        }
        private void Invisible_Registration_Display()
        {
            if (uc_Registration_Display != null)
            {
                uc_Registration_Display.Visible = false;
            }
        }
        // ******************** RSS
        private void Create_RSS_Display()
        {
            // On a return visit the feed is fetched again with GetRSS before the kept screen is
            // shown.
            if (uc_RSS_Display == null)
            {
                uc_RSS_Display = new CRSS_Display(ConfigData);
                uc_RSS_Display.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
                uc_RSS_Display.Location = new System.Drawing.Point(0, 0);
                uc_RSS_Display.Name = "uc_RSS_Display";
                uc_RSS_Display.Size = new System.Drawing.Size(pn_Library_WorkingArea.Width, pn_Library_WorkingArea.Height);
                uc_RSS_Display.TabIndex = 6;
                uc_RSS_Display.Dock = System.Windows.Forms.DockStyle.Fill;
                pn_Library_WorkingArea.Controls.Add(uc_RSS_Display);
            }
            else
            {
                uc_RSS_Display.GetRSS();
                uc_RSS_Display.Visible = true;
            }
        }
        private void Destroy_RSS_Display()
        {
            // Only DistroyAll reaches this, since SetActiveDisplay hides the RSS screen.
            if (uc_RSS_Display != null)
            {
                uc_RSS_Display.Closing();
                pn_Library_WorkingArea.Controls.Remove(uc_RSS_Display);
                uc_RSS_Display.Dispose();
                uc_RSS_Display = null;
            }
        }
        private void Invisible_RSS_Display()
        {
            if (uc_RSS_Display != null)
            {
                uc_RSS_Display.Visible = false;
            }
        }
        // ********************
        public void RefreshMySystems()
        {
            // Also reaches the overview screen while it is hidden, since hiding keeps the
            // instance; it does nothing once the screen is destroyed or never built.
            if (uc_MySystems_Display != null)
            {
                uc_MySystems_Display.RefreshMySystems();
            }
        }

        /////////////////////////////////////////////////////////////
        public string HelpPage
        {
            get
            {
                // Maps the active type to a page id in steps of 100 and returns the page
                // ConfigData.Helper gives for it; for example, Firmware asks for "600". Types with
                // no case, such as None, KeyManager, Registration, RSS and TrainingGuide, yield
                // null.
                switch (SelectedDisplayType)
                {
                    case DisplayType.Update: return ConfigData.Helper.Page("100");
                    case DisplayType.IR: return ConfigData.Helper.Page("200");
                    case DisplayType.Serial: return ConfigData.Helper.Page("300");
                    case DisplayType.Icon: return ConfigData.Helper.Page("400");
                    case DisplayType.Language: return ConfigData.Helper.Page("500");
                    case DisplayType.Firmware: return ConfigData.Helper.Page("600");
                    case DisplayType.Manuals: return ConfigData.Helper.Page("700");
                    case DisplayType.MySystemOverview: return ConfigData.Helper.Page("800");
                    case DisplayType.Network: return ConfigData.Helper.Page("900");
                    case DisplayType.Help: return ConfigData.Helper.Page("1000");
                    case DisplayType.UploadResources: return ConfigData.Helper.Page("1100");
                    case DisplayType.HLService: return ConfigData.Helper.Page("1200");
                    case DisplayType.Submitiator: return ConfigData.Helper.Page("1300");
                }
                return null;
            }
        }

        void uc_JoyceDLL_TransferStatusEvent(bool status)
        {
            // true re-enables the main navigator and false disables it.
            uc_MainNavigation.Enabled = status;
        }

        public void GetSettings()
        {
            // Does nothing unless the overview screen exists, hidden or shown.
            if (uc_MySystems_Display != null)
            {
                uc_MySystems_Display.GetSettings();
            }
        }

        private void RefreshScreen_Handler()
        {
            // Re-runs SetActiveDisplay for the current type. When the update screen raises this,
            // it disposes and rebuilds that screen, as traced at SetActiveDisplay, and also
            // updates the list tree, since m_bReloadList is normally true.
            SetActiveDisplay(SelectedDisplayType);
        }
    }
}
