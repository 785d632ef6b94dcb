using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using Microsoft.Win32;

namespace AllaRia.Core.Environment
{
	/// <summary>
	/// One physical drive; its name clashes with System.IO.DriveInfo, so callers write it in full.
	/// </summary>
	[Serializable]
	public class DriveInfo
	{
		private string _serialNumber;

		public DriveInfo(string serialNumber)
		{
			_serialNumber = serialNumber;
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
		}
	}

	/// <summary>
	/// Serial numbers of the machine's physical drives, read from WMI (Win32_PhysicalMedia).
	/// Where WMI is not available, or a drive reports no serial, the list holds no entry for it.
	/// </summary>
	public class PhysicalDriveSerialList : List<DriveInfo>
	{
		public PhysicalDriveSerialList()
		{
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_PhysicalMedia"))
				{
					foreach (ManagementBaseObject mo in searcher.Get())
					{
						object serial = mo["SerialNumber"];
						if (serial != null && serial.ToString().Trim().Length > 0)
							Add(new DriveInfo(serial.ToString().Trim()));
					}
				}
			}
			catch (Exception)
			{
				// No WMI on this platform or no access: no drive serials.
			}
		}
	}

	/// <summary>
	/// Reads and decodes the product key that Windows keeps in the registry.
	/// </summary>
	public static class MSKeyDecoder
	{
		public enum Key
		{
			/// <summary>DigitalProductId of Windows (HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion).</summary>
			Default
		}

		private const string WINDOWS_KEY_PATH = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
		private const string DIGITAL_PRODUCT_ID = "DigitalProductId";
		private const int KEY_START = 52;
		private const int KEY_END = KEY_START + 15;
		private const string KEY_CHARS = "BCDFGHJKMPQRTVWXY2346789";

		/// <summary>
		/// The raw DigitalProductId value, or null where there is no such registry value.
		/// </summary>
		public static byte[] GetRegistryDigitalProductId(Key key)
		{
			try
			{
				using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(WINDOWS_KEY_PATH, false))
				{
					if (rk == null) return null;
					return rk.GetValue(DIGITAL_PRODUCT_ID) as byte[];
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Decodes the 25-character product key (five dash-separated groups) held in bytes 52-66
		/// of a DigitalProductId. Returns an empty string when there is no such id.
		/// </summary>
		public static string DecodeProductKey(byte[] digitalProductId)
		{
			if (digitalProductId == null || digitalProductId.Length < KEY_END) return string.Empty;

			byte[] hex = new byte[15];
			Array.Copy(digitalProductId, KEY_START, hex, 0, 15);
			char[] chars = new char[29];
			for (int i = 28; i >= 0; i--)
			{
				if ((i + 1) % 6 == 0)
				{
					chars[i] = '-';
					continue;
				}
				int digit = 0;
				for (int j = 14; j >= 0; j--)
				{
					int value = (digit << 8) | hex[j];
					hex[j] = (byte)(value / 24);
					digit = value % 24;
				}
				chars[i] = KEY_CHARS[digit];
			}
			return new string(chars);
		}
	}

	/// <summary>
	/// MAC addresses of the network adapters.
	/// </summary>
	public static class MacAddress
	{
		/// <summary>
		/// Addresses (12 hex digits) of the adapters that are up, loopback and tunnels excluded.
		/// </summary>
		public static List<string> GetActive()
		{
			List<string> list = new List<string>();
			try
			{
				foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (nic.OperationalStatus != OperationalStatus.Up) continue;
					if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || nic.NetworkInterfaceType == NetworkInterfaceType.Tunnel) continue;
					string mac = nic.GetPhysicalAddress().ToString();
					if (mac.Length > 0 && mac.Trim('0').Length > 0 && !list.Contains(mac))
						list.Add(mac);
				}
			}
			catch (NetworkInformationException)
			{
			}
			return list;
		}
	}
}
