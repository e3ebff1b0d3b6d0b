using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace AccessUtils
{
    /// <summary>
    /// One day's access periods, up to three, each a start and an end time.
    /// </summary>
    public class DayScheduleBlock
    {
        public List<(DateTime Start, DateTime End)> Periods { get; } = new List<(DateTime Start, DateTime End)>();

        /// <summary>
        /// The terminal's time-zone string for period n (1 to 3) of a week whose DayScheduleBlocks are keyed by
        /// DayOfWeek: "HHmmHHmm" for each day from Sunday to Saturday, "00000000" where the day has no such period.
        /// </summary>
        public string GetTZStringZK(Hashtable weekTimeZone, int n)
        {
            StringBuilder tz = new StringBuilder();
            for (DayOfWeek day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
            {
                DayScheduleBlock block = weekTimeZone[day] as DayScheduleBlock;
                if (block == null || block.Periods.Count < n)
                {
                    tz.Append("00000000");
                }
                else
                {
                    (DateTime start, DateTime end) = block.Periods[n - 1];
                    tz.Append(start.ToString("HHmm")).Append(end.ToString("HHmm"));
                }
            }
            return tz.ToString();
        }
    }
}
