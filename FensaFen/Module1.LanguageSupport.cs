/*
 * Provides module-level runtime support for code that mixes native memory and managed objects. A
 * GCHandle stored as a 32-bit int in native memory holds either a message string or a lock object,
 * and a reference-counted Monitor lock guards growable lists of encoded function pointers
 * registered for exit. InitializeLanguageSupport stores its failure message before counting itself
 * initialized and building the exit lists, so any failure can report that text. _initatexit_m or
 * _initatexit_app_domain must take a lock reference and allocate a list before _atexit_helper
 * appends to it. The remaining helpers forward to uint-count overloads or turn a method token into
 * a native function pointer.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace FensaFen;

internal partial class Module1
{
	/// <summary>
	/// The LanguageSupport block starts with its string handle, so freeing it releases the message
	/// string's GCHandle.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* a)
	{
		FreeHandle((StringHandle*)a);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* a)
	{
		bool counted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The message is set before anything can fail, so the catch below has text to pass to
			// ThrowModuleLoadException.
			SetHandleString((StringHandle*)a, "The C++ module failed to load.\n");
			// The empty try with the increment in finally makes the count and the flag change
			// together, so an asynchronous abort cannot leave InitializedCount incremented without it set.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref InitializedCount);
				counted = true;
			}
			InitializeExitLists(a);
		}
		catch (Exception problem)
		{
			// Cleanup through CleanupLanguageSupport runs only when InitializedCount was
			// incremented, so the count stays balanced.
			if (counted)
			{
				CleanupLanguageSupport(a, problem);
			}
			ThrowModuleLoadException(GetHandleString((StringHandle*)a), problem);
		}
	}

	/// <summary>
	/// Reads the int at a as a GCHandle value and returns its target as a string; AllocateHandle
	/// must have stored that handle first.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string GetHandleString(StringHandle* a)
	{
		IntPtr value = new IntPtr(*(int*)a);
		return (string)((GCHandle)value).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe StringHandle* SetHandleString(StringHandle* a, string t)
	{
		// Only the handle's target changes; the stored int stays the same, and a is returned for
		// chaining.
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle handle = (GCHandle)value;
		handle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeHandle(StringHandle* a)
	{
		// Frees the GCHandle and zeroes the slot so the released handle value is not kept.
		IntPtr value = new IntPtr(*(int*)a);
		((GCHandle)value).Free();
		*(int*)a = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe StringHandle* AllocateHandle(StringHandle* a)
	{
		// The handle starts with a null target and is stored as an int, matching the 32-bit slot
		// the other helpers read.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)a = (int)intPtr.ToPointer();
		return a;
	}
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		// Forwards to the overload taking a uint count; the int is reinterpreted, so count must be
		// non-negative.
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetLockHandle()
	{
		// LockObjectHandle holds the raw GCHandle value of the lock object; null means there is no
		// lock yet.
		if (LockObjectHandle != null)
		{
			return GCHandle.FromIntPtr(new IntPtr(LockObjectHandle));
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ResetLockObject(object value)
	{
		// Clearing the stored handle first makes SetLockObject start from no lock rather than the
		// previous one.
		LockObjectHandle = null;
		SetLockObject(value);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return GetLockObject() != null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockReference()
	{
		// The lock object is created lazily, and the counter restarts at 0 whenever a new object
		// is made, so the first call leaves it at 1.
		if (!IsLockInitialized())
		{
			ResetLockObject(new object());
			LockReferenceCount = 0;
		}
		LockReferenceCount++;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveLockReference()
	{
		// The lock is torn down by DestroyLockObject only when the last reference is released, so
		// each Add must be paired with exactly one Remove.
		LockReferenceCount--;
		if (LockReferenceCount == 0)
		{
			DestroyLockObject();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		// Both Try methods return false and skip the Monitor call when no lock object exists.
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		// Adds a reference and reports whether a lock now exists; each call needs a later
		// ReleaseLock.
		AddLockReference();
		return IsLockInitialized();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLock()
	{
		RemoveLockReference();
	}

	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, void*** __ponexitend_e, void*** __ponexitbegin_e)
	{
		void** begin = null;
		void** end = null;
		delegate*<void> registered = null;
		// Returns -1 for a null function, when no lock exists, or when memory runs out; 0 only
		// after func is stored.
		if (func == null)
		{
			return -1;
		}
		int result = -1;
		if (TryEnterLock())
		{
			try
			{
				// Both list ends are kept encoded; usedBytes divided by 4 is the number of entries
				// in use.
				begin = (void**)DecodePointer((void*)*(int*)__ponexitbegin_e);
				end = (void**)DecodePointer((void*)*(int*)__ponexitend_e);
				int usedBytes = (int)((nint)end - (nint)begin);
				// Grows when the entries in use reach the capacity in __pexit_list_size, adding
				// the current capacity but at most 512 entries. For example, 32 entries (128
				// bytes) become 64 (256 bytes), and 600 entries (2400 bytes) get 2048 more bytes
				// for 1112 entries.
				if ((uint)((int)(*__pexit_list_size) - 1) < ((uint)usedBytes >> 2))
				{
					try
					{
						uint sizeBytes = *__pexit_list_size * 4;
						uint growBytes = ((sizeBytes < 2048) ? sizeBytes : 2048u);
						IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(sizeBytes + growBytes)));
						begin = (void**)grown;
						end = (void**)((nint)grown + usedBytes);
						uint size = *__pexit_list_size;
						*__pexit_list_size = size + ((512 < size) ? 512 : size);
					}
					catch (OutOfMemoryException)
					{
						// If the large growth fails, this retries with room for only 4 more
						// entries (16 bytes).
						IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(*__pexit_list_size) * 4 + 16));
						// ReAllocHGlobal may move the block, so end is rebased onto the new
						// address at the same distance from begin.
						end = (void**)((nint)grown - (nint)begin + (nint)end);
						begin = (void**)grown;
						*__pexit_list_size += 4u;
					}
				}
				*end = func;
				// The new entry goes at the old end, which then advances 4 bytes; both ends are
				// encoded again and written back.
				end = (void**)((nint)end + 4);
				registered = func;
				*(int*)__ponexitbegin_e = (int)EncodePointer(begin);
				*(int*)__ponexitend_e = (int)EncodePointer(end);
			}
			catch (OutOfMemoryException)
			{
			}
			finally
			{
				TryExitLock();
			}
			// An OutOfMemoryException from the fallback growth is swallowed by the outer catch,
			// leaving registered null and the result -1; the finally still releases the lock.
			if (registered != null)
			{
				result = 0;
			}
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		if (InitializeLock())
		{
			// 128 bytes hold 32 four-byte entries, matching the size of 32; begin equal to end
			// marks the list empty. Returns 0 if no lock could be set up.
			__onexitbegin_m = (void**)EncodePointer((void*)Marshal.AllocHGlobal(128));
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32;
			result = 1;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		// Unlike _initatexit_m, this returns 1 even when no lock exists, leaving the list
		// unallocated.
		if (InitializeLock())
		{
			__onexitbegin_app_domain = (void**)EncodePointer((void*)Marshal.AllocHGlobal(128));
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_ctor(void* ptr, uint size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
	{
		// Same forwarding as __ehvec_dtor, with both the constructor and the destructor passed
		// through.
		__ehvec_ctor(ptr, size, (uint)count, constructor, destructor);
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// The pointer value is used as a method token of this module, resolved to a method handle,
		// and turned into its native entry point.
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
	}
}
