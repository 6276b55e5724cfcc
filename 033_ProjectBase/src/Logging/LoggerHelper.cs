using System;
using ProjectBase.Tools.Logging.Wrapper;

namespace ProjectBase.Logging
{
    /// <summary>
    /// Hands out <see cref="ILogger"/>s that write through the configured shared logger
    /// (<see cref="Advise.Common.Tools.Logging.LoggerHelper.Logger"/>), with the type's name as
    /// category.
    /// </summary>
    public static class LoggerHelper
    {
        public static ILogger GetLogger(Type type)
        {
            return new LoggerWrapper(Advise.Common.Tools.Logging.LoggerHelper.Logger, type.Name);
        }
    }
}
