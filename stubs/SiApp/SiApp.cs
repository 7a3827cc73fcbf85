// Stand-in for the 3D-mouse driver's application API (SiApp). The driver and its devices are a
// Windows host that is not rebuilt here: this class reports the devices listed in a small text
// file, keeps each device's LED state and zero position, and hands out the button and motion
// events that its caller queued with QueueEvent, so that the panel's device code can run.
//
// The device list is the file named by the environment variable SIAPP_DEVICES, else
// SiAppDevices.txt next to this assembly. One device a line: name|buttons|port|major|minor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public static class SiApp
{
	public enum SpwRetVal { SPW_NO_ERROR = 0, SI_BAD_HANDLE, SI_BAD_VALUE, SI_IS_EVENT, SI_NOT_EVENT, SI_UNINITIALIZED }

	public enum SiEventType { SI_BUTTON_EVENT = 1, SI_MOTION_EVENT, SI_DEVICE_CHANGE_EVENT, SI_SYNC_EVENT }

	public enum SiConnectionType { SI_HOTPLUG_CONNECT, SI_HOTPLUG_DISCONNECT }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiOpenData { public int hWnd; }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiDevInfo { public int numButtons; public int majorVersion; public int minorVersion; }

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct SiDevPort { [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string portName; }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiGetEventData { public int msg; public IntPtr wParam; public IntPtr lParam; }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiSpwEvent_JustType { public int type; }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiButtonData { public uint last; public uint current; public uint pressed; public uint released; }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiSpwData
	{
		public SiButtonData bData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public int[] mData;
		public int period;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SiSpwEvent_SpwData { public int type; public SiSpwData spwData; }

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct SiPortName { [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string name; }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiDeviceChangeEventData { public int type; public SiPortName portName; }

	[StructLayout(LayoutKind.Sequential)]
	public struct SiSpwEvent_DeviceChange { public int type; public SiDeviceChangeEventData deviceChangeEventData; }

	/// <summary>One listed device; its handle is its 1-based place in the list.</summary>
	public class Device
	{
		public string Name;
		public SiDevInfo Info;
		public string Port;
		public bool Open;
		public uint LEDs;
		public int Rezeroed;
		public readonly Queue<object> Events = new Queue<object>();
	}

	private static List<Device> devices;

	/// <summary>Reads the device list once; the devices keep their state until SiTerminate.</summary>
	public static SpwRetVal SiInitialize()
	{
		if (devices != null)
			return SpwRetVal.SPW_NO_ERROR;
		string file = Environment.GetEnvironmentVariable("SIAPP_DEVICES");
		if (string.IsNullOrEmpty(file))
			file = Path.Combine(Path.GetDirectoryName(typeof(SiApp).Assembly.Location), "SiAppDevices.txt");
		devices = new List<Device>();
		foreach (string line in File.ReadAllLines(file))
		{
			string[] f = line.Split('|');
			if (f.Length < 5 || line.StartsWith("#"))
				continue;
			Device device = new Device();
			device.Name = f[0];
			device.Info.numButtons = int.Parse(f[1]);
			device.Port = f[2];
			device.Info.majorVersion = int.Parse(f[3]);
			device.Info.minorVersion = int.Parse(f[4]);
			devices.Add(device);
		}
		return SpwRetVal.SPW_NO_ERROR;
	}

	public static void SiTerminate()
	{
		devices = null;
	}

	public static int SiGetNumDevices()
	{
		return devices == null ? 0 : devices.Count;
	}

	public static void SiOpenWinInit(ref SiOpenData openData, int hWnd)
	{
		openData.hWnd = hWnd;
	}

	/// <summary>Device IDs start at 1; an unknown ID gives a zero handle.</summary>
	public static IntPtr SiOpen(string appName, int devID, IntPtr typeMask, int mode, ref SiOpenData openData)
	{
		if (devices == null || devID < 1 || devID > devices.Count)
			return IntPtr.Zero;
		devices[devID - 1].Open = true;
		return new IntPtr(devID);
	}

	/// <summary>The open device of a handle, or null.</summary>
	public static Device Find(IntPtr handle)
	{
		int id = handle.ToInt32();
		if (devices == null || id < 1 || id > devices.Count || !devices[id - 1].Open)
			return null;
		return devices[id - 1];
	}

	public static SpwRetVal SiClose(IntPtr handle)
	{
		Device device = Find(handle);
		if (device == null)
			return SpwRetVal.SI_BAD_HANDLE;
		device.Open = false;
		return SpwRetVal.SPW_NO_ERROR;
	}

	public static SpwRetVal SiGetDeviceInfo(IntPtr handle, ref SiDevInfo info)
	{
		Device device = Find(handle);
		if (device == null)
			return SpwRetVal.SI_BAD_HANDLE;
		info = device.Info;
		return SpwRetVal.SPW_NO_ERROR;
	}

	public static SpwRetVal SiGetDeviceName(IntPtr handle, out string name)
	{
		Device device = Find(handle);
		name = device == null ? "" : device.Name;
		return device == null ? SpwRetVal.SI_BAD_HANDLE : SpwRetVal.SPW_NO_ERROR;
	}

	public static SpwRetVal SiGetDevicePort(IntPtr handle, ref SiDevPort port)
	{
		Device device = Find(handle);
		if (device == null)
			return SpwRetVal.SI_BAD_HANDLE;
		port.portName = device.Port;
		return SpwRetVal.SPW_NO_ERROR;
	}

	public static SpwRetVal SiSetLEDs(IntPtr handle, uint mask)
	{
		Device device = Find(handle);
		if (device == null)
			return SpwRetVal.SI_BAD_HANDLE;
		device.LEDs = mask;
		return SpwRetVal.SPW_NO_ERROR;
	}

	public static SpwRetVal SiRezero(IntPtr handle)
	{
		Device device = Find(handle);
		if (device == null)
			return SpwRetVal.SI_BAD_HANDLE;
		device.Rezeroed++;
		return SpwRetVal.SPW_NO_ERROR;
	}

	/// <summary>Queues an event (a SiSpwEvent_SpwData or SiSpwEvent_DeviceChange) for a device.</summary>
	public static void QueueEvent(IntPtr handle, object spwEvent)
	{
		Find(handle).Events.Enqueue(spwEvent);
	}

	public static void SiGetEventWinInit(ref SiGetEventData eventData, int msg, IntPtr wParam, IntPtr lParam)
	{
		eventData.msg = msg;
		eventData.wParam = wParam;
		eventData.lParam = lParam;
	}

	/// <summary>Writes the device's next queued event into the caller's buffer.</summary>
	public static SpwRetVal SiGetEvent(IntPtr handle, int flags, ref SiGetEventData eventData, IntPtr spwEvent)
	{
		Device device = Find(handle);
		if (device == null)
			return SpwRetVal.SI_BAD_HANDLE;
		if (device.Events.Count == 0)
			return SpwRetVal.SI_NOT_EVENT;
		Marshal.StructureToPtr(device.Events.Dequeue(), spwEvent, false);
		return SpwRetVal.SI_IS_EVENT;
	}

	/// <summary>The number (from 1) of the lowest button pressed in this event, else 0.</summary>
	public static int SiButtonPressed(ref SiSpwEvent_SpwData spwEvent)
	{
		uint pressed = spwEvent.spwData.bData.pressed;
		for (int button = 1; button <= 32; button++, pressed >>= 1)
			if ((pressed & 1) != 0)
				return button;
		return 0;
	}
}
