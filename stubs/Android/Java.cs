// Stand-in for Mono.Android's Java interop layer (Java.Lang, Java.IO, Android.Runtime), for running GallaZa on this machine.
using System;
using System.IO;

namespace Java.Lang
{
	public class Object : Android.Runtime.IJavaObject
	{
		public Object() { }
		public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
		/// <summary>
		/// Always zero in this stub, and Dispose does nothing; a Mono.Android object holds a JNI
		/// handle to its Java peer.
		/// </summary>
		public IntPtr Handle => IntPtr.Zero;
		public void Dispose() { }
		public static implicit operator Object(int value) => new Value(value);
		public static implicit operator Object(long value) => new Value(value);
		public static implicit operator Object(bool value) => new Value(value);
		public static implicit operator Object(string value) => value == null ? null : new Value(value);
	}

	/// <summary>A boxed Java value (Integer, Long, Boolean, String) that converts like the value it holds.</summary>
	public sealed class Value : Object, IConvertible
	{
		public readonly object Boxed;
		public Value(object boxed) { Boxed = boxed; }
		public override string ToString() => Convert.ToString(Boxed, System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals(object o) => o is Value v && Equals(v.Boxed, Boxed);
		public override int GetHashCode() => Boxed.GetHashCode();
		IConvertible C => (IConvertible)Boxed;
		public TypeCode GetTypeCode() => C.GetTypeCode();
		public bool ToBoolean(IFormatProvider p) => C.ToBoolean(p);
		public byte ToByte(IFormatProvider p) => C.ToByte(p);
		public char ToChar(IFormatProvider p) => C.ToChar(p);
		public DateTime ToDateTime(IFormatProvider p) => C.ToDateTime(p);
		public decimal ToDecimal(IFormatProvider p) => C.ToDecimal(p);
		public double ToDouble(IFormatProvider p) => C.ToDouble(p);
		public short ToInt16(IFormatProvider p) => C.ToInt16(p);
		public int ToInt32(IFormatProvider p) => C.ToInt32(p);
		public long ToInt64(IFormatProvider p) => C.ToInt64(p);
		public sbyte ToSByte(IFormatProvider p) => C.ToSByte(p);
		public float ToSingle(IFormatProvider p) => C.ToSingle(p);
		public string ToString(IFormatProvider p) => C.ToString(p);
		public object ToType(Type t, IFormatProvider p) => C.ToType(t, p);
		public ushort ToUInt16(IFormatProvider p) => C.ToUInt16(p);
		public uint ToUInt32(IFormatProvider p) => C.ToUInt32(p);
		public ulong ToUInt64(IFormatProvider p) => C.ToUInt64(p);
	}

	public class Class : Object
	{
		public Type Type { get; private set; }
		public static Class FromType(Type type) => new Class { Type = type };
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		/// <summary>
		/// Unlike java.io.File, whose constructor only keeps the path, this stub creates the
		/// directory on disk.
		/// </summary>
		public File(string path) { Path = path; Directory.CreateDirectory(path); }
		public string Path { get; private set; }
	}
}

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { }
		public RegisterAttribute(string name, string signature) { }
		public bool DoNotGenerateAcw { get; set; }
	}

	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}

	public static class Extensions
	{
		public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => (T)instance;
	}
}

namespace Android.Net { class Placeholder { } }
namespace Android.Net.Wifi { class Placeholder { } }
namespace Android.Speech { class Placeholder { } }
namespace Android.Text.Method { class Placeholder { } }
namespace Android.Support.V4.View { class Placeholder { } }
