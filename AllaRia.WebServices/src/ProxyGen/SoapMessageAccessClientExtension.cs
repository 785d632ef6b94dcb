using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web.Services.Protocols;

namespace AllaRia.WebServices.ProxyGen
{
	/// <summary>
	/// Copies each SOAP request and response of a client call into the client's SoapRequestUTF8
	/// and SoapResponseUTF8 properties. Clients without those properties are passed through
	/// untouched; the generated proxies get them from the injected SoapMessageCaptureProtocol.
	/// </summary>
	public class SoapMessageAccessClientExtension : SoapExtension
	{
		private Stream _wireStream;
		private MemoryStream _bufferStream;

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return null;
		}

		public override object GetInitializer(Type serviceType)
		{
			return null;
		}

		public override void Initialize(object initializer)
		{
		}

		/// <summary>
		/// Called once for the request and once for the response; the message is buffered so it
		/// can be read before it goes on.
		/// </summary>
		public override Stream ChainStream(Stream stream)
		{
			_wireStream = stream;
			_bufferStream = new MemoryStream();
			return _bufferStream;
		}

		public override void ProcessMessage(SoapMessage message)
		{
			switch (message.Stage)
			{
				case SoapMessageStage.AfterSerialize:
					_bufferStream.Position = 0;
					// A new call starts: the previous response no longer belongs to it
					HandOver(message, "SoapRequestUTF8", ReadText(_bufferStream));
					HandOver(message, "SoapResponseUTF8", null);
					_bufferStream.Position = 0;
					_bufferStream.WriteTo(_wireStream);
					break;
				case SoapMessageStage.BeforeDeserialize:
					_wireStream.CopyTo(_bufferStream);
					_bufferStream.Position = 0;
					HandOver(message, "SoapResponseUTF8", ReadText(_bufferStream));
					_bufferStream.Position = 0;
					break;
			}
		}

		protected static string ReadText(MemoryStream stream)
		{
			return Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int)stream.Length).TrimStart('\uFEFF');
		}

		/// <summary>
		/// The generated assembly does not reference this one, so the property is found by name.
		/// </summary>
		protected static void HandOver(SoapMessage message, string propertyName, string text)
		{
			SoapClientMessage clientMessage = message as SoapClientMessage;
			if (clientMessage == null || clientMessage.Client == null)
				return;
			PropertyInfo prop = clientMessage.Client.GetType().GetProperty(propertyName, typeof(string));
			if (prop != null && prop.CanWrite)
				prop.SetValue(clientMessage.Client, text, null);
		}
	}
}
