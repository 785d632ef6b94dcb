/*
 * Two fixed licenses: UnlimitedLicense is always valid and NoLicense never is, whatever the trial
 * flag, level or contacts say; AppLicense.UnLicensed hands out the latter.
 */
using System;

namespace AllaRia.Activation {
    [Serializable]
    public class UnlimitedLicense : AppLicense {
        public override bool IsValid {
            get { return true; }
        }
        public override string ToString() {
            return "Unlimited license";
        }
    }

    [Serializable]
    public class NoLicense : AppLicense {
        public override bool IsValid {
            get { return false; }
        }
        public override string ToString() {
            return "No license";
        }
    }
}
