/*
 * Declares the enums and delegate signatures shared across gTools: display kinds, file operations,
 * library kinds, network service progress, and callbacks that report captures, uploads, status and
 * file changes. Every enum here takes implicit values counting from 0 in declaration order, so
 * inserting a member shifts every later value.
 */
using System.Windows.Forms;
using SyroTix;
using System.Xml;      // XmlDocument
using System.Xml.XPath;//For Navigator

namespace gTools
{
    internal delegate void DelegateAddImage(string imageFilename);
    internal delegate void IconDownloadStartEvent();
    internal delegate void IconDownloadEndEvent();

    internal enum DisplayModes { Normal, Capturing, Confirm, Cancelling };

    /// <summary>
    /// CLanguageLibrary sets its DisType to Language from this list.
    /// </summary>
    public enum DisplayType
    {
        IR,
        Serial,
        Language,
        Firmware,
        Icon,
        Help,
        Manuals,
        TrainingGuide,
        MySystemOverview,
        MySystemKeyManager,
        Network,
        Update,
        Registration,
        RSS,
        UploadResources,
        HLService,
        Submitiator,
        ControllerTest,
        Brands,
        Categories,
        None
    };

    internal enum ELearnerType { IRL1, IRL2, GlobalCache, None };

    public enum ExeType { TYPE_VIEWER, TYPE_CONFIG };

    /// <summary>
    /// Import and Export members exist for IR, Serial and Language, with compressed variants for
    /// import only.
    /// </summary>
    public enum FileCommand
    {
        Copy,
        Delete,
        Create,
        ImportIR,
        ImportSerial,
        ImportLanguage,
        Rename,
        ExportIR,
        ExportSerial,
        ExportLanguage,
        ImportCompressedIR,
        ImportCompressedSerial,
        ImportCompressedLanguage
    };

    public enum IRCaptureState { Searching, Capture, NotFound, Timeout };

    public enum IR_DecStates { Start, FileName, Count, Command, Times, CarrierRepeat, Segements };

    /// <summary>
    /// Passed to ConfigData.GetLibraryVersion, as CLanguageLibrary does with Language when writing
    /// its version element.
    /// </summary>
    public enum LibraryType { Catalog, IR, Serial, Icon, Firmware, Language, Help, Application, Unknown };

    /// <summary>
    /// Progress steps for the Discovery, Direct, Relay1 and Relay2 stages, each with Start, Pass
    /// and Fail; Relay2 also has a StartNoClear step.
    /// </summary>
    public enum ServiceStatus
    {
        NotActive,
        DiscoveryStart,
        DiscoveryPass,
        DiscoveryFail,
        DirectStart,
        DirectPass,
        DirectFail,
        Relay1Start,
        Relay1Pass,
        Relay1Fail,
        Relay2Start,
        Relay2StartNoClear,
        Relay2Pass,
        Relay2Fail,
        SetConnectStatus2
    };

    public enum TCommandToggleMode { Command_A, Command_B, Command_S, Command_Any };

    public enum TempalteType
    {
        IRTEMPLATE_DISH,
        IRTEMPLATE_DIRECTV,
        IRTEMPLATE_FIOS,
        IRTEMPLATE_DVD_CHANGER,
        IRTEMPLATE_DVD
    };

    /// <summary>
    /// Carries the command, the path it acts on and a sort flag.
    /// </summary>
    public delegate void FileCommand_Delegate(FileCommand command, string activePath, bool sortMode);
    public delegate void HIR_FileChange_Delegate();
    public delegate void IPFound_Delegate(string ipAddress, string mac);
    public delegate void IRCapture_Pending_Delegate(TIRCommand_Captured irCommand_Captured);
    public delegate void IRCapture_Terminated_Delegate();
    public delegate void KillApplication_Delegate();
    public delegate void LibraryVersion_ResultsUpdateComplete_Delegate();
    public delegate void NetworkName_Delegate(string ipAddress, string name);
    public delegate void NotesEdit_Delegate();
    public delegate void RefreshScreen_Delegate();
    public delegate void RemoveSystem_Delegate();
    public delegate void SearchTextEnable_Delegate(bool status);
    public delegate void SelectedDisplay(DisplayType displayType);
    public delegate void SerivceStatusResoults_Delegate(ServiceStatus status);
    public delegate void SetFile_Delegate(string filename, bool editible);
    public delegate void SystemPasswordChanged_Delegate(string password);
    public delegate void UpdatingEnableChangedDelegate();
    public delegate void UploadCompleteDelegate(bool results);
    public delegate void UploadProgressDelegate(string status);
}
