using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace AllaRia.Core.Security
{
	/// <summary>
	/// Base of messages that travel or are stored as encrypted text: the message is serialized
	/// with its runtime type, encrypted with DESEncryption.Instance and written as base64.
	/// </summary>
	[Serializable]
	public abstract class EncryptedMessage
	{
		private object _messageSpecificData;
		private Guid _messageId;
		private Guid _replyToId;
		private Guid _messageThreadId;

		/// <summary>
		/// A new message that starts its own thread.
		/// </summary>
		protected EncryptedMessage() : this(null) { }

		/// <summary>
		/// A reply to request (which may be null): it joins the request's thread.
		/// </summary>
		protected EncryptedMessage(EncryptedMessage request)
		{
			_messageId = Guid.NewGuid();
			if (request != null)
			{
				_replyToId = request.MessageId;
				_messageThreadId = request.MessageThreadId;
			}
			else
			{
				_replyToId = Guid.Empty;
				_messageThreadId = _messageId;
			}
		}

		public object MessageSpecificData
		{
			get { return _messageSpecificData; }
			set { _messageSpecificData = value; }
		}

		public Guid MessageId
		{
			get { return _messageId; }
			set { _messageId = value; }
		}

		public Guid ReplyToId
		{
			get { return _replyToId; }
			set { _replyToId = value; }
		}

		public Guid MessageThreadId
		{
			get { return _messageThreadId; }
			set { _messageThreadId = value; }
		}

		public string ToEncryptedText()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, this);
				return Convert.ToBase64String(DESEncryption.Instance.Encrypt(ms.ToArray()));
			}
		}

		/// <summary>
		/// Restores a message made by ToEncryptedText, as its own derived type. Throws when the
		/// text is not base64, does not decrypt with the current seed, or holds no message.
		/// </summary>
		public static EncryptedMessage CreateFromEncryptedText(string encryptedText)
		{
			byte[] data = DESEncryption.Instance.Decrypt(Convert.FromBase64String(encryptedText.Trim()));
			object obj;
			using (MemoryStream ms = new MemoryStream(data))
			{
				obj = new BinaryFormatter().Deserialize(ms);
			}
			EncryptedMessage msg = obj as EncryptedMessage;
			if (msg == null)
				throw new InvalidDataException("The text does not hold an encrypted message.");
			return msg;
		}
	}
}
