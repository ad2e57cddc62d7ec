using System;

namespace Messages.DataContracts.SourcesSettings
{
    /// <summary>
    /// The sources settings of a branch: when they last changed and who changed them.
    /// </summary>
    public class SourcesSettings
    {
        public DateTime ChangingDate { get; set; }

        public UpdaterInfo Updater { get; set; }
    }
}
