using FreeSql;
using Garretor.Dispenser.Managers.LinkWaits;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Garretor.Dispenser
{
    /// <summary>
    /// The program's settings, its database access and its managers, created from the settings
    /// file on first use.
    /// </summary>
    public class GlobalManager
    {
        private static readonly Lazy<GlobalManager> _instance = new Lazy<GlobalManager>(() => new GlobalManager());

        private readonly Dictionary<string, object> _managers;

        private GlobalManager()
        {
            var settings = ConfigurationManager.AppSettings;
            DispConfig = new DispConfig
            {
                Work = new WorkConfig
                {
                    Gradation = settings["Work.Gradation"],
                    DayWork = new WorkShiftConfig { StartTime = settings["Work.DayWork.StartTime"], EndTime = settings["Work.DayWork.EndTime"] },
                    NightWork = new WorkShiftConfig { StartTime = settings["Work.NightWork.StartTime"], EndTime = settings["Work.NightWork.EndTime"] }
                }
            };
            FreeSql = new FreeSqlBuilder().UseConnectionString(DataType.MySql, ConfigurationManager.ConnectionStrings["Dispenser"].ConnectionString).Build();
            _managers = new Dictionary<string, object> { { "LinkWaitManager", new LinkWaitManager() } };
        }

        public static GlobalManager Instance => _instance.Value;

        public DispConfig DispConfig { get; }

        public IFreeSql FreeSql { get; }

        /// <summary>
        /// The manager registered under the name.
        /// </summary>
        public T GetManager<T>(string name)
        {
            return (T)_managers[name];
        }
    }
}
