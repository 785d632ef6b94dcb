/*
 * Holds a string Value edited through a toolbar: a modal text viewer, file load and save, clear,
 * and a Security drop-down that signs, verifies, encrypts or decrypts the text through
 * SecureSignatureProvider.Instance. Every change goes through the Value setter, which raises
 * ValueChanged only when the text differs and then refreshes the buttons. The security menu items
 * all route through PerformOperation, which replaces Value with the provider's output or reports
 * the exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AllaRia.Core.Security;
using AllaRia.Core.Viewers;

namespace AllaRia.Core.Controls.UIEditors {
    public partial class TextEditor : UserControl {
        /// <summary>
        /// Kept across clicks so the same viewer form is reused each time Edit is pressed.
        /// </summary>
        protected StringDisplayForm _txtViewer;

        public delegate void ValueChangedEventHandler(object sender, EventArgs e);

        public TextEditor() {
            InitializeComponent();
        }

        /// <summary>
        /// Starts empty rather than null because UpdateControls reads Value.Length and calls
        /// Value.Equals.
        /// </summary>
        private string _value = string.Empty;
        public string Value {
            get {
                return _value;
            }

            // String != compares contents, so setting equal text raises no event, while the
            // buttons are refreshed on every set.
            set {
                if (_value != value) {
                    _value = value;
                    OnValueChanged(EventArgs.Empty);
                }
                UpdateControls();
            }
        }

        public event ValueChangedEventHandler ValueChanged;
        protected virtual void OnValueChanged(EventArgs e) {
            if (ValueChanged != null) {
                ValueChanged(this, e);
            }
        }

        /// <summary>
        /// The Security drop-down is hidden when no provider instance exists; when shown, each of
        /// its items is enabled only while the text is non-empty. For example, an empty Value with
        /// a provider present shows the menu with all six items disabled.
        /// </summary>
        private void UpdateControls() {
            bool editable = Value.Length > 0;
            tsbClear.Enabled = !Value.Equals(string.Empty);
            bool sec = SecureSignatureProvider.Instance != null;
            tsbSecurity.Visible = sec;
            tsbSecSign.Enabled = !sec ? false : editable;
            tsbSecPubEnc.Enabled = !sec ? false : editable;
            tsbSecPassEnc.Enabled = !sec ? false : editable;
            tsbSecVerify.Enabled = !sec ? false : editable;
            tsbSecPubDecrypt.Enabled = !sec ? false : editable;
            tsbPassDecrypt.Enabled = !sec ? false : editable;
        }

        private void tsbEdit_Click(object sender, EventArgs e) {
            if (_txtViewer == null) {
                _txtViewer = new StringDisplayForm();
            } else {
                // From the second opening on, Manual placement makes the form use its stored
                // Location instead of its default start position.
                _txtViewer.StartPosition = FormStartPosition.Manual; ;
            }
            _txtViewer.AllowEdit = true;
            _txtViewer.ContentText = Value;
            _txtViewer.Text = "Text Editor";
            _txtViewer.SetMaxLength(int.MaxValue);
            // A fresh edit source bound to this control is attached on each opening.
            _txtViewer.EditSource = new TextEditorEditSource(this);
            _txtViewer.ShowDialog(this);
        }

        /// <summary>
        /// Assigns the text through the Value setter and always reports success with true.
        /// </summary>
        public bool OnSetValueFromEditor(string value) {
            Value = value;
            UpdateControls();
            return true;
        }

        private void tsbLoad_Click(object sender, EventArgs e) {
            string txt = StringDisplayForm.LoadFromFile();
            // A null from LoadFromFile leaves Value unchanged.
            if (txt != null) {
                Value = txt;
            }
            UpdateControls();
        }

        private void tsbSave_Click(object sender, EventArgs e) {
            StringDisplayForm.SaveToFile(this.Value);
            UpdateControls();
        }

        private void tsbClear_Click(object sender, EventArgs e) {
            Value = string.Empty;
            UpdateControls();
        }

        #region Cryptography
        /// <summary>
        /// Returns true once the signed text has been assigned to Value; with no provider it
        /// returns false without any message, and empty text shows a prompt and returns false.
        /// </summary>
        public virtual bool SignText() {
            bool result = false;
            ISecureSignatureProvider sec = SecureSignatureProvider.Instance;
            if (sec != null) {
                try {
                    if (String.IsNullOrEmpty(Value)) {
                        MessageBoxProvider.Instance.Show("Please enter data to sign.", "Emtpy Text");
                    } else {
                        Value = sec.SignText(Value, null); ;
                        result = true;
                    }
                } catch (Exception ex) {
                    result = false;
                    // Errors whose message contains "cancelled by the user" are treated as a user
                    // cancel and return false without a message box.
                    if (ex.Message.IndexOf("cancelled by the user") < 0) {
                        MessageBoxProvider.Instance.Show(ex.Message, "Secure Signing Error");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps op to one provider call on the current text and replaces Value with the result. A
        /// null result leaves Value unchanged and returns false, and any exception also returns
        /// false. Only the Encrypt and Decrypt calls receive this control as an argument.
        /// </summary>
        protected virtual bool PerformOperation(SecureSignatureProvider.SecureOperation op) {
            bool result = false;
            ISecureSignatureProvider sec = SecureSignatureProvider.Instance;
            if (sec != null) {
                try {
                    if (String.IsNullOrEmpty(Value)) {
                        MessageBoxProvider.Instance.Show("Please enter data to sign.", "Emtpy Text");
                    } else {
                        string data = null;
                        switch (op) {
                        case SecureSignatureProvider.SecureOperation.Sign:
                            data = sec.SignText(Value, null);
                            break;
                        case SecureSignatureProvider.SecureOperation.VerifySignature:
                            data = sec.VerifySignature(Value, null);
                            break;
                        case SecureSignatureProvider.SecureOperation.Encrypt:
                            data = sec.EncryptText(this, Value, null);
                            break;
                        case SecureSignatureProvider.SecureOperation.Envelope:
                            data = sec.EnvelopeText(Value, null);
                            break;
                        case SecureSignatureProvider.SecureOperation.OpenEnvelope:
                            data = sec.OpenEnvelopedText(Value, null);
                            break;
                        case SecureSignatureProvider.SecureOperation.Decrypt:
                            data = sec.DecryptText(this, Value, null);
                            break;
                        }
                        if (data != null) {
                            Value = data;
                            result = true;
                        }
                    }
                } catch (Exception ex) {
                    result = false;
                    // As in SignText, a cancel by the user returns false without a message.
                    if (ex.Message.IndexOf("cancelled by the user") < 0) {
                        MessageBoxProvider.Instance.Show(ex.Message, "Securirty Error");
                    }
                }
            }
            return result;
        }

        private void tsbSecSign_Click(object sender, EventArgs e) {
            PerformOperation(SecureSignatureProvider.SecureOperation.Sign);
        }

        /// <summary>
        /// Public Key Encryption maps to Envelope, while Password Encrypt below maps to Encrypt.
        /// </summary>
        private void tsbSecPubEnc_Click(object sender, EventArgs e) {
            PerformOperation(SecureSignatureProvider.SecureOperation.Envelope);
        }

        private void tsbSecPassEnc_Click(object sender, EventArgs e) {
            PerformOperation(SecureSignatureProvider.SecureOperation.Encrypt);
        }

        private void tsbSecVerify_Click(object sender, EventArgs e) {
            PerformOperation(SecureSignatureProvider.SecureOperation.VerifySignature);
        }

        /// <summary>
        /// Public Key Decryption opens an envelope; Password De-crypt below uses Decrypt.
        /// </summary>
        private void tsbSecPubDecrypt_Click(object sender, EventArgs e) {
            PerformOperation(SecureSignatureProvider.SecureOperation.OpenEnvelope);
        }

        private void tsbPassDecrypt_Click(object sender, EventArgs e) {
            PerformOperation(SecureSignatureProvider.SecureOperation.Decrypt);
        }
        #endregion Cryptography
    }
}
