using System;

namespace Advise.Jobs.Transfer
{
    /// <summary>
    /// Copies files through a file-transfer agent.
    /// </summary>
    [Serializable]
    public class TransferFileJob : Job
    {
        /// <summary>
        /// The path of the file to copy.
        /// </summary>
        public string SourceFile;

        /// <summary>
        /// The folder the file is copied into.
        /// </summary>
        public string DestinationFolder;
    }
}
