/*
 * Ties a license to a dotted version pattern: RunningAppVersionContext reports the entry
 * assembly's version as four numbers, and VersionedLicense checks them part by part against its
 * pattern through whatever context AppLicense.VersionContext supplies.
 */
using System;
using System.Reflection;

namespace AllaRia.Activation {
    public class RunningAppVersionContext : IVersionLicenseContext {

        #region IVersionLicenseContext Members

        public int[] GetVersionToTest() {
            Assembly asm = Assembly.GetEntryAssembly();
            Version v = asm.GetName().Version;
            int[] versions = new int[] {
                v.Major, v.Minor, v.Build, v.MinorRevision
            };
            return versions;
        }
        #endregion
    }

    [Serializable]
    public class VersionedLicense : AppLicense {
        protected string _validVersion = string.Empty;
        public string Version {
            get { return _validVersion; }
        }

        public override bool IsValid {
            get { return CheckVersion(); }
        }

        public VersionedLicense(string version) {
            _validVersion = version;
        }

        public override string ToString() {
            return string.Format("{0}Valid for versions matching the series {1}", TrialText, Version);
        }

        protected virtual bool CheckVersion() {
            int[] verToTest = VersionContext.GetVersionToTest();
            string[] parts = Version.Split('.');
            bool valid = false;

            for (int i = 0; i < Math.Min(parts.Length, verToTest.Length); i++) {
                string part = parts[i];
                if (part == "*") {
                    valid = true;
                    break;
                }
                if (int.Parse(part) != verToTest[i])
                    break;
            }
            return valid;
        }
    }
}
