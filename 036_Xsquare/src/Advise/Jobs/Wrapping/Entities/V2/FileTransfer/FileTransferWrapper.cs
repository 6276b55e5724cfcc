/*
 * Wraps a TransferFileJob as a V2 job; JobWrapper maps that type to EJobType.FileTransfer.
 */
using System;
using Advise.Jobs.Transfer;
using Advise.Jobs.Wrapping.V2;

namespace Advise.Jobs.Wrapping.Entities.V2.FileTransfer
{
    /// <summary>
    /// A V2 file-transfer job.
    /// </summary>
    [Serializable]
    public class FileTransferWrapper : JobWrapper
    {
        public FileTransferWrapper(TransferFileJob job)
            : base(job)
        {
        }

        public TransferFileJob Inner
        {
            // The cast cannot fail, because the only constructor takes a TransferFileJob.
            get { return (TransferFileJob)job; }
        }
    }
}
