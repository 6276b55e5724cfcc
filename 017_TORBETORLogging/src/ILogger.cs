/*
 * Declares the contract a log sink implements to receive messages tagged with a level.
 */
namespace TORBETOR.Logging
{
    public interface ILogger
    {
        void AddLog(LoggingLevel _Level, string _Msg);
    }
}
