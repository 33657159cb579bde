using System.Timers;

namespace GeneralLib.SchedulerUtil
{
    public enum ScheduleStatus
    {
        Active,
        InProgress,
        Stopped
    }

    /// <summary>A timer that carries the schedule it fires for.</summary>
    public class ASNTimer : Timer
    {
        public ASNTimer(double interval) : base(interval)
        {
        }

        public object Tag { get; set; }
    }
}
