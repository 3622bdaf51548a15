using System;
using Foundation;

namespace SolraVex
{
    public partial class YPRefreshTableHeaderView
    {
        const string kLastRefreshKey = "YPRefreshTableView_LastRefresh";

        /// <summary>
        /// Shows now as the last update and keeps it for the next start.
        /// </summary>
        public void RefreshLastUpdatedDate()
        {
            RefreshLastUpdatedDate(DateTime.Now);
        }

        public void RefreshLastUpdatedDate(DateTime? date)
        {
            _lastUpdatedLabel.Text = "最后更新: " + date.Value.ToString("yyyy-MM-dd HH:mm:ss");
            NSUserDefaults.StandardUserDefaults.SetString(_lastUpdatedLabel.Text, kLastRefreshKey);
            NSUserDefaults.StandardUserDefaults.Synchronize();
        }
    }
}
