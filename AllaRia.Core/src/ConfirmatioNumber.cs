/*
 * Produces and parses confirmation codes built from the ticks elapsed since a fixed base instant,
 * written as uppercase hex of at least 14 digits. Generate stamps the current elapsed time. The
 * string constructor strips punctuation, splits off an optional "JV" source id and trailing tag,
 * undoes the digit swap and runs Validate. Value applies the same self-inverse swap
 * (SymmetricSwap) lazily and caches it in _hashedConf. ToString and FormattedString build their
 * output from Value, SourceId and Tag. An instance whose number fails validation keeps a null
 * number and so reads as empty.
 */
using System;

namespace AllaRia.Core
{
    [Serializable]
    public class ConfirmatioNumber
    {
        #region Member Variables
        /// <summary>
        /// Generated numbers count ticks from this base, so Validate accepts an untagged number
        /// only between zero and the current elapsed tick count.
        /// </summary>
        protected static long BaseTicks = new DateTime(2007, 1, 1).Ticks;
        /// <summary>
        /// Generate pads to this many hex digits and Validate rejects anything shorter; ToString of
        /// an empty number returns this many pad characters.
        /// </summary>
        protected static int MinimumLength = 14; // standard = 14
        protected static char PadCharacter = '0'; // standard = 0

        /// <summary>
        /// When true, Value shows the swapped digits and the string constructor swaps them back;
        /// both sides read this same flag, so a code always parses back to the number it was
        /// printed from.
        /// </summary>
        protected static bool AllowHashing = true;

        /// <summary>
        /// Holds the unswapped hex string; null means the instance is empty or its input was
        /// rejected.
        /// </summary>
        protected object _confNumber;
        /// <summary>
        /// Cache of the swapped form; reset to null whenever Generate replaces the number.
        /// </summary>
        protected object _hashedConf;

        /// <summary>
        /// Marker separating the number from a tag; Validate accepts no other source id.
        /// </summary>
        protected static string SOURCE_JAVA_ID = "JV";
        protected string _sourceId = string.Empty;
        protected string _tag = string.Empty;

        protected bool _isValid = false;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // if we arn't hashing, then fine
                if (!AllowHashing) return _confNumber;

                // hash only on demand
                if (_hashedConf == null)
                {
                    // Hashing is deferred until first read; a null number would make this call
                    // throw, which is why ToString checks IsEmtpy before reading Value.
                    _hashedConf = Hash(_confNumber.ToString());
                }

                return _hashedConf;
            }
        }

        public string SourceId
        {
            get { return _sourceId; }
        }

        public string Tag
        {
            get { return _tag; }
        }

        public bool IsValid
        {
            get { return _isValid; }
        }

        public bool IsEmtpy
        {
            get
            {
                return _confNumber == null;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Generates a new confirmation
        /// </summary>
        public ConfirmatioNumber() : this(true)
        { }

        /// <summary>
        /// Passing false leaves the number null, so the instance is empty and IsValid stays false
        /// until Generate is called.
        /// </summary>
        public ConfirmatioNumber(bool generate)
        {
            if (generate)
            {
                Generate();
            }
        }
        #endregion

        public ConfirmatioNumber(string confirmationCode)
        {
            try
            {
                // strip off any non standard characters
                string s = System.Text.RegularExpressions.Regex.Replace(confirmationCode, @"[^\w]", "");
                // Example: "D1B3956784A2C0-JV42" is stripped to "D1B3956784A2C0JV42", giving
                // source id "JV", tag "42" and number part "D1B3956784A2C0". Only the first "JV"
                // splits; everything after it becomes the tag.
                bool foundJava = s.Contains(SOURCE_JAVA_ID);
                if (foundJava)
                {
                    int start = s.IndexOf(SOURCE_JAVA_ID);
                    _sourceId = s.Substring(start, SOURCE_JAVA_ID.Length);
                    _tag = s.Substring(start + SOURCE_JAVA_ID.Length);

                    s = s.Substring(0, start);
                }

                // Without a "JV" marker the whole stripped string is the number, and source id and
                // tag stay empty.
                _confNumber = AllowHashing ? UnHash(s) : s;
            }
            catch (Exception ex)
            {
                // Any failure while parsing, such as a null code, which Regex.Replace rejects,
                // leaves an empty instance that Validate then reports invalid.
                this._confNumber = null;
                this._sourceId = string.Empty;
                this._tag = string.Empty;
            }

            // Clearing the number on failure makes IsEmtpy true, so ToString yields the all-pad
            // placeholder instead of the rejected digits.
            if (!Validate())
            {
                _confNumber = null;
            }
        }

        /// <summary>
        /// Unlike the constructor, which quietly produces an empty instance, this conversion
        /// refuses invalid input by throwing ArgumentOutOfRangeException.
        /// </summary>
        public static implicit operator ConfirmatioNumber(string val)
        {
            ConfirmatioNumber newval = new ConfirmatioNumber(val);
            if (!newval.IsValid)
            {
                throw new ArgumentOutOfRangeException(val, "Invalid confirmation number");
            }

            return newval;
        }

        public static implicit operator string(ConfirmatioNumber conf)
        {
            return conf.ToString();
        }

        /// <summary>
        /// Recomputes IsValid from the current fields. Any parse failure, such as non-hex
        /// characters or more than 16 hex digits overflowing a long, lands in the catch and yields
        /// false.
        /// </summary>
        public bool Validate()
        {
            _isValid = false;
            try
            {
                if (_confNumber != null)
                {
                    string numString = _confNumber.ToString();
                    if (numString.Length >= MinimumLength)
                    {
                        // Sixteen hex digits with the top bit set parse to a negative long, which
                        // the checks below reject.
                        long newValue = long.Parse(numString, System.Globalization.NumberStyles.AllowHexSpecifier);
                        // A JV-tagged number only needs to be non-negative, so it may lie after
                        // the current time; an untagged one must not exceed the ticks elapsed
                        // since BaseTicks.
                        bool hasJavaID = _sourceId != null && _sourceId == SOURCE_JAVA_ID;

                        // allow future dates if flagged correctly
                        if (hasJavaID && newValue >= 0)
                        {
                            _isValid = true;
                        }
                        else
                        {
                            if (newValue >= 0)
                            {
                                // A number generated now and parsed later passes this test,
                                // because the elapsed tick count only grows.
                                if (newValue <= (DateTime.Now.Ticks - BaseTicks))
                                {
                                    _isValid = true;
                                }
                            }
                        }
                        
                        if (_isValid)
                        {
                            // dont allow any sourceId if Java is not present
                            _isValid = _sourceId == string.Empty ? true : hasJavaID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _isValid = false;
            }
            return _isValid;
        }

        public virtual void Generate()
        {
            // Example: an elapsed count of 13 hex digits such as 1A2B3C4D5E6F7 becomes
            // "01A2B3C4D5E6F7"; counts longer than 14 digits are not cut.
            string newnum = (DateTime.Now.Ticks - BaseTicks).ToString("X").PadLeft(MinimumLength, PadCharacter);
            // If Utils.IsOdd reports the length as odd, which can only happen beyond 14 digits,
            // one more pad character is prepended.
            if (Utils.IsOdd(newnum.Length))
            {
                newnum = newnum.Insert(0, String.Empty + PadCharacter);
            }
            _confNumber = newnum;
            // Clearing the cache forces Value to swap the new number again.
            _hashedConf = null;
            _isValid = true;
        }

        public override string ToString()
        {
            if (IsEmtpy)
            {
                // An empty or rejected number prints as "00000000000000".
                return string.Empty.PadLeft(MinimumLength, PadCharacter);
            }

            // With hashing on, Value is the swapped form, so this output parses back to the same
            // number through the string constructor.
            return this.Value.ToString() + this.SourceId.ToString() + this.Tag.ToString();
        }

        /// <summary>
        /// Formats the confirmation number for strict display
        /// </summary>
        public virtual string FormattedString()
        {
            // Groups are 4, 4, 4 and the rest. A 14-digit value "D1B3956784A2C0" with tag "42"
            // gives "D1B3-9567-84A2-C0-JV42". Both branches need at least 12 characters, which
            // generated numbers, validated numbers and the empty placeholder all provide.
            string s = ToString();
            // include the source id and tag when present
            if (!string.IsNullOrEmpty(SourceId))
            {
                string value = this.Value.ToString();

                return string.Format("{0}-{1}-{2}-{3}-{4}{5}", new object[] { 
                    value.Substring(0, 4), 
                    value.Substring(4, 4), 
                    value.Substring(8, 4), 
                    value.Substring(12), 
                    this.SourceId, 
                    this.Tag
                });
            }

            // Without a source id the whole ToString output is grouped, e.g. "0000-0000-0000-00"
            // for an empty instance.
            return string.Format("{0}-{1}-{2}-{3}", new object[] { 
                    s.Substring(0, 4), 
                    s.Substring(4, 4), 
                    s.Substring(8, 4), 
                    s.Substring(12)
                });

        }

        /// <summary>
        /// Gets a new confirmation number
        /// </summary>
        public static ConfirmatioNumber Create()
        {
            return new ConfirmatioNumber();
        }
        
        #region HASHING METHODS
        /// <summary>
        /// Hash and UnHash must remain inverses of each other, so overriding one requires
        /// overriding the other to match.
        /// </summary>
        public virtual string Hash(string input)
        {
            return SymmetricSwap(input);
        }

        public virtual string UnHash(string input)
        {
            return SymmetricSwap(input);
        }

        /// <summary>
        /// Symmetric swap
        /// </summary>
        protected string SymmetricSwap(string input)
        {
            // Exchanges every other character of the front half with its mirror. For length 14 the
            // loop runs for i = 0, 2 and 4, exchanging positions 0 and 13, 2 and 11, and 4 and 9,
            // so "0123456789ABCD" becomes "D1B3956784A2C0". Applying it twice restores the input,
            // which is why Hash and UnHash share it.
            char[] tmp = input.ToCharArray();
            char ch;
            // swap the leading and trailing half of the inputstring, swap of each set is simmetric
            for (int i = 0; i < input.Length / 2 - 1; i += 2)
            {
                ch = tmp[input.Length - i - 1];
                tmp[input.Length - i - 1] = tmp[i];
                tmp[i] = ch;
            }

            return new string(tmp);
        }
        #endregion

    }
}
