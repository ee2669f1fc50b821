/*
 * Works out licence expiry status from the stored licence expiry date and the end of today, with a
 * 14-day grace period after expiry before the lock.
 */
using System;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsLicence
{
    public class Licence2Helper
    {
        private DateTime m_now = DateTime.Now;
        private DateTime m_licExp = DateTime.Now;

        public Licence2Helper()
        {

            // Today at 23:59:59; the expiry-date setter pins the same time, so on the expiry day
            // itself IsExpired is false.
            m_now = new DateTime(DateTime.Now.Year,
                                    DateTime.Now.Month,
                                    DateTime.Now.Day,
                                    23,
                                    59,
                                    59);

            m_licExp = Licence2Provider.Licence2Data.Lic2LicenseExpireDate;
        }

        public DateTime ExpirationDate
        {
            get
            {
                return (m_licExp.AddDays(14));
            }
        }
        public bool IsExpired
        {
            get
            {
                return (m_now.CompareTo(m_licExp) > 0);
            }
        }
        public int DaysCountTillLock
        {
            get
            {
                // Both times sit at 23:59:59, so the difference is whole days; e.g. expiry on the
                // 1st and today the 5th gives a grace end on the 15th and a result of 10.
                TimeSpan tss = ExpirationDate.Subtract(m_now);

                return tss.Days;
            }
        }
        public bool Are14DaysAfterExpirationPassed
        {
            get
            {
                int d=this.DaysCountTillLock;
                return (d<=0);
            }
        }
        public bool IsIn14DaysAfterExpiration
        {
            get
            {
                int d = this.DaysCountTillLock;
                // 14 is excluded, so the expiry day itself, which gives 14, does not count as
                // inside the grace window.
                if (d > 0 && d < 14)
                    return true;
                return false;
            }
        }
    }
}
