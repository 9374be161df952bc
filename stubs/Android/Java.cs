// Stand-in for Mono.Android's Java.* bindings (Java.Lang, Java.IO, Java.Net, Java.Util, Java.Util.Zip, Java.Interop) as the app calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject
    {
        static long _next;
        readonly IntPtr _handle = new IntPtr(Interlocked.Increment(ref _next));
        public Object() { }
        /// <summary>
        /// Both arguments are ignored here. Handle is just a process-wide counter starting at 1,
        /// not a JNI reference.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer) { }
        public IntPtr Handle => _handle;
        public Class Class => new Class(GetType());
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
        public static implicit operator Object(int value) => new Boxed(value);
    }

    internal sealed class Boxed : Object
    {
        internal readonly object Value;
        internal Boxed(object value) { Value = value; }
        public override string ToString() => Value.ToString();
    }

    public interface ICharSequence : IJavaObject { }

    public sealed class String : Object, ICharSequence
    {
        readonly string _value;
        public String(string value) { _value = value; }
        public override string ToString() => _value;
    }

    public sealed class Class : Object
    {
        internal readonly Type Type;
        internal readonly string JavaName;
        internal Class(Type type, string javaName = null) { Type = type; JavaName = javaName ?? type?.FullName; }
        public string Name => JavaName;
        // The stand-in device is a Zebra handheld: its EMDK library is present, no other vendor's is.
        static readonly string[] _present = { "com.symbol.emdk.EMDKManager" };
        public static Class ForName(string className)
        {
            if (_present.Contains(className)) return new Class(null, className);
            throw new ClassNotFoundException(className);
        }
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }
    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }
    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
        /// <summary>
        /// Path returns the absolute path, whereas Java's getPath keeps the path exactly as it was
        /// given.
        /// </summary>
        public string Path => AbsolutePath;
        public override string ToString() => AbsolutePath;
    }
    public class InputStream : Java.Lang.Object
    {
        protected Stream Stream;
        public virtual int Read(byte[] buffer) { int n = Stream.Read(buffer, 0, buffer.Length); return n == 0 ? -1 : n; }
        public virtual void Close() => Stream?.Dispose();
        protected override void Dispose(bool disposing) { if (disposing) Close(); }
    }
    public class FileInputStream : InputStream
    {
        public FileInputStream(string name) { Stream = System.IO.File.OpenRead(name); }
    }
    public class OutputStream : Java.Lang.Object
    {
        public virtual void Close() { }
        protected override void Dispose(bool disposing) { if (disposing) Close(); }
    }
}

namespace Java.Net
{
    /// <summary>The device's network interfaces: one Wi-Fi interface whose MAC is kept in the host's data folder.</summary>
    public class NetworkInterface : Java.Lang.Object
    {
        readonly byte[] _mac;
        NetworkInterface(string name, byte[] mac, bool loopback) { DisplayName = name; _mac = mac; IsLoopback = loopback; }
        public static Java.Util.IEnumeration NetworkInterfaces => new Java.Util.Enumeration(new object[]
        {
            new NetworkInterface("lo", null, true),
            new NetworkInterface("wlan0", Android.Host.Droid.Device.Mac, false),
        });
        public bool IsUp => true;
        public bool IsVirtual => false;
        public bool IsLoopback { get; }
        public string DisplayName { get; }
        public byte[] GetHardwareAddress() => _mac?.ToArray();
    }
}

namespace Java.Util
{
    public interface IEnumeration : IJavaObject { }
    internal sealed class Enumeration : Java.Lang.Object, IEnumeration
    {
        internal readonly IList Items;
        internal Enumeration(IList items) { Items = items; }
    }
    public class Collections : Java.Lang.Object
    {
        public static IList List(IEnumeration e) => new ArrayList(((Enumeration)e).Items);
    }
}

namespace Java.Util.Zip
{
    public class ZipEntry : Java.Lang.Object
    {
        public ZipEntry(string name) { Name = name; }
        public string Name { get; }
    }
    public class ZipOutputStream : Java.IO.OutputStream
    {
        readonly ZipArchive _zip;
        Stream _entry;
        public ZipOutputStream(Stream stream) { _zip = new ZipArchive(stream, ZipArchiveMode.Create, true); }
        public void PutNextEntry(ZipEntry e) { CloseEntry(); _entry = _zip.CreateEntry(e.Name).Open(); }
        /// <summary>
        /// Writing before PutNextEntry throws NullReferenceException here, whereas Java throws
        /// ZipException.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count) => _entry.Write(buffer, offset, count);
        public void CloseEntry() { _entry?.Dispose(); _entry = null; }
        public void Flush() => _entry?.Flush();
        public void Finish() { CloseEntry(); }
        /// <summary>
        /// The ZipArchive was created with leaveOpen set to true, so Close leaves the given stream
        /// open. Java's ZipOutputStream closes the underlying stream.
        /// </summary>
        public override void Close() { CloseEntry(); _zip.Dispose(); }
    }
}

namespace Java.Interop
{
    public static class JavaObjectExtensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
            => instance == null ? null : (TResult)instance;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
