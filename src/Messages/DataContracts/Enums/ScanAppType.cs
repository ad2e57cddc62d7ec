using System;

namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// Analysis engines of a scan, combined as flags.
    /// </summary>
    [Flags]
    public enum ScanAppType
    {
        None = 0,
        Taint = 1 << 0,
        TaintPM = 1 << 1,
        OpenSource = 1 << 2,
        ConfigurationAssessment = 1 << 3,
        FingerprintDetector = 1 << 4,
        Inspector = 1 << 5,
        SCAClient = 1 << 6,
        OverflowCheckJS = 1 << 7,
        BlackBox = 1 << 8,
        Enterprise = 1 << 9,
        Cxaudit = 1 << 10,

        // Names the settings-file converters use for the engines above.
        D = TaintPM,
        AIOne = OverflowCheckJS,
        Sca = SCAClient,
        Web = BlackBox
    }
}
