/*
 * Abstract base for objects that wrap a native BlueTools entity handle, such as Device. The
 * constructor takes the handle and checks it with Toolkit.PullExceptions, and the finalizer
 * destroys it. Name, address and remoteness are read from native code on every access. Equality
 * asks the native library to compare handles, while hashing combines the address hash with the
 * name hash.
 */
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools
{
	/// <summary>
	/// Summary description for Entity.
	/// </summary>
	public abstract class Entity
	{
		// A pointer to the native entity object
		// Set Only when the object is created
		IntPtr nativeEntity;

		#region DllImports
		[DllImport("BlueTools.dll")]
		static extern void Entity_Destroy(IntPtr nativeEntity);
		[DllImport("BlueTools.dll", CharSet=CharSet.Unicode,SetLastError=false)]
		static extern IntPtr Entity_GetName(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		internal static extern bool Entity_IsRemote(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Entity_GetAddress(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		static extern bool Entity_Equals(IntPtr nativeEntity, IntPtr other);
		#endregion

		/// <summary>
		/// The handle is stored before the error check, so even if the check throws, the finalizer
		/// still passes it to Entity_Destroy.
		/// </summary>
		internal Entity(IntPtr nativeEntity)
		{
			this.nativeEntity = nativeEntity;
			Toolkit.PullExceptions(nativeEntity);
		}

		~Entity()
		{
			Entity_Destroy(nativeEntity);
		}

		public virtual string Name
		{
			get {
				IntPtr name = Entity_GetName(nativeEntity);
				string s = Toolkit.BstrToString(name);
				Toolkit.PullExceptions(nativeEntity);
				return s;
			}
		}

		/// <summary>
		/// The Bluetooth address of this entity
		/// </summary>
		public Address Address
		{
			get {
				// Each read wraps a fresh native address in a new Address, which owns that address
				// and later destroys it.
				return new Address(Entity_GetAddress(nativeEntity));
			}
		}

		public bool Remote 
		{ 
			get {
				return Entity_IsRemote(nativeEntity);
			}
		}

		public override string ToString()
		{
			string name = this.Name;
			if (name == null || name == "")
				return "[Unnamed BlueTools Entity]";
			return name;
		}

		/// <summary>
		/// Objects of different runtime types never compare equal, so a Device and a RemoteDevice
		/// are never equal even if the native comparison would agree.
		/// </summary>
		public override bool Equals(object obj)
		{
			return (obj != null) && (obj.GetType() == this.GetType()) && (Entity_Equals(nativeEntity, ((Entity) obj).Handle));
		}

		internal IntPtr Handle
		{
			get {
				return nativeEntity;
			}
		}

		/// <summary>
		/// A null Name contributes zero to the hash.
		/// </summary>
		public override int GetHashCode()
		{
			// Reads both Name and Address from native code. For example, an address hash of 5 and
			// a name hash of 3 give 5 ^ 3 = 6.
			string name = this.Name;
			return this.Address.GetHashCode() ^ (name == null ? 0 : name.GetHashCode());
		}
	}
}
