// Namespace of the custom logger keys; imported by 007 SourceSelector, nothing in it is used.
namespace ProjectBase.Tools.Logging.CustomLoggerKeys
{
}
