using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools
{
	internal class ServiceList
	{
		/// <summary>
		/// see ServiceProvider.DLL ServiceList_Destroy 
		/// </summary>
		/// <param name="nativeServiceList">Native pointer to <see cref="ServiceList"/></param>
		[DllImport("BlueTools.dll")]
		static extern void ServiceList_Destroy(IntPtr nativeServiceList);

		/// <summary>
		/// see ServiceProvider.DLL ServiceList_GetServiceCount 
		/// </summary>
		/// <param name="nativeServiceList">Native pointer to <see cref="ServiceList"/></param>
		/// <returns>
		/// Number of services in service list
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern int ServiceList_GetServiceCount(IntPtr nativeServiceList);

		/// <summary>
		/// see ServiceProvider.DLL ServiceList_GetService 
		/// </summary>
		/// <param name="nativeServiceList">Native pointer to <see cref="ServiceList"/></param>
		/// <param name="index">Service index</param>
		/// <returns>
		/// Native pointer to a <see cref="Service"/>
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern IntPtr ServiceList_GetService(IntPtr nativeServiceList, int index);

		#region Internals

		IntPtr nativeServiceList;

		internal ServiceList(IntPtr nativeServiceList)
		{
			this.nativeServiceList = nativeServiceList;
		}

		/// <summary>
		/// The native list is freed here, during garbage collection, so every call through
		/// nativeServiceList must finish while this object is still reachable.
		/// </summary>
		~ServiceList()
		{
			ServiceList_Destroy(nativeServiceList);
		}

		public int Length
		{
			get
			{
				int length = ServiceList_GetServiceCount(nativeServiceList);
				Toolkit.PullExceptions(nativeServiceList);
				return length;
			}
		}

		public Service this[int index]
		{
			get
			{
				IntPtr nativeService = ServiceList_GetService(nativeServiceList, index);
				Toolkit.PullExceptions(nativeServiceList);

				// A zero native pointer leaves a null slot rather than an exception, so Services
				// can hold nulls.
				if (nativeService == IntPtr.Zero)
					return null;

				return Service.Create(nativeService);
			}
		}

		public Service[] Services
		{
			get
			{
				// Length is read once per pass of the loop, so each pass makes a native count
				// call; a count that changes mid-loop would leave the array size and loop bound
				// out of step.
				Service[] services = new Service[Length];

				for (int i = 0; i < Length; i++)
					services[i] = this[i];

				return services;
			}		
		}
		#endregion
	}
}
