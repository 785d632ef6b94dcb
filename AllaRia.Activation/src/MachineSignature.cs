/*
 * Identifies a machine by MD5 digests of its physical drive serials, a product key read through
 * MSKeyDecoder and its active MAC addresses, and scores how far two such signatures agree.
 * Calculate builds one for the current machine; the parameterless constructor alone leaves the
 * lists and key empty. GetSimilarityIndex gives one point each for an equal key, any shared drive
 * serial and any shared MAC address, so the score runs from 0 to 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AllaRia.Activation {
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class MachineSignature {

        #region members
        /// <summary>
        /// Created on first read, so comparisons never see a null list, even for a signature built
        /// with the parameterless constructor.
        /// </summary>
        private List<string> _encodedDriveSerials = null;
        public List<string> EncodedDriveSerials {
            get {
                if (_encodedDriveSerials == null)
                    _encodedDriveSerials = new List<string>();
                return _encodedDriveSerials;
            }
        }

        private List<string> _encodedMacAddresses = null;
        public List<string> EncodedMacAddresses {
            get {
                if (_encodedMacAddresses == null)
                    _encodedMacAddresses = new List<string>();
                return _encodedMacAddresses;
            }
        }

        private string _encodedMsProdKey = string.Empty;
        public string EncodedMSProductKey {
            get { return _encodedMsProdKey; }
        }
        #endregion

        #region Constructors
        public MachineSignature() {
        }
        #endregion

        #region Static methods
        public static MachineSignature Calculate() {
            MachineSignature sig = new MachineSignature();
            sig.Generate();
            return sig;
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Replaces every field: drive serials, then the product key with dashes removed, then MAC
        /// addresses, each passed through GetMd5Sum so only digests are kept.
        /// </summary>
        protected virtual void Generate() {
            _encodedDriveSerials = new List<string>();
            Core.Environment.PhysicalDriveSerialList serials = new Core.Environment.PhysicalDriveSerialList();
            foreach (Core.Environment.DriveInfo drive in serials) {
                _encodedDriveSerials.Add(Core.Utils.GetMd5Sum(drive.SerialNumber));
            }

            byte[] msKeyDecodable = Core.Environment.MSKeyDecoder.GetRegistryDigitalProductId(Core.Environment.MSKeyDecoder.Key.Default);
            string msKey = Core.Environment.MSKeyDecoder.DecodeProductKey(msKeyDecodable).Replace("-", "");

            _encodedMsProdKey = Core.Utils.GetMd5Sum(msKey);

            List<string> macAddresses = Core.Environment.MacAddress.GetActive();
            _encodedMacAddresses = new List<string>();
            foreach (string mac in macAddresses) {
                _encodedMacAddresses.Add(Core.Utils.GetMd5Sum(mac));
            }

        }

        /// <summary>
        /// Example: same key, no shared drive and one of three MACs shared gives 1 + 0 + 1 = 2;
        /// matching several serials still adds only 1. A null argument throws.
        /// </summary>
        public virtual int GetSimilarityIndex(MachineSignature sigToCompare) {
            int index = 0;

            // a matching ms product key counts once
            if (string.Equals(this.EncodedMSProductKey, sigToCompare.EncodedMSProductKey))
                index += 1;

            // we should match against at least ONE encoded drive serial # of the two...
            int numSerialsMatched = 0;
            foreach (string driveSerial in this.EncodedDriveSerials) {
                numSerialsMatched += (sigToCompare.EncodedDriveSerials.Contains(driveSerial)) ? 1 : 0;
            }
            if (numSerialsMatched >= 1)
                index += 1;

            // we should match against at least ONE encoded MAC Address of the two...
            int numMacAddressesMatched = 0;
            foreach (string macAddress in this.EncodedMacAddresses) {
                numMacAddressesMatched += (sigToCompare.EncodedMacAddresses.Contains(macAddress)) ? 1 : 0;
            }
            if (numMacAddressesMatched >= 1)
                index += 1;

            return index;
        }
        #endregion
    }
}
