/*
 * Carries a progress value and the current position name for the report progress events.
 */
using System;

namespace EVNODOR.MergedReport
{
    public class MergedReportProgressEventArgs : EventArgs
    {
        public int ProgressValue { get; set; }
        public string PosNr { get; set; }
    }
}
