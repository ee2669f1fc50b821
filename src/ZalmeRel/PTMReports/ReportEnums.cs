namespace ZalmeRel.PTMReports
{
    /// <summary>
    /// The level at which a report is produced.
    /// </summary>
    public enum REPORT_SCOPE
    {
        /// <summary>
        /// Property level is 0, so an unset REPORT_SCOPE means a property-level report.
        /// </summary>
        REPORT_LEVEL_PROPERTY = 0,
        REPORT_LEVEL_PORTFOLIO = 1
    }

    /// <summary>
    /// The presentation of a report.
    /// </summary>
    public enum REPORT_TYPE
    {
        /// <summary>
        /// Tabular is 0 and therefore the default presentation.
        /// </summary>
        REPORT_TYPE_TABULAR = 0,
        REPORT_TYPE_GRAPHICS = 1
    }
}
