/*
 * Internal wrapper around a native event handle that this object owns and destroys in its
 * finalizer. Each property makes a fresh native call: Source wraps the source in a new
 * NativeObject, Type casts the native integer to EventType, and EventObject returns the raw
 * pointer without wrapping it.
 */
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools
{
	/// <summary>
	/// Summary description for Event.
	/// </summary>
	internal class Event
	{
		#region DllImports
		[DllImport("BlueTools.dll")]
		static extern void Event_Destroy(IntPtr nativeEvent);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Event_GetSource(IntPtr nativeEvent);
		[DllImport("BlueTools.dll")]
		static extern int Event_GetEventType(IntPtr nativeEvent);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Event_GetEventObject(IntPtr nativeEvent);
		#endregion

		private IntPtr nativeEvent;

		public Event(IntPtr nativeEvent)
		{
			this.nativeEvent = nativeEvent;
		}

		~Event()
		{
			Event_Destroy(nativeEvent);
		}

		public NativeObject Source
		{
			get {
				return new NativeObject(Event_GetSource(nativeEvent));
			}
		}

		public EventType Type
		{
			get {
				return (EventType) Event_GetEventType(nativeEvent);
			}
		}

		public IntPtr EventObject
		{
			get {
				return Event_GetEventObject(nativeEvent);
			}
		}
	}
}
