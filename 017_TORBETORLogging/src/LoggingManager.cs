/*
 * Sends log messages through one shared LoggingManager to the ILogger most recently passed to
 * Initialize. Instance creates the manager on first use, and messages added before Initialize, or
 * after it is given null, are dropped.
 */
using System;

namespace TORBETOR.Logging
{
    public class LoggingManager
    {

        static object m_SyncRoot = new object();
        /// <summary>
        /// Volatile so a thread that skips the lock sees an instance another thread has fully
        /// built.
        /// </summary>
        static volatile LoggingManager m_Instance;

        /// <summary>
        /// Gets the global manager instance.
        /// </summary>
        public static LoggingManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    lock (m_SyncRoot)
                    {
                        // Checked again under the lock so two threads that both saw null create
                        // just one manager.
                        if (m_Instance == null)
                        {
                            m_Instance = new LoggingManager();
                        }
                    }
                }

                return m_Instance;
            }
        }

        ILogger m_Logger;
       

        public void Initialize(ILogger _Loger)
        {
            try
            {
                m_Logger=_Loger;

            }
            catch (Exception ex)
            {
            }
        }

        public void AddLog(LoggingLevel _Level, string _Msg)
        {
            try
            {
                // Exceptions thrown by the logger are caught and discarded, so callers never
                // receive them.
                if (m_Logger != null)
                {
                    m_Logger.AddLog(_Level, _Msg);
                }

            }
            catch (Exception ex)
            {
            }
        }
    }
}
