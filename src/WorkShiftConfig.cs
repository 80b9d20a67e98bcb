namespace Garretor.Dispenser
{
    /// <summary>
    /// A shift's start and end as times of day, "HH:mm".
    /// </summary>
    public class WorkShiftConfig
    {
        public string StartTime { get; set; }

        public string EndTime { get; set; }
    }
}
