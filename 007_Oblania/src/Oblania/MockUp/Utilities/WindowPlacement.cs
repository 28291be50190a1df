using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Oblania.MockUp.Utilities;

namespace Oblania.MockUp.Utilities
{
	[Serializable]
	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
		public RECT(int left, int top, int right, int bottom)
		{
			this.Left = left;
			this.Top = top;
			this.Right = right;
			this.Bottom = bottom;
		}
	}
	[Serializable]
	public struct POINT
	{
		public int X;
		public int Y;
		public POINT(int x, int y)
		{
			this.X = x;
			this.Y = y;
		}
	}
	/// <summary>
	/// The Win32 window placement that WindowPlacementStore keeps in the MainWindowPlacement setting.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential)]
	public struct WINDOWPLACEMENT
	{
		public int length;
		public int flags;
		public int showCmd;
		public POINT minPosition;
		public POINT maxPosition;
		public RECT normalPosition;
	}
}

public static class WindowPlacementStore
{
	private const int SwShowNormal = 1;
	private const int SwShowMinimized = 2;
	private static Encoding encoding = new UTF8Encoding();
	private static XmlSerializer serializer = new XmlSerializer(typeof(WINDOWPLACEMENT));
	[DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
	private static extern bool SetWindowPlacement(global::System.IntPtr windowHandle, [System.Runtime.InteropServices.In()] ref global::Oblania.MockUp.Utilities.WINDOWPLACEMENT placement);
	[DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
	private static extern bool GetWindowPlacement(global::System.IntPtr windowHandle, out global::Oblania.MockUp.Utilities.WINDOWPLACEMENT placement);
	public static void RestoreWindowPlacement(global::System.IntPtr windowHandle, string placementXml)
	{
		// Null or empty input means nothing was stored, so the window is left as it is.
		if (string.IsNullOrEmpty(placementXml))
		{
			return;
		}
		WINDOWPLACEMENT placement;
		byte[] bytes = encoding.GetBytes(placementXml);
		try
		{
			using (MemoryStream memoryStream = new MemoryStream(bytes))
			{
				placement = (WINDOWPLACEMENT)serializer.Deserialize(memoryStream);
			}
			// Win32 requires length to be set to the structure size before SetWindowPlacement is
			// called, whatever the stored value was.
			placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
			placement.flags = 0;
			// A window saved while minimized is restored in its normal state instead of coming
			// back minimized.
			placement.showCmd = ((placement.showCmd == SwShowMinimized) ? SwShowNormal : placement.showCmd);
			SetWindowPlacement(windowHandle, ref placement);
		}
		catch (InvalidOperationException)
		{
		}
	}
	public static string CaptureWindowPlacement(global::System.IntPtr windowHandle)
	{
		global::Oblania.MockUp.Utilities.WINDOWPLACEMENT placement;
		GetWindowPlacement(windowHandle, out placement);
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
			{
				serializer.Serialize(xmlTextWriter, placement);
				byte[] array = memoryStream.ToArray();
				string text = encoding.GetString(array);
				return text;
			}
		}
	}
}
