/*
 * Connects native control structures to managed Windows Forms objects and answers property and
 * method calls made on those structures. A native structure keeps a managed object in a 4-byte
 * slot at a fixed offset, storing a GCHandle value as a 32-bit int. Each object kind has a handle
 * family: Init allocates the handle (usually with a null target), Assign replaces the target,
 * Deref and Value read it, and Free releases it and zeroes the slot. Dispatch entries take an
 * object pointer, a params pointer and a result pointer and return an int status, where 0 is
 * success; many of them return 0 and do nothing else. The Page setters turn native strings into
 * .NET strings and push them to the managed control or page found through those slots.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using TalretecVBA;
using TalretecVBA.Storage.Forms;
using TalretecVBA.VariantUtil;

namespace FensaFen;

internal partial class Module1
{
	/// <summary>
	/// The slot's first four bytes are widened back to an IntPtr, turned into the GCHandle, and its
	/// Target is cast to Label. A slot made by LabelHandleInit and never assigned yields null. A
	/// target of another type makes the cast throw InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.Label LabelHandleDeref(LabelHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.Label)gcHandle.Target;
	}

	/// <summary>
	/// Reads the slot in exactly the way LabelHandleDeref does and returns the same Label.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.Label LabelHandleValue(LabelHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.Label)gcHandle.Target;
	}

	/// <summary>
	/// Replaces the target of the handle already in the slot instead of allocating a new one. The
	/// slot must therefore have been set by LabelHandleInit and not yet freed. The same pointer is
	/// returned so calls can be chained.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static LabelHandle* LabelHandleAssign(LabelHandle* handle, FensaFen.Label value)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Releases the GCHandle so it no longer keeps the Label reachable, then writes 0 into the
	/// slot. Call it once for each Init, because afterwards the slot no longer names a live handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void LabelHandleFree(LabelHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		// The handle value must still be in the slot to be freed, so the zeroing comes after this
		// call.
		gcHandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Allocates a new handle with a null target and overwrites whatever the slot held. Deref
	/// returns null until LabelHandleAssign stores a Label.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static LabelHandle* LabelHandleInit(LabelHandle* handle)
	{
		*(int*)handle = (int)(IntPtr)GCHandle.Alloc(null);
		return handle;
	}

	/// <summary>
	/// The ListBox handle slot is 4 bytes into WListBox. The binding is dropped before the items
	/// are cleared, so the list ends empty whether it was filled by binding or by Add; a virtual
	/// list has no items of its own and is empty once unbound. Always reports success (0).
	/// </summary>
	internal unsafe static int ListBoxClear(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		ListBoxHandle* ptr = (ListBoxHandle*)((nint)listBox + 4);
		ListBoxHandleDeref(ptr).DataSource = null;
		if (!ListBoxHandleDeref(ptr).VirtualMode)
		{
			ListBoxHandleDeref(ptr).Items.Clear();
		}
		return 0;
	}

	/// <summary>
	/// Returns status 0 without reading params or writing result, so result keeps whatever the
	/// caller put there. ListBoxNoOp2 to ListBoxNoOp10 behave the same way.
	/// </summary>
	internal unsafe static int ListBoxNoOp1(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp2(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp3(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp4(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp5(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp6(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp7(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp8(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int ListBoxNoOp9(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	/// <summary>
	/// The value of the list's BoundColumn is written into result by the ListBox's own GetValue.
	/// The status is 0 whatever GetValue writes; an exception thrown inside it propagates instead
	/// of becoming a status.
	/// </summary>
	internal unsafe static int ListBoxGetValue(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		ListBoxHandle* ptr = (ListBoxHandle*)((nint)listBox + 4);
		ListBoxHandleDeref(ptr).GetValue(ListBoxHandleDeref(ptr).BoundColumn, result);
		return 0;
	}

	internal unsafe static int ListBoxNoOp10(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	/// <summary>
	/// Reads the handle from offset 132 rather than 4. Selection and focus are cleared first, then
	/// the call is forwarded to ControlRaiseChange, and that status is returned.
	/// </summary>
	internal unsafe static int ListBoxClearSelection(WListBox* listBox, tagTVariant* @params, tagTVariant* result)
	{
		ListBoxHandle* ptr = (ListBoxHandle*)((nint)listBox + 132);
		ListBoxHandleDeref(ptr).SelectedIndices.Clear();
		ListBoxHandleDeref(ptr).FocusedItem = null;
		// This call runs after both clears, so anything ControlRaiseChange triggers finds no
		// selected indices and no focused item. The WListBox pointer is reinterpreted as a
		// WControl at the same address.
		return ControlRaiseChange((WControl*)listBox, @params, result);
	}

	/// <summary>
	/// The list is taken from the slot 196 bytes in. The result is 1 when ColumnHeads is on and 0
	/// when it is off; no other value can come back.
	/// </summary>
	internal unsafe static int ListBoxHeaderRowCount(WListBox* listBox)
	{
		return ListBoxHandleDeref((ListBoxHandle*)((nint)listBox + 196)).ColumnHeads ? 1 : 0;
	}

	/// <summary>
	/// Passes row, column and text straight to ControlRaiseItemText without checking them.
	/// </summary>
	internal unsafe static void ListBoxRaiseItemText(WListBox* listBox, int lRow, int lColumn, tagTVariant* pTextVal)
	{
		// The cast reinterprets the WListBox address as WControlExtenalEvent without adding any
		// offset.
		ControlRaiseItemText((WControlExtenalEvent*)listBox, lRow, lColumn, pTextVal);
	}

	/// <summary>
	/// Same pattern as the Label handles, but for ListBox targets kept in a ListBoxHandle slot.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.ListBox ListBoxHandleDeref(ListBoxHandle* handle)
	{
		// A slot initialised with a null target and never assigned yields null here.
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.ListBox)gcHandle.Target;
	}

	/// <summary>
	/// Reads the slot in exactly the way ListBoxHandleDeref does.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.ListBox ListBoxHandleValue(ListBoxHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.ListBox)gcHandle.Target;
	}

	/// <summary>
	/// Changes only the target of the existing handle, so ListBoxHandleInit must have run on this
	/// slot first.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ListBoxHandle* ListBoxHandleAssign(ListBoxHandle* handle, FensaFen.ListBox value)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Frees the handle and then zeroes the slot; one Free for each Init.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void ListBoxHandleFree(ListBoxHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Overwrites the slot with a new handle whose target is null until ListBoxHandleAssign sets
	/// one.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ListBoxHandle* ListBoxHandleInit(ListBoxHandle* handle)
	{
		*(int*)handle = (int)(IntPtr)GCHandle.Alloc(null);
		return handle;
	}

	/// <summary>
	/// Reports success while doing nothing, and leaves result untouched.
	/// </summary>
	internal unsafe static int MultiPageNoOp1(WMultiPage* multiPage, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	/// <summary>
	/// Returns one fixed negative status instead of 0 and touches neither params nor result. A
	/// status below 0 is the range that PageSetControlTipText treats as failure.
	/// </summary>
	internal unsafe static int MultiPageUnsupported(WMultiPage* multiPage, tagTVariant* @params, tagTVariant* result)
	{
		return -2147221499;
	}

	/// <summary>
	/// The object interface pointer sits 32 bytes before the WMultiPage part, and ReturnDispatch
	/// fills the result from it.
	/// </summary>
	internal unsafe static int MultiPageGetObject(WMultiPage* multiPage, tagTVariant* @params, tagTVariant* result)
	{
		return ReturnDispatch((IClass**)((nint)multiPage - 32), result);
	}

	/// <summary>
	/// Same slot read as the other Deref methods, cast to MultiPage.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.MultiPage MultiPageHandleDeref(MultiPageHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.MultiPage)gcHandle.Target;
	}

	/// <summary>
	/// Reads the slot in exactly the way MultiPageHandleDeref does.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.MultiPage MultiPageHandleValue(MultiPageHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.MultiPage)gcHandle.Target;
	}

	/// <summary>
	/// Retargets the handle already in the slot; it does not allocate one.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static MultiPageHandle* MultiPageHandleAssign(MultiPageHandle* handle, FensaFen.MultiPage value)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Releases the handle and clears the slot to 0.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void MultiPageHandleFree(MultiPageHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Stores a new null-target handle, replacing any previous slot value.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static MultiPageHandle* MultiPageHandleInit(MultiPageHandle* handle)
	{
		*(int*)handle = (int)(IntPtr)GCHandle.Alloc(null);
		return handle;
	}

	/// <summary>
	/// Returns the System.Drawing.Font held by the handle, or null if none has been assigned.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Font FontHandleDeref(FontHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (Font)gcHandle.Target;
	}

	/// <summary>
	/// Reads the slot in exactly the way FontHandleDeref does.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Font FontHandleValue(FontHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (Font)gcHandle.Target;
	}

	/// <summary>
	/// Only the target changes; the handle value in the slot stays the same.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static FontHandle* FontHandleAssign(FontHandle* handle, Font value)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// After this the Font is no longer kept reachable by the slot, and the slot reads 0.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FontHandleFree(FontHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Unlike the one-argument overload, the handle holds value from the start, so FontHandleDeref
	/// returns the Font without a call to FontHandleAssign. The Font stays reachable through the
	/// handle until FontHandleFree.
	/// </summary>
	internal unsafe static FontHandle* FontHandleInit(FontHandle* handle, Font value)
	{
		*(int*)handle = (int)(IntPtr)GCHandle.Alloc(value);
		return handle;
	}

	/// <summary>
	/// Creates a handle with no target; a Font must be assigned before Deref returns one.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static FontHandle* FontHandleInit(FontHandle* handle)
	{
		*(int*)handle = (int)(IntPtr)GCHandle.Alloc(null);
		return handle;
	}

	/// <summary>
	/// Has the same slot layout as the other Init methods, but the control is the target from the
	/// start. The handle value is narrowed to 32 bits before it is stored.
	/// </summary>
	internal unsafe static ControlHandle* ControlHandleInit(ControlHandle* handle, System.Windows.Forms.Control value)
	{
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(value);
		*(int*)handle = (int)handlePtr;
		return handle;
	}

	/// <summary>
	/// Writes the type tag 19 into the first two bytes and the 32 bits of nSrc at offset 8; the
	/// bytes in between are left as they were. In an unchecked context the cast keeps the bit
	/// pattern, so 4294967295 is stored as -1 and reads back as 4294967295 through a uint view.
	/// </summary>
	internal unsafe static CVariant* CVariantFromUInt(CVariant* variant, uint nSrc)
	{
		*(short*)variant = 19;
		*(int*)((nint)variant + 8) = (int)nSrc;
		return variant;
	}

	/// <summary>
	/// Status and value come from ReturnInt on a field 84 bytes before the WOptionButton part.
	/// </summary>
	internal unsafe static int OptionButtonGetValue(WOptionButton* optionButton, tagTVariant* @params, tagTVariant* result)
	{
		return ReturnInt((int*)((nint)optionButton - 84), result);
	}

	/// <summary>
	/// Success with no effect; OptionButtonNoOp2 is the same.
	/// </summary>
	internal unsafe static int OptionButtonNoOp1(WOptionButton* optionButton, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int OptionButtonNoOp2(WOptionButton* optionButton, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	/// <summary>
	/// Same slot read as the other Deref methods, cast to OptionButton.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.OptionButton OptionButtonHandleDeref(OptionButtonHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.OptionButton)gcHandle.Target;
	}

	/// <summary>
	/// Reads the slot in exactly the way OptionButtonHandleDeref does.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.OptionButton OptionButtonHandleValue(OptionButtonHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.OptionButton)gcHandle.Target;
	}

	/// <summary>
	/// Requires a slot already set by OptionButtonHandleInit, since only the target is replaced.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static OptionButtonHandle* OptionButtonHandleAssign(OptionButtonHandle* handle, FensaFen.OptionButton value)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot; call it once for each Init.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void OptionButtonHandleFree(OptionButtonHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Allocates a null-target handle and overwrites the slot.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static OptionButtonHandle* OptionButtonHandleInit(OptionButtonHandle* handle)
	{
		*(int*)handle = (int)(IntPtr)GCHandle.Alloc(null);
		return handle;
	}

	/// <summary>
	/// An empty fmString (length 0 from FmStringLength) sets Text to null rather than "". The
	/// character buffer is the std.wstring 8 bytes into the fmString.
	/// </summary>
	internal unsafe static void PageSetCaption(WPage* page, fmString* lpCaption)
	{
		std.wstring* text;
		string value;
		// The length is checked first, so an empty caption never reads the string buffer at all.
		if (FmStringLength((CountOfSizeWithCompressionFlag*)lpCaption) > 0)
		{
			text = (std.wstring*)((nint)lpCaption + 8);
			ushort* chars = (ushort*)text;
			// When the 32-bit value at offset 20 is 8 or more, the first four bytes hold a pointer
			// to the characters. Otherwise the characters sit inline at the start. For example, 7
			// reads inline and 8 follows the pointer.
			if (*(uint*)((nint)text + 20) >= 8u)
			{
				chars = (ushort*)*(int*)text;
			}
			// Copies characters up to the first null, so Text does not share memory with the
			// native string.
			value = new string((char*)chars);
		}
		else
		{
			value = null;
		}
		// The managed control is found through the ControlHandle slot 84 bytes into the page.
		ControlHandleDeref((ControlHandle*)((nint)page + 84)).Text = value;
	}

	internal unsafe static void PageSetToolTip(WPage* page, fmString* lpTooltip)
	{
		// There is no length check here. An empty tooltip is still copied with BStrCopy and pushed
		// to the page, whereas the caption, tab name and tag setters turn empty text into null.
		std.wstring* text = (std.wstring*)((nint)lpTooltip + 8);
		ushort* chars = (ushort*)text;
		if (*(uint*)((nint)text + 20) >= 8u)
		{
			chars = (ushort*)*(int*)text;
		}
		// The stored tooltip at offset 112 is owned natively. The old one is released with BStrFree
		// only when BStrCopy returns a different pointer, so the same buffer is never freed and then
		// kept.
		ushort* newTip = BStrCopy(chars);
		ushort* tipSlot = (ushort*)((nint)page + 112);
		ushort* oldTip = (ushort*)*(int*)tipSlot;
		if (oldTip != newTip)
		{
			BStrFree(oldTip);
			*(int*)tipSlot = (int)newTip;
		}
		// Reads the slot again rather than newTip. If BStrCopy returned the pointer already
		// stored, the slot was left unchanged and holds that same pointer. A null pointer in the
		// slot gives an empty .NET string.
		PageHandleDeref((PageHandle*)((nint)page + 276)).setToolTipText(new string((char*)*(int*)tipSlot));
	}

	/// <summary>
	/// Uses the same conversion as PageSetCaption, but the text goes to the control's Name; empty
	/// input sets Name to null.
	/// </summary>
	internal unsafe static void PageSetTabName(WPage* page, fmString* lpTabName)
	{
		std.wstring* text;
		string value;
		if (FmStringLength((CountOfSizeWithCompressionFlag*)lpTabName) > 0)
		{
			text = (std.wstring*)((nint)lpTabName + 8);
			ushort* chars = (ushort*)text;
			if (*(uint*)((nint)text + 20) >= 8u)
			{
				chars = (ushort*)*(int*)text;
			}
			value = new string((char*)chars);
		}
		else
		{
			value = null;
		}
		ControlHandleDeref((ControlHandle*)((nint)page + 84)).Name = value;
	}

	/// <summary>
	/// The control's Tag receives the converted string, or null when FmStringLength reports 0.
	/// </summary>
	internal unsafe static void PageSetTag(WPage* page, fmString* lpTag)
	{
		std.wstring* text;
		string value;
		if (FmStringLength((CountOfSizeWithCompressionFlag*)lpTag) > 0)
		{
			text = (std.wstring*)((nint)lpTag + 8);
			ushort* chars = (ushort*)text;
			if (*(uint*)((nint)text + 20) >= 8u)
			{
				chars = (ushort*)*(int*)text;
			}
			value = new string((char*)chars);
		}
		else
		{
			value = null;
		}
		ControlHandleDeref((ControlHandle*)((nint)page + 84)).Tag = value;
	}

	/// <summary>
	/// Unlike the other page setters, empty text leaves the current Accelerator in place rather
	/// than clearing it.
	/// </summary>
	internal unsafe static void PageSetAccelerator(WPage* page, fmString* lpAccelerator)
	{
		string value;
		if (FmStringLength((CountOfSizeWithCompressionFlag*)lpAccelerator) > 0)
		{
			std.wstring* text = (std.wstring*)((nint)lpAccelerator + 8);
			ushort* chars = (ushort*)text;
			if (*(uint*)((nint)text + 20) >= 8u)
			{
				chars = (ushort*)*(int*)text;
			}
			value = new string((char*)chars);
		}
		else
		{
			value = null;
		}
		// This check also catches text that FmStringLength counts as non-empty but whose first
		// character is a null, which converts to an empty string.
		if (value != null && value.Length > 0)
		{
			PageHandleDeref((PageHandle*)((nint)page + 276)).Accelerator = value;
		}
	}

	/// <summary>
	/// Bit 1 of the flag word sets Enabled and bit 0 sets Visible; other bits are ignored. For
	/// example, 2 gives enabled but hidden, 1 gives visible but disabled, and 3 gives both.
	/// </summary>
	internal unsafe static void PageSetFlags(WPage* page, TabStripTabFlag* pFlag)
	{
		ControlHandle* ptr = (ControlHandle*)((nint)page + 84);
		ControlHandleDeref(ptr).Enabled = ((*(uint*)pFlag >> 1) & 1) != 0;
		ControlHandleDeref(ptr).Visible = (*(uint*)pFlag & 1) != 0;
	}

	/// <summary>
	/// Pushes the tooltip already stored at offset 112 to the page at offset 276 without changing
	/// the stored text. This is the same push that ends PageSetToolTip.
	/// </summary>
	internal unsafe static void PageApplyToolTip(WPage* page)
	{
		PageHandleDeref((PageHandle*)((nint)page + 276)).setToolTipText(new string((char*)*(int*)((nint)page + 112)));
	}

	internal unsafe static int PageGetObject(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		// Takes the same 32-byte step back as MultiPageGetObject before ReturnDispatch fills
		// result.
		return ReturnDispatch((IClass**)((nint)page - 32), result);
	}

	/// <summary>
	/// PageNoOp1 to PageNoOp82 each return 0 without reading params or writing result.
	/// </summary>
	internal unsafe static int PageNoOp1(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp2(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp3(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp4(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp5(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp6(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp7(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp8(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp9(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	/// <summary>
	/// The tooltip is pushed to the page only when ControlSetControlTipText succeeds (hr &gt;= 0).
	/// This path reads the text at offset 40 and the handle at offset 204, not 112 and 276 as
	/// PageSetToolTip does. The ControlSetControlTipText status is returned unchanged.
	/// </summary>
	internal unsafe static int PageSetControlTipText(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		int hr = ControlSetControlTipText((WControl*)page, @params, result);
		if (hr >= 0)
		{
			// The native text is copied into a new .NET string at this moment. Later changes to
			// that buffer reach the page only when this or another tooltip push runs again.
			PageHandleDeref((PageHandle*)((nint)page + 204)).setToolTipText(new string((char*)*(int*)((nint)page + 40)));
		}
		return hr;
	}

	/// <summary>
	/// Forwards to ControlGetControlTipText and returns its status as is.
	/// </summary>
	internal unsafe static int PageForward1(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return ControlGetControlTipText((WControl*)page, @params, result);
	}

	/// <summary>
	/// Another success-only entry with no side effects.
	/// </summary>
	internal unsafe static int PageNoOp10(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp11(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp12(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp13(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp14(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp15(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp16(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp17(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp18(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp19(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	/// <summary>
	/// Forwards to ControlSetCaption and returns its status.
	/// </summary>
	internal unsafe static int PageForward2(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return ControlSetCaption((WControl*)page, @params, result);
	}

	/// <summary>
	/// Forwards to ControlGetCaption and returns its status.
	/// </summary>
	internal unsafe static int PageForward3(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return ControlGetCaption((WControl*)page, @params, result);
	}

	/// <summary>
	/// Also returns 0 and leaves result as the caller passed it.
	/// </summary>
	internal unsafe static int PageNoOp20(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp21(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp22(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp23(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp24(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp25(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp26(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp27(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp28(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp29(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp30(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp31(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp32(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp33(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp34(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp35(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp36(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp37(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp38(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp39(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp40(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp41(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp42(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp43(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp44(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp45(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp46(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp47(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp48(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp49(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp50(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp51(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp52(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp53(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp54(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp55(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp56(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp57(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp58(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp59(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp60(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp61(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp62(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp63(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp64(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp65(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp66(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp67(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp68(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp69(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp70(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp71(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp72(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp73(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp74(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp75(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp76(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp77(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp78(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp79(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp80(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp81(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	internal unsafe static int PageNoOp82(WPage* page, tagTVariant* @params, tagTVariant* result)
	{
		return 0;
	}

	/// <summary>
	/// Returns the Page target of the handle, or null if none was assigned. The tooltip setters
	/// reach their page through this call.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static FensaFen.Page PageHandleDeref(PageHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		return (FensaFen.Page)gcHandle.Target;
	}

	/// <summary>
	/// Replaces the Page the existing handle points to; the slot must already hold a live handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static PageHandle* PageHandleAssign(PageHandle* handle, FensaFen.Page value)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Releases the Page handle and writes 0 into the slot, so each handle must be freed once only.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void PageHandleFree(PageHandle* handle)
	{
		IntPtr handlePtr = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)handlePtr;
		gcHandle.Free();
		*(int*)handle = 0;
	}
}
