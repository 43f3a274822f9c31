// Stand-in for the CMS framework (CMS.EventLog): writes events to the framework's event log table.
// See README.
using System;

using CMS.DataEngine;

namespace CMS.EventLog
{
    /// <summary>
    /// Writes to the event log.
    /// </summary>
    public class EventLogProvider
    {
        /// <summary>
        /// Writes the exception to the event log under the event's name and source.
        /// </summary>
        public void LogEvent(string eventName, string source, Exception ex)
        {
            object[,] parameters = new object[4, 3];
            parameters[0, 0] = "@EventName";
            parameters[0, 1] = eventName;
            parameters[1, 0] = "@Source";
            parameters[1, 1] = source;
            parameters[2, 0] = "@EventDescription";
            parameters[2, 1] = (ex != null) ? ex.ToString() : null;
            parameters[3, 0] = "@EventTime";
            parameters[3, 1] = DateTime.Now;

            ConnectionHelper.GetConnection().ExecuteQuery("cms.eventlog.insert", parameters);
        }
    }
}
