using MelbeVio.ServiceBus.Data.Model.Configuration;

namespace ConectorWebApi.Entity.Model.Conector
{
    /// <summary>
    /// The connector's settings.json, {"Engines":[…]}.
    /// </summary>
    public class Engines : EnginesConfig
    {
    }

    /// <summary>
    /// One day's window, DayOfTheWeek in English ("Monday"), Start and Stop as "HH:mm".
    /// </summary>
    public class MonitorServiceConector
    {
        public string DayOfTheWeek { get; set; }
        public string Start { get; set; }
        public string Stop { get; set; }
    }
}
