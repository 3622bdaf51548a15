namespace SolraVex
{
    /// <summary>
    /// States of the pull views: Pull* for the table header and footer, the others for the scroll header.
    /// </summary>
    public enum YPPullState
    {
        PullNormal,
        PullRefreshing,
        PullLoading,
        Normal,
        Unlocked,
        Loading
    }
}
