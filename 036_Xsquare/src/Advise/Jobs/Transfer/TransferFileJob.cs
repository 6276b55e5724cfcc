using System;

namespace Advise.Jobs.Transfer
{
    /// <summary>
    /// Copies files through a file-transfer agent.
    /// </summary>
    [Serializable]
    public class TransferFileJob : Job
    {
    }
}
