namespace Garretor.Dispenser
{
    public class WorkConfig
    {
        /// <summary>
        /// The minute past the hour at which the hourly chart's buckets start.
        /// </summary>
        public string Gradation { get; set; }

        public WorkShiftConfig DayWork { get; set; }

        public WorkShiftConfig NightWork { get; set; }
    }
}
