// Stand-in for a remote SOAP 1.1 web service: serves SampleService.wsdl by GET and answers its
// operations by POST at http://127.0.0.1:<port>/SampleService.asmx.
// Usage: SampleService.exe <port> [--until-stdin-closes]
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace SampleService
{
	static class Program
	{
		const string Ns = "urn:dalnora-sample";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string Path = "/SampleService.asmx";
		static byte[] _wsdl;

		static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
			string prefix = "http://127.0.0.1:" + port;
			using (StreamReader r = new StreamReader(typeof(Program).Assembly.GetManifestResourceStream("SampleService.wsdl")))
				_wsdl = Encoding.UTF8.GetBytes(r.ReadToEnd().Replace("ADDRESS", prefix + Path));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix + "/");
			listener.Start();
			Console.WriteLine("Listening on " + prefix + Path);
			// Started by a test: ends when the test closes its end of stdin (or dies).
			if (Array.IndexOf(args, "--until-stdin-closes") >= 0)
				new Thread(() => { Console.In.ReadToEnd(); Environment.Exit(0); }) { IsBackground = true }.Start();
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
			}
		}

		static void Handle(HttpListenerContext ctx)
		{
			HttpListenerResponse resp = ctx.Response;
			byte[] body;
			try
			{
				// Any GET on this path gets the WSDL, whatever its query string, unlike an ASP.NET
				// .asmx service, which gives the WSDL only for ?WSDL and an HTML help page for a
				// plain GET.
				if (!string.Equals(ctx.Request.Url.AbsolutePath, Path, StringComparison.OrdinalIgnoreCase))
				{
					resp.StatusCode = 404;
					body = Encoding.UTF8.GetBytes("Not found");
				}
				else if (ctx.Request.HttpMethod == "GET")
					body = _wsdl;
				else
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(ctx.Request.InputStream);
					// The operation is chosen by the first element inside the SOAP Body, and the
					// SOAPAction header is ignored, unlike an ASP.NET .asmx service, which routes
					// a request by its SOAPAction header by default.
					XmlElement op = FirstElement(doc.GetElementsByTagName("Body", SoapNs)[0]);
					try
					{
						body = Envelope(w => Answer(w, op));
					}
					catch (Exception ex)
					{
						resp.StatusCode = 500;
						body = Envelope(w => Fault(w, ex.Message));
					}
				}
				resp.ContentType = "text/xml; charset=utf-8";
				resp.ContentLength64 = body.Length;
				resp.OutputStream.Write(body, 0, body.Length);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex);
				resp.StatusCode = 400;
			}
			resp.Close();
		}

		// Writes <opResponse><opResult>...</opResult></opResponse> computed from the request's arguments.
		static void Answer(XmlWriter w, XmlElement op)
		{
			if (op == null || op.NamespaceURI != Ns) throw new ArgumentException("Unknown operation.");
			string name = op.LocalName;
			w.WriteStartElement(name + "Response", Ns);
			w.WriteStartElement(name + "Result", Ns);
			switch (name)
			{
				case "Greet":
					w.WriteString("Hello, " + Arg(op, "name", false) + "!");
					break;
				case "Add":
					w.WriteString(XmlConvert.ToString(checked(Int(op, "a") + Int(op, "b"))));
					break;
				case "Divide":
					double b = XmlConvert.ToDouble(Arg(op, "b", true));
					if (b == 0) throw new ArgumentException("Cannot divide " + Arg(op, "a", true) + " by zero.");
					w.WriteString(XmlConvert.ToString(XmlConvert.ToDouble(Arg(op, "a", true)) / b));
					break;
				case "Squares":
					DataSet ds = new DataSet("Squares");
					DataTable t = ds.Tables.Add("Square");
					t.Columns.Add("N", typeof(int));
					t.Columns.Add("Value", typeof(int));
					for (int i = 1, n = Int(op, "count", 0, 1000); i <= n; i++) t.Rows.Add(i, i * i);
					ds.AcceptChanges();
					ds.WriteXmlSchema(w);
					ds.WriteXml(w, XmlWriteMode.DiffGram);
					break;
				case "Picture":
					byte[] bmp = Bitmap(Int(op, "width", 1, 512), Int(op, "height", 1, 512));
					w.WriteBase64(bmp, 0, bmp.Length);
					break;
				case "Points":
					for (int i = 1, n = Int(op, "count", 0, 1000); i <= n; i++)
					{
						w.WriteStartElement("Point", Ns);
						w.WriteElementString("X", Ns, XmlConvert.ToString(i));
						w.WriteElementString("Y", Ns, XmlConvert.ToString(i * i));
						w.WriteEndElement();
					}
					break;
				case "Centroid":
					XmlNodeList xs = op.GetElementsByTagName("X", Ns), ys = op.GetElementsByTagName("Y", Ns);
					if (xs.Count == 0 || xs.Count != ys.Count) throw new ArgumentException("No points given.");
					long sx = 0, sy = 0;
					for (int i = 0; i < xs.Count; i++)
					{
						sx += XmlConvert.ToInt32(xs[i].InnerText);
						sy += XmlConvert.ToInt32(ys[i].InnerText);
					}
					w.WriteElementString("X", Ns, XmlConvert.ToString(sx / xs.Count));
					w.WriteElementString("Y", Ns, XmlConvert.ToString(sy / xs.Count));
					break;
				default:
					throw new ArgumentException("Unknown operation " + name + ".");
			}
			w.WriteEndElement();
			w.WriteEndElement();
		}

		static void Fault(XmlWriter w, string message)
		{
			w.WriteStartElement("soap", "Fault", SoapNs);
			w.WriteElementString("faultcode", "soap:Client");
			w.WriteElementString("faultstring", message);
			w.WriteElementString("detail", "");
			w.WriteEndElement();
		}

		static byte[] Envelope(Action<XmlWriter> writeBody)
		{
			MemoryStream ms = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				writeBody(w);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return ms.ToArray();
		}

		static XmlElement FirstElement(XmlNode parent)
		{
			if (parent != null)
				foreach (XmlNode n in parent.ChildNodes)
					if (n is XmlElement) return (XmlElement)n;
			return null;
		}

		static string Arg(XmlElement op, string name, bool required)
		{
			XmlNodeList l = op.GetElementsByTagName(name, Ns);
			if (l.Count == 0 && required) throw new ArgumentException("Missing argument " + name + ".");
			return l.Count == 0 ? null : l[0].InnerText;
		}

		static int Int(XmlElement op, string name, int min = int.MinValue, int max = int.MaxValue)
		{
			int v = XmlConvert.ToInt32(Arg(op, name, true));
			if (v < min || v > max) throw new ArgumentException(name + " must be from " + min + " to " + max + ".");
			return v;
		}

		// A 24-bit BMP whose colours run with x (blue) and y (green).
		static byte[] Bitmap(int width, int height)
		{
			int stride = (width * 3 + 3) & ~3, size = 54 + stride * height;
			byte[] b = new byte[size];
			b[0] = (byte)'B';
			b[1] = (byte)'M';
			BitConverter.GetBytes(size).CopyTo(b, 2);
			BitConverter.GetBytes(54).CopyTo(b, 10);
			BitConverter.GetBytes(40).CopyTo(b, 14);
			BitConverter.GetBytes(width).CopyTo(b, 18);
			BitConverter.GetBytes(height).CopyTo(b, 22);
			BitConverter.GetBytes((short)1).CopyTo(b, 26);
			BitConverter.GetBytes((short)24).CopyTo(b, 28);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int p = 54 + y * stride + x * 3;
					b[p] = (byte)(255 * x / Math.Max(1, width - 1));
					b[p + 1] = (byte)(255 * y / Math.Max(1, height - 1));
					b[p + 2] = 128;
				}
			return b;
		}
	}
}
