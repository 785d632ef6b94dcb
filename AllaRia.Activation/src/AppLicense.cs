/*
 * Base for the license kinds a response can carry, holding the trial flag, level and contact
 * details they share, while each subclass decides IsValid. The version context is marked
 * NonSerialized and XmlIgnore, so it is left out of binary and XML serialization and is rebuilt
 * lazily for the running application on first use.
 */
using System;
using System.Xml.Serialization;
using AllaRia.Core.Environment;
using AllaRia.Core.Security;
using System.ComponentModel;

namespace AllaRia.Activation {
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class AppLicense {
        
        public enum LicenseLevel {
            Trial = -1,
            Standard = 100,
            Professional = 1000
        }

        [NonSerialized]
        private IVersionLicenseContext _context = null;

        [XmlIgnore]
        public IVersionLicenseContext VersionContext {
            get {
                if (_context == null)
                    _context = new RunningAppVersionContext();
                return _context;
            }
            set { _context = value; }
        }

        private bool _isTrial = true;
        public bool IsTrial {
            get { return _isTrial; }
            set { _isTrial = value; }
        }
        /// <summary>
        /// Prefix for subclass ToString overrides: "Trial " with a trailing space while IsTrial is
        /// set, otherwise empty, so the phrase that follows reads naturally either way.
        /// </summary>
        protected string TrialText {
            get {
                return (IsTrial) ? "Trial " : ""; 
            }
        }

        private LicenseLevel _licenseLevel = LicenseLevel.Trial;
        public LicenseLevel Level {
            get { return _licenseLevel; }
            set { _licenseLevel = value; }
        }

        private string _companyName;
        public string CompanyName {
            get { return _companyName; }
            set { _companyName = value; }
        }

        private string _contactName;
        public string ContactName {
            get { return _contactName; }
            set { _contactName = value; }
        }

        private string _contactEmail;
        public string ContactEmail {
            get { return _contactEmail; }
            set { _contactEmail = value; }
        }

        private string _contactPhone;
        public string ContactPhone {
            get { return _contactPhone; }
            set { _contactPhone = value; }
        }

        private object _tag;
        public object Tag {
            get { return _tag; }
            set { _tag = value; }
        }

        protected AppLicense() {
        }
        
        /// <summary>
        /// Returns a new NoLicense on every read, so two reads are never the same instance and
        /// reference comparison against it never matches.
        /// </summary>
        public static AppLicense UnLicensed {
            get { return new NoLicense(); }
        }

        public abstract bool IsValid { get; }
    }
}
