using System;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Jobs;
using ProjectBase.Tools.Logging;

namespace Advise.Jobs.Conversion
{
    public class V1ToV2Exception : Exception
    {
        public V1ToV2Exception(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Turns an old-format (V1) job into the V2 job of the same kind: a cancel or an update keeps
    /// the id of the job it acts on (which must be numeric in V2), an update its train-out
    /// timecode, and a transfer its file destination. A transfer to a video server or to Avid has
    /// no V2 form here and is refused.
    /// </summary>
    public class V1ToV2Converter
    {
        private readonly Logger logger;

        public V1ToV2Converter(Logger logger)
        {
            this.logger = logger;
        }

        public Job CreateV2JobFromV1Job(TORBETOR_XFile_JobType v1Job)
        {
            try
            {
                Job job;
                switch (v1Job.Job_Type)
                {
                    case JobType.CANCEL_XSTREAM:
                        job = new CancelJob { RelatedJobId = long.Parse(v1Job.Job_Id_To_Cancel) };
                        break;
                    case JobType.UPDATE:
                        job = new UpdateJob { RelatedJobId = long.Parse(v1Job.Job_Id_To_Update), TrainOutTC = v1Job.Job_Train_Out_TC, TrainOutDTC = v1Job.Job_Train_Out_DTC };
                        break;
                    case JobType.DELETE:
                        job = new DeleteMediaJob();
                        break;
                    default:
                        if (v1Job.IsJobToXT() || v1Job.IsJobToAvid())
                        {
                            throw new NotSupportedException("Transfers to an XT or to Avid have no V2 form");
                        }
                        job = new TransferJob { Dests = new Dests { Dest = new Dest[] { new DestFile { location = v1Job.Job_Dest_File } } } };
                        break;
                }
                job.id = v1Job.Job_Id;
                logger.LogInfo(string.Format("V1 job '{0}' ({1}) converted to {2}", v1Job.Job_Id, v1Job.Job_Type, job.GetType().Name));
                return job;
            }
            catch (Exception e)
            {
                throw new V1ToV2Exception(string.Format("Cannot convert V1 job '{0}' ({1})", v1Job.Job_Id, v1Job.Job_Type), e);
            }
        }
    }
}
