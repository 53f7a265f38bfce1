/*
 * Shared definitions for an update wizard: button layouts per wizard step, a language choice with
 * a parameterless change callback, a struct bundling progress-screen images, labels and state, and
 * two sequential, byte-packed structs for native token-privilege calls.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace UpdatePackage
{
    public enum WizardButtonsInfo
    {
        //Next/Cancel
        NextCancel = 0,

        //Back/Next(disabled)/Cancel
        BackNextDisabledCancel = 1,

        //Back(enabled)/Next/Cancel
        BackNextCancel = 2,

        //Back/Start Update/Cancel
        BackStartUpdateCancel = 3,

        //Close (enabled)
        Close = 4,

        //Close (disabled)
        CloseDisabled = 5
    }

    public enum WizardLanguageInfo
    {
        English = 0,
        German = 1
    }

    public delegate void LanguageChangedDelegate();

    /// <summary>
    /// Being a struct, it is copied on assignment, though the Image fields still share the same
    /// image objects.
    /// </summary>
    public struct ProgressData
    {
        public Image imgPicCopyingNewFiles;
        public Image imgPicCreatingBackup;
        public Image imgPicFinalizingUpdate;
        public bool DisplayProgressBarControls;
        public int ProgressValue;
        public string CurrentFile;
        public string strLblCopyingNewFiles;
        public string strLblCreatingBackup;
        public string strLblFinalizingUpdate;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1)]
    public struct LUID
    {
        public UInt32 LowPart;
        public Int32 HighPart;
    }

    /// <summary>
    /// Holds one LUID and its Attributes inline, so PrivilegeCount describes a single entry; Pack =
    /// 1 leaves no padding between fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1)]
    public struct TOKEN_PRIVILEGES
    {
        public UInt32 PrivilegeCount;
        public LUID Luid;
        public UInt32 Attributes;
    }
}
