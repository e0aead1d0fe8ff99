/*
 * Schedule settings pairing a cron expression with a time zone; no member uses T.
 */
using System;

namespace ConectorWebApi.Model.Interface
{
    public interface IScheduleConfig<T>
    {
        string CronExpression { get; set; }

        TimeZoneInfo TimeZoneInfo { get; set; }
    }
}
