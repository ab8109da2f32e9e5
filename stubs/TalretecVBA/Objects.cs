// Stand-in for the TalretecVBA engine's objects (see README.md). An object is 8 bytes on the
// engine's heap: +0 the GC handle of what the host gave it, +4 its reference count.
using System;
using System.Runtime.InteropServices;
using TalretecVBA;

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct ITalretecVBAUnknown
{
    public static ITalretecVBAUnknown* Create(object receiver)
    {
        int* p = (int*)Heap.Alloc(8);
        p[0] = (int)GCHandle.ToIntPtr(GCHandle.Alloc(receiver));
        p[1] = 1;
        return (ITalretecVBAUnknown*)p;
    }

    public static uint AddRef(ITalretecVBAUnknown* p) => p == null ? 0 : (uint)++((int*)p)[1];

    /// <summary>Frees the object when its last reference goes.</summary>
    public static uint Release(ITalretecVBAUnknown* p)
    {
        if (p == null)
            return 0;
        int refs = --((int*)p)[1];
        if (refs == 0)
        {
            GCHandle.FromIntPtr(new IntPtr(*(int*)p)).Free();
            Heap.Free(p);
        }
        return (uint)refs;
    }

    internal static void Raise(void* p, string name, object[] args)
        => ((Action<string, object[]>)GCHandle.FromIntPtr(new IntPtr(*(int*)p)).Target)(name, args);
}

/// <summary>A form's or control's engine object; FensaFen raises the events of the form or
/// control on it, by name, and the host's callback gets them.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct ITalretecVBADispatch
{
    public static ITalretecVBADispatch* Create(Action<string, object[]> onEvent)
        => (ITalretecVBADispatch*)ITalretecVBAUnknown.Create(onEvent);

    public static void RaiseEvent(ITalretecVBADispatch* p, string name, params object[] args)
        => ITalretecVBAUnknown.Raise(p, name, args);
}

/// <summary>The host's listener for the events a control raises through its native part.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct WControlEventListener
{
    public static WControlEventListener* Create(Action<string, object[]> onEvent)
        => (WControlEventListener*)ITalretecVBAUnknown.Create(onEvent);

    public static void RaiseEvent(WControlEventListener* p, string name, params object[] args)
        => ITalretecVBAUnknown.Raise(p, name, args);
}
