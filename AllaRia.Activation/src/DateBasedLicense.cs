/*
 * Licenses valid until a point in time: DateBasedLicense compares the local clock with Expiration,
 * and the subclasses differ in how that date is set and described. NDayLicense and TrialLicense
 * pass their text to DateLimitedLicense, where a whole number means days from now and other text
 * is parsed as a date.
 */
using System;

namespace AllaRia.Activation {
    [Serializable]
    public abstract class DateBasedLicense : AppLicense {
        public abstract DateTime Expiration { get; }
        
        /// <summary>
        /// Strict comparison, so at the exact expiration instant the license is already invalid.
        /// </summary>
        public override bool IsValid {
            get { return DateTime.Now < Expiration; }
        }
    }

    [Serializable]
    public class DateLimitedLicense : DateBasedLicense {

        private DateTime _expiration = DateTime.MinValue;
        public override DateTime Expiration {
            get { return _expiration; }
        }

        /// <summary>
        /// "30" gives now plus 30 days; text that is not an integer goes to DateTime.Parse, which
        /// throws if it is not a date either.
        /// </summary>
        public DateLimitedLicense(string expiration) {
            try {
                int days = int.Parse(expiration);
                _expiration = DateTime.Now + new TimeSpan(days, 0, 0, 0);
            } catch (Exception) {
                // maybe its a string
                _expiration = DateTime.Parse(expiration);
            }
        }
        public DateLimitedLicense(DateTime expiration) {
            _expiration = expiration;
        }
        public DateLimitedLicense(int numDays) {
            _expiration = DateTime.Now + new TimeSpan(numDays, 0, 0, 0);
        }

        public override string ToString() {
            return string.Format("{0}Valid until {1}", TrialText, Expiration.ToShortDateString());
        }
    }

    [Serializable]
    public class NDayLicense : DateLimitedLicense {
        public NDayLicense(string numDays)
            : base(numDays) {
        }
        public override string ToString() {
            return string.Format("{0}Valid until {1}", TrialText, Expiration.ToShortDateString());
        }
    }

    [Serializable]
    public class TrialLicense : NDayLicense {
        public TrialLicense(string numDays)
            : base(numDays) {
        }
        public override string ToString() {
            TimeSpan ts = (Expiration - DateTime.Now);
            // Whole days, truncated and without sign, so 2.7 days either before or after expiry
            // shows as 2.
            int days = (int)Math.Abs(ts.TotalDays);
            if (DateTime.Now <= Expiration) {
                return string.Format("Trial version has {0} days left.", days);
            } else {
                return string.Format("Trial version expired {0} days ago.", days);
            }
        }
    }
}
