namespace ZalmeRel.ALVORIAEntityForms
{
    /// <summary>
    /// Selects which tenancies the payment history covers.
    /// </summary>
    public enum PaymentHistoryOptions
    {
        /// <summary>
        /// The values are 100 and 101, so a field left at its default of 0 matches neither option.
        /// </summary>
        PaymentHistoryOptionsSingleTenancy = 100,
        PaymentHistoryOptionsAllTenancies = 101
    }
}
