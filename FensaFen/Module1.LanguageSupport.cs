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
	/// Frees the GC handle stored in the first 32 bits of the language-support block and zeroes
	/// that slot.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(f.LanguageSupport* a)
	{
		FreeHandle((ajm*)a);
	}

	/// <summary>
	/// The failure message is stored in the handle before any work, so the catch can always report
	/// it even if initialization fails early.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void InitializeLanguageSupport(f.LanguageSupport* a)
	{
		bool b = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleString((ajm*)a, "The C++ module failed to load.\n");
			// The empty try with the increment in finally makes the count and the flag b change
			// together, so an asynchronous abort cannot leave csu incremented without b set.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref csu);
				b = true;
			}
			ksh((f.LanguageSupport*)a);
		}
		catch (Exception problem)
		{
			// Cleanup through ksm runs only when csu was incremented, so the count stays balanced.
			if (b)
			{
				ksm((f.LanguageSupport*)a, problem);
			}
			krj(GetHandleString((ajm*)a), problem);
		}
	}

	[SecuritySafeCritical]
	internal static unsafe string GetHandleString(ajm* a)
	{
		// The handle is kept as a 32-bit int, so this code assumes a 32-bit process.
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ajm* SetHandleString(ajm* a, string t)
	{
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return (ajm*)a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeHandle(ajm* a)
	{
		IntPtr value = new IntPtr(*(int*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)a = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ajm* AllocateHandle(ajm* a)
	{
		// The handle starts with a null target; SetHandleString fills it later.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)a = (int)intPtr.ToPointer();
		return (ajm*)a;
	}
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetLockHandle()
	{
		// ctm holds the raw GCHandle value of the lock object; null means there is no lock yet.
		if (ctm != null)
		{
			IntPtr iD = new IntPtr(ctm);
			return (ValueType)GCHandle.FromIntPtr(iD);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ResetLockObject(object value)
	{
		ctm = null;
		ksx(value);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return ksy() != null;
	}

	/// <summary>
	/// Reference-counted lock: the first caller creates the object and resets the count to zero,
	/// and later callers only increment it.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockReference()
	{
		if (!IsLockInitialized())
		{
			ResetLockObject(new object());
			ctn = 0;
		}
		ctn++;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveLockReference()
	{
		// The lock is torn down by ksz only when the last reference is released, so each Add must
		// be paired with exactly one Remove.
		ctn--;
		if (ctn == 0)
		{
			ksz();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(ksy());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(ksy());
	}

	/// <summary>
	/// Returns false without blocking when no lock exists, so callers must check the result before
	/// touching shared state.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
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
		bool ok = true;
		void** ptr = null;
		void** ptr2 = null;
		delegate*<void> registered = null;
		// A null function is rejected with -1; the result stays -1 unless the function is stored.
		if (func == null)
		{
			return -1;
		}
		int result = -1;
		if (TryEnterLock() == ok)
		{
			try
			{
				// The list bounds are kept encoded and are decoded here, then re-encoded after the
				// append.
				ptr = (void**)DecodePointer((void*)*(int*)__ponexitbegin_e);
				ptr2 = (void**)DecodePointer((void*)*(int*)__ponexitend_e);
				// Byte distance between begin and end; shifted right by 2 it gives the number of
				// 4-byte entries used.
				int num = (int)((nint)ptr2 - (nint)ptr);
				// The list grows when the used count reaches capacity minus one. With a capacity
				// of 0 the subtraction wraps to uint.MaxValue, which also forces growth.
				if ((uint)((int)(*__pexit_list_size) - 1) < ((uint)num >> 2))
				{
					try
					{
						// Grows by the current byte size, capped at 2048 bytes. For example, with
						// 32 entries: 128 + 128 = 256 bytes, and capacity becomes 64.
						uint num2 = (uint)((int)(*__pexit_list_size) * 4);
						uint num3 = ((num2 < 2048) ? num2 : 2048u);
						int cb = (int)(num2 + num3);
						IntPtr ptr3 = new IntPtr(ptr);
						IntPtr intPtr = Marshal.ReAllocHGlobal(ptr3, new IntPtr(cb));
						ptr = (void**)(void*)intPtr;
						ptr2 = (void**)((nint)intPtr.ToPointer() + (nint)num);
						uint num4 = (uint)(*__pexit_list_size);
						*(int*)__pexit_list_size = (int)(num4 + ((512 < num4) ? 512 : num4));
					}
					catch (OutOfMemoryException)
					{
						// If the large growth fails, this retries with room for only 4 more
						// entries (16 bytes).
						IntPtr ptr4 = new IntPtr((int)(*__pexit_list_size) * 4 + 16);
						IntPtr ptr5 = new IntPtr(ptr);
						IntPtr intPtr2 = Marshal.ReAllocHGlobal(ptr5, ptr4);
						// The end pointer is rebased onto the reallocated block by keeping its
						// offset from the old start.
						ptr2 = (void**)((nint)intPtr2.ToPointer() - (nint)ptr + (nint)ptr2);
						ptr = (void**)(void*)intPtr2;
						*__pexit_list_size += 4u;
					}
				}
				*ptr2 = func;
				ptr2 = (void**)((nint)ptr2 + 4);
				registered = func;
				*(int*)__ponexitbegin_e = (int)EncodePointer(ptr);
				*(int*)__ponexitend_e = (int)EncodePointer(ptr2);
			}
			catch (OutOfMemoryException)
			{
			}
			finally
			{
				// Runs in finally so the lock is released even when registration throws.
				TryExitLock();
			}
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
		bool flag = true;
		int result = 0;
		if (InitializeLock() == flag)
		{
			// 128 bytes holds 32 four-byte entries, which matches the initial size of 32.
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			ctk = (void**)EncodePointer((void*)intPtr);
			cto = ctk;
			ctl = 32;
			result = 1;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool flag = true;
		if (InitializeLock() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (void**)EncodePointer((void*)intPtr);
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		// Returns 1 even if the lock could not be initialized.
		return 1;
	}
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_ctor(void* ptr, uint size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
	{
		__ehvec_ctor(ptr, size, (uint)count, constructor, destructor);
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(f.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
