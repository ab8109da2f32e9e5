/*
 * Implements helpers for binary search tree maps and vectors of raw pointers, handling pointers as
 * 32-bit values kept in uint slots at fixed byte offsets. Vector moves and copies are byte copies
 * through memmove, and distances are byte differences divided by 4. A map insert first builds a
 * node and then links it at a hint position; the stored pair starts 16 bytes into the node, and a
 * lower-bound search walks from the head's root link. Wide-string helpers compare UTF-16 units and
 * read a string's length and capacity at offsets 16 and 20. The remaining code keeps a Windows
 * Forms data object behind a GCHandle slot for clipboard calls, releases the form return objects,
 * and copies a variant into a return-value object.
 */
using System;
using System.Diagnostics;

namespace FensaFen;

internal partial class Module1
{
    /// <summary>
    /// Treats the vector's own address as its allocator and moves the range by a plain byte copy,
    /// which is all a vector of raw pointers needs. The true_type argument only selects this
    /// overload.
    /// </summary>
    internal static unsafe void ControlInfoVectorMoveRange(std.ControlInfoVector* self, _stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std.true_type __unnamed003) => ControlInfoUninitializedMove(_First, _Last, _Dest, ((std.ControlInfoPointerAllocator*)(self)));

    /// <summary>
    /// Same byte-copy move as ControlInfoVectorMoveRange, for a vector of IClass pointers, using
    /// the vector's address as its allocator.
    /// </summary>
    internal static unsafe void IClassVectorMoveRange(std.IClassVector* self, TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest, std.true_type __unnamed003) => IClassPtrUninitializedMove(_First, _Last, _Dest, ((std.IClassPointerAllocator*)(self)));

    /// <summary>
    /// The allocator shares the pair's address, so getting it is only a pointer cast.
    /// </summary>
    internal static unsafe std.IClassPointerAllocator* IClassVectorPairGetAllocator(std.IClassVectorAllocPair* self) => ((std.IClassPointerAllocator*)(self));

    /// <summary>
    /// The comparison object's address is the pair's own address, so no offset is added.
    /// </summary>
    internal static unsafe std.IntLessFunctor* IntStringMapPairGetCompare(std.IntStringMapComparePair* self) => ((std.IntLessFunctor*)(self));

    internal static unsafe std.WStringLessFunctor* StringStringMapPairGetCompare(std.StringStringMapComparePair* self) => ((std.WStringLessFunctor*)(self));

    internal static unsafe std.ControlInfoPointerAllocator* ControlInfoVectorPairGetAllocator(std.ControlInfoVectorAllocPair* self) => ((std.ControlInfoPointerAllocator*)(self));

    /// <summary>
    /// Each ForwardArg overload returns its argument pointer unchanged; no copy or conversion of
    /// the pointed-to object takes place.
    /// </summary>
    internal static unsafe d.cv* ForwardArg(d.cv* _Arg) => _Arg;

    internal static unsafe d.am* ForwardArg(d.am* _Arg) => _Arg;

    internal static unsafe d.dh* ForwardArg(d.dh* _Arg) => _Arg;

    internal static unsafe d.cw* ForwardArg(d.cw* _Arg) => _Arg;

    internal static unsafe d.cq* ForwardArg(d.cq* _Arg) => _Arg;

    internal static unsafe d.cx* ForwardArg(d.cx* _Arg) => _Arg;

    internal static unsafe d.ai* ForwardArg(d.ai* _Arg) => _Arg;

    internal static unsafe d.di* ForwardArg(d.di* _Arg) => _Arg;

    internal static unsafe d.ap* ForwardArg(d.ap* _Arg) => _Arg;

    internal static unsafe d.ak* ForwardArg(d.ak* _Arg) => _Arg;

    internal static unsafe d.cj* ForwardArg(d.cj* _Arg) => _Arg;

    internal static unsafe d.cy* ForwardArg(d.cy* _Arg) => _Arg;

    internal static unsafe d.de* ForwardArg(d.de* _Arg) => _Arg;

    internal static unsafe TalretecVBA.Storage.Forms.clsIDCacheIndex* ForwardArg(TalretecVBA.Storage.Forms.clsIDCacheIndex* _Arg) => _Arg;

    /// <summary>
    /// Does nothing, so the two iterators are never checked against each other or against a vector.
    /// </summary>
    internal static unsafe void ControlInfoVerifyRange(std.ControlInfoVectorIterator* _First, std.ControlInfoVectorIterator* _Last)
    {
    }

    /// <summary>
    /// Linear search by pointer identity: the loop returns the first slot whose stored pointer
    /// equals *_Val. If there is no match it returns _Last, and an empty range returns _First,
    /// which equals _Last.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoFind(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Val)
    {
        var _Next = _First;
        if (_First != _Last)
        {
            // The wanted pointer is read once as a 32-bit value, and each slot is then compared
            // against that value.
            uint _Uval = *((uint*)(_Val));

            while ((uint)(*_Next) != _Uval)
            {
                _Next++;
                if (_Next == _Last)
                {
                    break;
                }
            }
        }

        return _Next;
    }

    /// <summary>
    /// Overwrites the iterator's single 32-bit slot with the raw pointer that _UIt holds, so the
    /// iterator then points where _UIt points.
    /// </summary>
    internal static unsafe void ControlInfoIteratorSeek(std.ControlInfoVectorIterator* _It, _stControlInfos*** _UIt)
    {
        *((int*)(_It)) = *((int*)(_UIt));
    }

    /// <summary>
    /// Returns the tag it was given; the two range arguments only take part in overload selection.
    /// </summary>
    internal static unsafe std._Really_trivial_ptr_iterator_tag* ControlInfoPtrCategory(std._Really_trivial_ptr_iterator_tag* self, _stControlInfos*** _First, _stControlInfos*** _Last) => self;

    /// <summary>
    /// Copies the pointer range byte for byte and returns the position just past the last written
    /// slot. For example, 3 pointers are 12 bytes, so the result is _Dest plus 12 bytes, which is
    /// three slots on.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoCopyTrivial(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std._Trivially_copyable_ptr_iterator_tag __unnamed003)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe void IntStringPairVerifyRange(std.IntStringPair** _First, std.IntStringPair** _Last)
    {
    }

    internal static unsafe std.IntStringPair* IntStringPairUnwrap(std.IntStringPair* _Ptr) => _Ptr;

    /// <summary>
    /// Builds a node holding a copy of *_Val, then links it near _Where and writes the resulting
    /// iterator into ret. The pair begins 16 bytes into the node, after the tree links and flags.
    /// </summary>
    internal static unsafe std.IntStringMapIterator* IntStringMapEmplaceHint(std.IntStringMap* self, std.IntStringMapIterator* ret, std.IntStringMapConstIterator _Where, std.IntStringPair* _Val)
    {
        var _Loc = IntStringMapBuyNode(((std.IntStringMapBase*)(self)), _Val);
        IntStringMapInsertNode(self, ret, _Where, (std.IntStringPair*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    internal static unsafe void StringStringPairVerifyRange(std.StringStringPair** _First, std.StringStringPair** _Last)
    {
    }

    internal static unsafe std.StringStringPair* StringStringPairUnwrap(std.StringStringPair* _Ptr) => _Ptr;

    /// <summary>
    /// Same two steps as IntStringMapEmplaceHint for the string-to-string map: build the node, then
    /// link it at the hint, passing the pair that starts at byte 16 of the node.
    /// </summary>
    internal static unsafe std.StringStringMapIterator* StringStringMapEmplaceHint(std.StringStringMap* self, std.StringStringMapIterator* ret, std.StringStringMapConstIterator _Where, std.StringStringPair* _Val)
    {
        var _Loc = StringStringMapBuyNode(((std.StringStringMapBase*)(self)), _Val);
        StringStringMapInsertNode(self, ret, _Where, (std.StringStringPair*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    /// <summary>
    /// Leaves the pointed-to objects untouched; removing the pointers from a vector this way does
    /// not release anything they point to.
    /// </summary>
    internal static unsafe void ControlInfoDestroyRange(_stControlInfos** _First, _stControlInfos** _Last, std.ControlInfoPointerAllocator* _Al, std.true_type _Tag)
    {
    }

    /// <summary>
    /// Does nothing with the link slot.
    /// </summary>
    internal static unsafe void StringIntMapDestroyLink(std.StringIntMapNodeAllocator* __unnamed000, std.StringIntMapNode** _Ptr)
    {
    }

    internal static unsafe void IntStringMapDestroyLink(std.IntStringMapNodeAllocator* __unnamed000, std.IntStringMapNode** _Ptr)
    {
    }

    internal static unsafe std.IntLessFunctor* IntLessForward(std.IntLessFunctor* _Arg) => _Arg;

    /// <summary>
    /// Zeroes the pair's first two 32-bit words. The tag argument only selects this overload.
    /// </summary>
    internal static unsafe std.IntStringMapAllocPair* IntStringMapInnerPairInit(std.IntStringMapAllocPair* self, std._Zero_then_variadic_args_t _Tag)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe void StringStringMapDestroyLink(std.StringStringMapNodeAllocator* __unnamed000, std.StringStringMapNode** _Ptr)
    {
    }

    internal static unsafe std.WStringLessFunctor* StringLessForward(std.WStringLessFunctor* _Arg) => _Arg;

    internal static unsafe std.StringStringMapAllocPair* StringStringMapInnerPairInit(std.StringStringMapAllocPair* self, std._Zero_then_variadic_args_t _Tag)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.StringIntMapAllocPair* StringIntMapInnerPairInit(std.StringIntMapAllocPair* self, std._Zero_then_variadic_args_t _Tag)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    /// <summary>
    /// Like ControlInfoDestroyRange, leaves each IClass object as it is; only the pointer slots go
    /// away.
    /// </summary>
    internal static unsafe void IClassPtrDestroyRange(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, std.IClassPointerAllocator* _Al, std.true_type _Tag)
    {
    }

    internal static unsafe std.IntStringMapNode** IntStringMapLinkAddress(std.IntStringMapNode** _Arg) => _Arg;

    internal static unsafe std.StringStringMapNode** StringStringMapLinkAddress(std.StringStringMapNode** _Arg) => _Arg;

    internal static unsafe std.StringIntMapNode** StringIntMapLinkAddress(std.StringIntMapNode** _Arg) => _Arg;

    /// <summary>
    /// Moves pointers into uninitialized storage by copying their bytes. Nothing is constructed or
    /// destroyed, because the elements are plain pointers. Returns _Dest advanced by the number of
    /// bytes copied.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoUninitializedMove(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std.ControlInfoPointerAllocator* _Al)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    /// <summary>
    /// Gives the element count between two iterators as the byte difference divided by 4, the size
    /// of one 32-bit pointer. For example, iterators at byte 100 and byte 112 give 12 &gt;&gt; 2 =
    /// 3 elements.
    /// </summary>
    internal static unsafe int ControlInfoDistance(_stControlInfos*** _First, _stControlInfos*** _Last)
    {
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    /// <summary>
    /// Byte-copy move for IClass pointer ranges; returns _Dest advanced by the length of the range.
    /// </summary>
    internal static unsafe TalretecVBA.IClass** IClassPtrUninitializedMove(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest, std.IClassPointerAllocator* _Al)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (TalretecVBA.IClass**)((byte*)_Dest + bytes_to_copy);
    }

    /// <summary>
    /// Element count as the byte difference shifted right by 2, the same way ControlInfoDistance
    /// computes it.
    /// </summary>
    internal static unsafe int IClassPtrDistance(TalretecVBA.IClass*** _First, TalretecVBA.IClass*** _Last)
    {
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    /// <summary>
    /// Zeroes the head-pointer slot and the element count. Both must be set before any search,
    /// because a lookup reads the head and then follows its links.
    /// </summary>
    internal static unsafe std.IntStringMapData* IntStringMapDataInit(std.IntStringMapData* self)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.IntStringMapNodeAllocator* IntStringMapAllocatorInit(std.IntStringMapNodeAllocator* self) => self;

    internal static unsafe std.StringStringMapData* StringStringMapDataInit(std.StringStringMapData* self)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.StringStringMapNodeAllocator* StringStringMapAllocatorInit(std.StringStringMapNodeAllocator* self) => self;

    /// <summary>
    /// Stores the raw pointer in the iterator's only slot; no bounds are recorded.
    /// </summary>
    internal static unsafe void ControlInfoConstIteratorInit(std.ControlInfoVectorConstIterator* self, _stControlInfos** _It)
    {
        *((uint*)(self)) = (uint)_It;
    }

    internal static unsafe _stControlInfos** ControlInfoUnfancy(_stControlInfos** _Ptr) => _Ptr;

    /// <summary>
    /// Zeroes the head slot and the count of the string-to-int map. StringIntMapLowerBoundNode
    /// dereferences the head, so a real head node must be set before any search.
    /// </summary>
    internal static unsafe std.StringIntMapData* StringIntMapDataInit(std.StringIntMapData* self)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.StringIntMapNodeAllocator* StringIntMapAllocatorInit(std.StringIntMapNodeAllocator* self) => self;

    /// <summary>
    /// The comparison object's address is the map base's own address.
    /// </summary>
    internal static unsafe std.WStringLessFunctor* StringIntMapGetCompare(std.StringIntMapBase* self) => ((std.WStringLessFunctor*)(self));

    /// <summary>
    /// Node key location: the key string begins 16 bytes into the node, the same offset the emplace
    /// helpers use for the stored pair.
    /// </summary>
    internal static unsafe std.wstring* StringIntMapNodeKey(std.StringIntMap* self, std.StringIntMapNode* _Pnode) => (std.wstring*)((byte*)_Pnode + 16);

    /// <summary>
    /// Wraps the node found by StringIntMapLowerBoundNode into ret's single slot; ret is returned
    /// so calls can be chained.
    /// </summary>
    internal static unsafe std.StringIntMapIterator* StringIntMapLowerBound(std.StringIntMap* self, std.StringIntMapIterator* ret, std.wstring* _Keyval)
    {
        *((uint*)(ret)) = (uint)StringIntMapLowerBoundNode(self, _Keyval);
        return ret;
    }

    internal static unsafe std.WStringLessFunctor* StringIntMapPairGetCompare(std.StringIntMapComparePair* self) => ((std.WStringLessFunctor*)(self));

    /// <summary>
    /// The key is the pair's first member, so its address is the pair's address.
    /// </summary>
    internal static unsafe std.wstring* StringIntMapKeyOf(std.StringIntMap* self, std.StringIntPair* _Val) => ((std.wstring*)(_Val));

    /// <summary>
    /// Does nothing; the false_type tag only selects this overload.
    /// </summary>
    internal static unsafe void ControlInfoVerifyRangeTagged(std.ControlInfoVectorIterator* _First, std.ControlInfoVectorIterator* _Last, std.false_type _Tag)
    {
    }

    /// <summary>
    /// Same search as ControlInfoFind, entered through the iterator-tag overload. A match is on
    /// pointer identity, not on the contents of the pointed-to object.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoFindUnchecked(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Val, std.false_type __unnamed003)
    {
        if (_First != _Last)
        {
            uint _Uval = *((uint*)(_Val));

            while ((uint)(*_First) != _Uval)
            {
                _First++;
                if (_First == _Last)
                {
                    break;
                }
            }
        }

        return _First;
    }

    /// <summary>
    /// Byte-copies the pointer range and returns the position just past the written end; an empty
    /// range copies 0 bytes and returns _Dest.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoCopyMemmove(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe std.wstring* WStringForward(std.wstring* _Arg) => _Arg;

    /// <summary>
    /// Keeps only the key's address, not a copy of the string, so the key must stay alive for as
    /// long as the tuple is used.
    /// </summary>
    internal static unsafe std.WStringRefTuple* WStringRefTupleFromKey(std.WStringRefTuple* self, std.wstring* _Key)
    {
        *((uint*)(self)) = (uint)_Key;
        return self;
    }

    internal static unsafe std.EmptyTuple* EmptyTupleInit(std.EmptyTuple* self) => self;

    /// <summary>
    /// Builds a node whose key is taken from the reference in _Key_tuple; the empty _Val_tuple
    /// leaves the mapped int to the node builder. The node is then linked at the hint and ret
    /// receives the iterator.
    /// </summary>
    internal static unsafe std.StringIntMapIterator* StringIntMapEmplaceHintCopyKey(std.StringIntMap* self, std.StringIntMapIterator* ret, std.StringIntMapConstIterator _Where, std.piecewise_construct_t* _Piecewise, std.WStringRefTuple* _Key_tuple, std.EmptyTuple* _Val_tuple)
    {
        var _Loc = StringIntMapBuyNodeCopyKey(((std.StringIntMapBase*)(self)), _Piecewise, _Key_tuple, _Val_tuple);
        StringIntMapInsertNode(self, ret, _Where, (std.StringIntPair*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    internal static unsafe std.wstring* WStringMove(std.wstring* _Arg) => _Arg;

    /// <summary>
    /// Holds the key's address the same way as WStringRefTupleFromKey; the rvalue type tells the
    /// node builder to take over the key.
    /// </summary>
    internal static unsafe std.WStringRvalueTuple* WStringRvalueTupleFromKey(std.WStringRvalueTuple* self, std.wstring* _Key)
    {
        *((uint*)(self)) = (uint)_Key;
        return self;
    }

    /// <summary>
    /// Like StringIntMapEmplaceHintCopyKey, but the node builder moves the key out of the tuple
    /// instead of copying it.
    /// </summary>
    internal static unsafe std.StringIntMapIterator* StringIntMapEmplaceHintMoveKey(std.StringIntMap* self, std.StringIntMapIterator* ret, std.StringIntMapConstIterator _Where, std.piecewise_construct_t* _Piecewise, std.WStringRvalueTuple* _Key_tuple, std.EmptyTuple* _Val_tuple)
    {
        var _Loc = StringIntMapBuyNodeMoveKey(((std.StringIntMapBase*)(self)), _Piecewise, _Key_tuple, _Val_tuple);
        StringIntMapInsertNode(self, ret, _Where, (std.StringIntPair*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    internal static unsafe void IntStringPairVerifyRangeTagged(std.IntStringPair** _First, std.IntStringPair** _Last, std.false_type _Tag)
    {
    }

    internal static unsafe std.IntStringPair* IntStringPairForward(std.IntStringPair* _Arg) => _Arg;

    internal static unsafe void StringStringPairVerifyRangeTagged(std.StringStringPair** _First, std.StringStringPair** _Last, std.false_type _Tag)
    {
    }

    internal static unsafe std.StringStringPair* StringStringPairForward(std.StringStringPair* _Arg) => _Arg;

    internal static unsafe _stControlInfos** ControlInfoGetUnwrapped(_stControlInfos** _Ptr) => _Ptr;

    /// <summary>
    /// Random-access distance: byte difference divided by 4, so only whole 32-bit slots are
    /// counted.
    /// </summary>
    internal static unsafe int ControlInfoDistanceRandomAccess(_stControlInfos*** _First, _stControlInfos*** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    /// <summary>
    /// Returns _Src unchanged; the count argument is not used.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoGetUnwrappedN(_stControlInfos** _Src, int __unnamed001) => _Src;

    /// <summary>
    /// Trivial-move overload chosen by the tag arguments: a single memmove of the whole range,
    /// returning the destination end.
    /// </summary>
    internal static unsafe _stControlInfos** ControlInfoUninitializedMoveTrivial(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std.ControlInfoPointerAllocator* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.true_type __unnamed005)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    /// <summary>
    /// Writes the raw pointer back into the iterator, so later uses of the iterator continue from
    /// _UIt.
    /// </summary>
    internal static unsafe void ControlInfoPtrSeek(_stControlInfos*** _It, _stControlInfos** _UIt)
    {
        *_It = _UIt;
    }

    internal static unsafe TalretecVBA.IClass** IClassPtrGetUnwrapped(TalretecVBA.IClass** _Ptr) => _Ptr;

    internal static unsafe int IClassPtrDistanceRandomAccess(TalretecVBA.IClass*** _First, TalretecVBA.IClass*** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    internal static unsafe TalretecVBA.IClass** IClassPtrGetUnwrappedN(TalretecVBA.IClass** _Src, int __unnamed001) => _Src;

    internal static unsafe std._Really_trivial_ptr_iterator_tag* IClassPtrCategory(std._Really_trivial_ptr_iterator_tag* self, TalretecVBA.IClass*** _First, TalretecVBA.IClass*** _Last) => self;

    /// <summary>
    /// Tag-selected byte-copy move for IClass pointers; returns _Dest plus the copied byte count.
    /// </summary>
    internal static unsafe TalretecVBA.IClass** IClassPtrUninitializedMoveTrivial(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest, std.IClassPointerAllocator* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.true_type __unnamed005)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (TalretecVBA.IClass**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe void IClassPtrSeek(TalretecVBA.IClass*** _It, TalretecVBA.IClass** _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Lower bound search: returns the first node whose key is not less than _Keyval, or the head
    /// node when every key is less. For example, with keys "a", "c" and "e" and a search for "b",
    /// the root "c" is not less, so it becomes the result and the search goes left; "a" is less, so
    /// the search goes right, reaches a nil node and stops with "c".
    /// </summary>
    internal static unsafe std.StringIntMapNode* StringIntMapLowerBoundNode(std.StringIntMap* self, std.wstring* _Keyval)
    {
        // The map's first word points at the head node. The head's second link, at offset 4, is
        // the root.
        var _Result = (std.StringIntMapNode*)(*((uint*)self));
        var _Trynode = (std.StringIntMapNode*)(*((uint*)((byte*)_Result + 4)));

        // Byte 13 of a node is non-zero for the nil head, so an empty tree skips the loop and
        // returns the head.
        if (*((sbyte*)_Trynode + 13) == 0)
        {
            do
            {
                // Keys less than the search key send the walk right (link at offset 8). Otherwise
                // the node is a candidate and the walk goes left (link at offset 0) to look for a
                // smaller one.
                if (WStringCompare((std.wstring*)((byte*)_Trynode + 16), _Keyval) < 0)
                {
                    _Trynode = (std.StringIntMapNode*)(*((uint*)((byte*)_Trynode + 8)));
                }
                else
                {
                    _Result = _Trynode;
                    _Trynode = (std.StringIntMapNode*)(*((uint*)(_Trynode)));
                }
            }
            while (*((sbyte*)_Trynode + 13) == 0);
        }

        return _Result;
    }

    internal static unsafe std.wstring* StringIntPairKey(std.StringIntPair* _Val) => ((std.wstring*)(_Val));

    /// <summary>
    /// Advances the iterator to the in-order next node through the shared tree-iterator routine and
    /// returns the same iterator.
    /// </summary>
    internal static unsafe std.IntStringMapConstIterator* IntStringMapConstIteratorIncrement(std.IntStringMapConstIterator* self)
    {
        TreeIteratorNext(((std.TreeIteratorBase*)(self)));
        return self;
    }

    /// <summary>
    /// A zero slot means the iterator points at no node.
    /// </summary>
    internal static unsafe std.IntStringMapConstIterator* IntStringMapConstIteratorInit(std.IntStringMapConstIterator* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    /// <summary>
    /// Frees the node through StringIntMapDeleteNode, viewing the map base as that allocator.
    /// </summary>
    internal static unsafe void IntStringMapFreeNode(std.IntStringMapBase* self, std.IntStringMapNode* _Pnode)
    {
        StringIntMapDeleteNode(((std.StringIntMapNodeAllocator*)(self)), (std.StringIntMapNode*)_Pnode);
    }

    /// <summary>
    /// The element count is the second 32-bit word of the map, right after the head pointer.
    /// </summary>
    internal static unsafe uint IntStringMapSize(std.IntStringMap* self) => *((uint*)((byte*)self + 4));

    internal static unsafe std.StringStringMapConstIterator* StringStringMapConstIteratorIncrement(std.StringStringMapConstIterator* self)
    {
        TreeIteratorNext(((std.TreeIteratorBase*)(self)));
        return self;
    }

    internal static unsafe std.StringStringMapConstIterator* StringStringMapConstIteratorInit(std.StringStringMapConstIterator* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe void StringStringMapFreeNode(std.StringStringMapBase* self, std.StringStringMapNode* _Pnode)
    {
        StringIntMapDeleteNode(((std.StringIntMapNodeAllocator*)(self)), (std.StringIntMapNode*)_Pnode);
    }

    internal static unsafe uint StringStringMapSize(std.StringStringMap* self) => *((uint*)((byte*)self + 4));

    internal static unsafe std.StringIntMapData* StringIntMapGetDataConst(std.StringIntMapBase* self) => ((std.StringIntMapData*)(self));

    /// <summary>
    /// Orders keys by WStringCompare: true only when _Left compares strictly before _Right.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringIntMapKeyLess(std.StringIntMap* self, std.wstring* _Left, std.wstring* _Right) => WStringCompare(_Left, _Right) < 0;

    /// <summary>
    /// Zeroes the node slot so the iterator starts pointing at no node.
    /// </summary>
    internal static unsafe std.TreeIteratorBase* TreeIteratorBaseInit(std.TreeIteratorBase* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe std.IntStringMapIteratorBase* ZeroSlotInit(std.IntStringMapIteratorBase* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe std.StringIntMapAllocPair* StringIntMapPairGetInner(std.StringIntMapComparePair* self) => ((std.StringIntMapAllocPair*)(self));

    internal static unsafe std.StringIntMapData* StringIntMapInnerPairGetData(std.StringIntMapAllocPair* self) => ((std.StringIntMapData*)(self));

    internal static unsafe std.WStringLessFunctor* StringIntMapGetCompareConst(std.StringIntMapBase* self) => ((std.WStringLessFunctor*)(self));

    internal static unsafe std.WStringLessFunctor* StringIntMapPairGetCompareConst(std.StringIntMapComparePair* self) => ((std.WStringLessFunctor*)(self));

    /// <summary>
    /// Stores the address of _This_arg; the string itself is not copied.
    /// </summary>
    internal static unsafe std.WStringRefTuple* WStringRefTupleInit(std.WStringRefTuple* self, std.wstring* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    internal static unsafe std.piecewise_construct_t* PiecewiseForward(std.piecewise_construct_t* _Arg) => _Arg;

    internal static unsafe std.WStringRefTuple* WStringRefTupleForward(std.WStringRefTuple* _Arg) => _Arg;

    internal static unsafe std.EmptyTuple* EmptyTupleForward(std.EmptyTuple* _Arg) => _Arg;

    internal static unsafe std.StringIntMapIterator* StringIntMapIteratorForward(std.StringIntMapIterator* _Arg) => _Arg;

    internal static unsafe std.StringIntMapIterator* StringIntMapIteratorMove(std.StringIntMapIterator* _Arg) => _Arg;

    internal static unsafe std.WStringRvalueTuple* WStringRvalueTupleInit(std.WStringRvalueTuple* self, std.wstring* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    internal static unsafe std.WStringRvalueTuple* WStringRvalueTupleForward(std.WStringRvalueTuple* _Arg) => _Arg;

    internal static unsafe std.IntStringPair* IntStringPairForwardToNode(std.IntStringPair* _Arg) => _Arg;

    /// <summary>
    /// Constructs the pair in place at _Ptr as a copy of *_Val; the allocator argument is not used.
    /// </summary>
    internal static unsafe void StringStringMapConstructPair(std.StringStringMapNodeAllocator* __unnamed000, std.StringStringPair* _Ptr, std.StringStringPair* _Val) => StringStringPairCopy(_Ptr, _Val);

    internal static unsafe std.StringStringPair* StringStringPairForwardToNode(std.StringStringPair* _Arg) => _Arg;

    /// <summary>
    /// Byte-copies IClass pointers and returns the end of the written range.
    /// </summary>
    internal static unsafe TalretecVBA.IClass** IClassPtrCopyMemmove(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (TalretecVBA.IClass**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe std.IntStringMapIterator* IntStringMapIteratorIncrement(std.IntStringMapIterator* self)
    {
        TreeIteratorNext(((std.TreeIteratorBase*)(self)));
        return self;
    }

    /// <summary>
    /// Fixed maximum element count for this map type; the map argument is not read.
    /// </summary>
    internal static unsafe uint IntStringMapMaxSize(std.IntStringMap* self) => 97612893u;

    internal static unsafe std.StringStringMapIterator* StringStringMapIteratorIncrement(std.StringStringMapIterator* self)
    {
        TreeIteratorNext(((std.TreeIteratorBase*)(self)));
        return self;
    }

    /// <summary>
    /// Fixed maximum element count for the string-to-string map; the map argument is not read.
    /// </summary>
    internal static unsafe uint StringStringMapMaxSize(std.StringStringMap* self) => 67108863u;

    internal static unsafe std.StringIntMapConstIterator* StringIntMapConstIteratorIncrement(std.StringIntMapConstIterator* self)
    {
        TreeIteratorNext(((std.TreeIteratorBase*)(self)));
        return self;
    }

    internal static unsafe std.StringIntMapConstIterator* StringIntMapConstIteratorInit(std.StringIntMapConstIterator* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    /// <summary>
    /// Hands the node back to StringIntMapDeleteNode, using the map base's address as its node
    /// allocator.
    /// </summary>
    internal static unsafe void StringIntMapFreeNode(std.StringIntMapBase* self, std.StringIntMapNode* _Pnode)
    {
        StringIntMapDeleteNode(((std.StringIntMapNodeAllocator*)(self)), _Pnode);
    }

    /// <summary>
    /// Reads the element count kept in the map's second 32-bit word.
    /// </summary>
    internal static unsafe uint StringIntMapSize(std.StringIntMap* self) => *((uint*)((byte*)self + 4));

    internal static unsafe uint IntStringMapAllocatorMaxSize(std.IntStringMapNodeAllocator* _Al) => 97612893u;

    internal static unsafe std.IntStringMapNodeAllocator* IntStringMapGetAllocator(std.IntStringMapBase* self) => ((std.IntStringMapNodeAllocator*)(self));

    internal static unsafe uint StringStringMapAllocatorMaxSize(std.StringStringMapNodeAllocator* _Al) => 67108863u;

    internal static unsafe std.StringStringMapNodeAllocator* StringStringMapGetAllocator(std.StringStringMapBase* self) => ((std.StringStringMapNodeAllocator*)(self));

    internal static unsafe std.StringStringMapIteratorBase* ZeroSlotInit(std.StringStringMapIteratorBase* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe std.IntStringMapNodeAllocator* IntStringMapInnerPairGetAllocator(std.IntStringMapAllocPair* self) => ((std.IntStringMapNodeAllocator*)(self));

    internal static unsafe std.StringStringMapNodeAllocator* StringStringMapInnerPairGetAllocator(std.StringStringMapAllocPair* self) => ((std.StringStringMapNodeAllocator*)(self));

    /// <summary>
    /// Exact-args form: stores the string's address just as WStringRefTupleInit does; the tag only
    /// selects the overload.
    /// </summary>
    internal static unsafe std.WStringRefTuple* WStringRefTupleInitExact(std.WStringRefTuple* self, std._Exact_args_t __unnamed000, std.wstring* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    internal static unsafe std.StringIntPair* StringIntPairForward(std.StringIntPair* _Arg) => _Arg;

    internal static unsafe std.WStringRvalueTuple* WStringRvalueTupleInitExact(std.WStringRvalueTuple* self, std._Exact_args_t __unnamed000, std.wstring* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    /// <summary>
    /// Returns the node unchanged; the pair argument is not used.
    /// </summary>
    internal static unsafe std.IntStringMapNode* IntStringMapReturnNode(std.IntStringMap* self, std.IntStringMapNode* _Node, std.IntStringPair* __unnamed001) => _Node;

    internal static unsafe std.StringStringMapNode* StringStringMapReturnNode(std.StringStringMap* self, std.StringStringMapNode* _Node, std.StringStringPair* __unnamed001) => _Node;

    internal static unsafe std.StringIntMapIterator* StringIntMapIteratorIncrement(std.StringIntMapIterator* self)
    {
        TreeIteratorNext(((std.TreeIteratorBase*)(self)));
        return self;
    }

    internal static unsafe uint StringIntMapMaxSize(std.StringIntMap* self) => 97612893u;

    internal static unsafe uint StringIntMapAllocatorMaxSize(std.StringIntMapNodeAllocator* _Al) => 97612893u;

    internal static unsafe std.StringIntMapNodeAllocator* StringIntMapGetAllocator(std.StringIntMapBase* self) => ((std.StringIntMapNodeAllocator*)(self));

    internal static unsafe std.StringIntMapNodeAllocator* StringIntMapInnerPairGetAllocator(std.StringIntMapAllocPair* self) => ((std.StringIntMapNodeAllocator*)(self));

    internal static unsafe std.EmptyTuple* EmptyTupleInitExact(std.EmptyTuple* self, std._Exact_args_t _Tag) => self;

    /// <summary>
    /// The stored value is only the string's address, so the string must outlive this holder.
    /// </summary>
    internal static unsafe std.WStringRefTupleValue* WStringRefTupleValueInit(std.WStringRefTupleValue* self, std.wstring* _Arg)
    {
        *((uint*)(self)) = (uint)_Arg;
        return self;
    }

    internal static unsafe std.StringIntMapNode* StringIntMapReturnNode(std.StringIntMap* self, std.StringIntMapNode* _Node, std.StringIntPair* __unnamed001) => _Node;

    internal static unsafe std.WStringRvalueTupleValue* WStringRvalueTupleValueInit(std.WStringRvalueTupleValue* self, std.wstring* _Arg)
    {
        *((uint*)(self)) = (uint)_Arg;
        return self;
    }

    internal static unsafe std.IntStringMapIterator* IntStringMapIteratorForward(std.IntStringMapIterator* _Arg) => _Arg;

    internal static unsafe std.IntStringMapIterator* IntStringMapIteratorMove(std.IntStringMapIterator* _Arg) => _Arg;

    internal static unsafe std.StringStringMapIterator* StringStringMapIteratorForward(std.StringStringMapIterator* _Arg) => _Arg;

    internal static unsafe std.StringStringMapIterator* StringStringMapIteratorMove(std.StringStringMapIterator* _Arg) => _Arg;

    internal static unsafe std.WStringRefTuple* WStringRefTupleForwardToNode(std.WStringRefTuple* _Arg) => _Arg;

    /// <summary>
    /// Reads back the string address that was stored when the tuple was built.
    /// </summary>
    internal static unsafe std.wstring* WStringRefTupleGet(std.WStringRefTuple* _Tuple) => (std.wstring*)(*((uint*)(_Tuple)));

    internal static unsafe std.WStringRvalueTuple* WStringRvalueTupleForwardToNode(std.WStringRvalueTuple* _Arg) => _Arg;

    internal static unsafe std.wstring* WStringRvalueTupleGet(std.WStringRvalueTuple* _Tuple) => (std.wstring*)(*((uint*)(_Tuple)));

    internal static unsafe std.wstring* WStringForwardFromTuple(std.wstring* _Arg) => _Arg;

    internal static unsafe std.WStringIterator* WStringIteratorForward(std.WStringIterator* _Arg) => _Arg;

    internal static unsafe std.WStringData* WStringValAddressOf(std.WStringData* _Val) => _Val;

    internal static unsafe std.EmptyTuple* EmptyTupleIdentity(std.EmptyTuple* self) => self;

    /// <summary>
    /// Byte size of an array of 32-bit pointers, saturated instead of wrapped. For example, 3 gives
    /// 12, but any count above 1073741823 would wrap when shifted left by 2, so uint.MaxValue is
    /// returned instead, and an allocation of that size cannot be mistaken for a small one.
    /// </summary>
    internal static uint PointerArrayByteSize(uint _Count)
    {
        var _Bytes = _Count << 2;
        if (1073741823u < _Count)
        {
            _Bytes = uint.MaxValue;
        }

        return _Bytes;
    }

    /// <summary>
    /// Compares _N UTF-16 units as unsigned values and returns -1 or 1 at the first difference, or
    /// 0 when all match or _N is 0. For example, "ab" and "ac" differ at the second unit, where b
    /// is below c, giving -1.
    /// </summary>
    internal static unsafe int wmemcmp(ushort* _S1, ushort* _S2, uint _N)
    {
        if (0u < _N)
        {
            do
            {
                if (_S1[0] != _S2[0])
                {
                    var _Ans = -1;
                    // Units are already known to differ here, so greater-or-equal means strictly
                    // greater, and the sign flips to 1.
                    if (_S1[0] >= _S2[0])
                    {
                        _Ans = -_Ans;
                    }

                    return _Ans;
                }

                _S1++;
                _S2++;
                _N--;
            }
            while (0u < _N);
        }

        return 0;
    }

    /// <summary>
    /// Same unit-by-unit comparison as wmemcmp: the sign comes from the first differing unit, and a
    /// zero count gives 0.
    /// </summary>
    internal static unsafe int WCharCompare(ushort* _First1, ushort* _First2, uint _Count)
    {
        if (0u < _Count)
        {
            do
            {
                if (_First1[0] != _First2[0])
                {
                    var _Ans = -1;
                    if (_First1[0] >= _First2[0])
                    {
                        _Ans = -_Ans;
                    }

                    return _Ans;
                }

                _First1++;
                _First2++;
                _Count--;
            }
            while (0u < _Count);
        }

        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WStringLess(std.wstring* _Left, std.wstring* _Right) => WStringCompare(_Left, _Right) < 0;

    internal static unsafe std.wstring* WStringForwardKey(std.wstring* _Arg) => _Arg;

    /// <summary>
    /// Compares the two ints the pointers refer to; true only when the left value is strictly
    /// smaller.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IntLess(std.IntLessFunctor* self, int* _Left, int* _Right) => _Left[0] < _Right[0];

    /// <summary>
    /// Returns whatever TStringToInt parses in the given base. A null ok pointer is never written.
    /// </summary>
    internal static unsafe int TStringParseInt(TalretecVBA.TString* self, int @base, bool* ok)
    {
        var num = TStringToInt(self, @base, ok);
        if ((ok != null) && (*((byte*)ok) != 0))
        {
            *((byte*)ok) = 1;
        }

        return num;
    }

    internal static unsafe std.WStringIterator* WStringIteratorMove(std.WStringIterator* _Arg) => _Arg;

    internal static unsafe void WStringCheckOffset(std.WStringData* self, uint _Off)
    {
        // An offset past the stored length (offset 16) is rejected through
        // ThrowInvalidStringPosition. An offset equal to the length is accepted.
        if (*((uint*)((byte*)self + 16)) < _Off)
        {
            ThrowInvalidStringPosition();
        }
    }

    internal static unsafe std.WStringIterator* WStringReturnIterator(std.wstring* self, std.WStringIterator* _It) => _It;

    /// <summary>
    /// Looks for string s inside self, starting at index from. The needle's length is read from
    /// offset 16 and passed on, so embedded zero units count as part of it. The result is
    /// TStringFind's value taken as unsigned.
    /// </summary>
    internal static unsafe uint TStringIndexOf(TalretecVBA.TString* self, TalretecVBA.TString* s, uint from, TalretecVBA.TString.CaseSensitivity cs)
    {
        var _Data = ((ushort*)(s));
        var n = *((uint*)((byte*)s + 16));

        // When the capacity at offset 20 is 8 or more, the characters live in a separate buffer
        // whose address is the first word; otherwise they sit inline at the start of the string.
        // For example, a capacity of 7 keeps the text inline.
        if (8u <= *((uint*)((byte*)s + 20)))
        {
            _Data = (ushort*)(*((uint*)(_Data)));
        }

        return unchecked((uint)(TStringFind(self, _Data, n, from, cs)));
    }

    /// <summary>
    /// Length in UTF-16 units, read from offset 16, which is the same field that WStringCheckOffset
    /// and TStringIndexOf read.
    /// </summary>
    internal static unsafe uint WStringSize(std.wstring* self) => *((uint*)((byte*)self + 16));

    /// <summary>
    /// Constructs an empty string in place; TString shares the wstring layout, so the same
    /// constructor serves both.
    /// </summary>
    internal static unsafe TalretecVBA.TString* TStringInit(TalretecVBA.TString* self)
    {
        WStringConstruct(((std.wstring*)(self)));
        return self;
    }

    /// <summary>
    /// Constructs the string in place from the units at _Ptr through WStringConstruct.
    /// </summary>
    internal static unsafe TalretecVBA.TString* TStringInit(TalretecVBA.TString* self, ushort* _Ptr)
    {
        WStringConstruct(((std.wstring*)(self)), _Ptr);
        return self;
    }

    /// <summary>
    /// The third field starts at zero. The 12-byte size matches the delete in TControlDataDelete.
    /// </summary>
    internal static unsafe TControlData* TControlDataInit(TControlData* self, TalretecVBA.Storage.Forms.VBAFormCtrl* _pFormData, TalretecVBA.Storage.Forms.OleSiteConcreteControl* _pConData)
    {
        *((uint*)(self)) = (uint)_pFormData;
        *((uint*)((byte*)self + 4)) = (uint)_pConData;
        *((uint*)((byte*)self + 8)) = 0u;
        return self;
    }

    /// <summary>
    /// Frees the 12-byte block only when bit 1 of _Flags is set, and returns self in either case,
    /// so a caller that passes 0 keeps the memory.
    /// </summary>
    internal static unsafe void* TControlDataDelete(TControlData* self, uint _Flags)
    {
        if ((_Flags & 1u) != 0u)
        {
            delete(self, 12u);
        }

        return self;
    }

    /// <summary>
    /// Disposes the held data object if it supports IDisposable, then clears the handle's target.
    /// The handle itself stays allocated, so the object can be reused for a later clipboard read.
    /// Always returns 0.
    /// </summary>
    internal static unsafe int DataObjectClear(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // The data object's handle slot sits 4 bytes into the object.
        var _this_obj = (DataObjectHandle*)((byte*)self + 4);

        if (DataObjectHandleValue(_this_obj) is System.IDisposable disposable1)
        {
            disposable1.Dispose();
        }

        DataObjectHandleAssign(_this_obj, null);
        return 0;
    }

    /// <summary>
    /// Puts the currently held object on the clipboard; a cleared handle passes null to
    /// Clipboard.SetDataObject.
    /// </summary>
    internal static unsafe int DataObjectPutInClipboard(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        System.Windows.Forms.Clipboard.SetDataObject(DataObjectHandleValue((DataObjectHandle*)((byte*)self + 4)));
        return 0;
    }

    /// <summary>
    /// Replaces the held object with the clipboard's current data object by setting the existing
    /// handle's target, without allocating a new handle.
    /// </summary>
    internal static unsafe int DataObjectGetFromClipboard(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        DataObjectHandleAssign((DataObjectHandle*)((byte*)self + 4), System.Windows.Forms.Clipboard.GetDataObject());
        return 0;
    }

    internal static unsafe int DataObjectNoOp(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result) => 0;

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.IDataObject DataObjectHandleDeref(DataObjectHandle* self)
    {
        // Turns the 32-bit slot back into a GCHandle and casts its target. The slot must hold a
        // live handle; after DataObjectHandleFree it is 0, and GCHandle.FromIntPtr rejects a zero
        // value.
        return (System.Windows.Forms.IDataObject)(System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self)))).Target);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.IDataObject DataObjectHandleValue(DataObjectHandle* self)
    {
        // Same lookup as DataObjectHandleDeref: rebuild the GCHandle from the slot and return its
        // target as an IDataObject.
        return (System.Windows.Forms.IDataObject)(System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self)))).Target);
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe DataObjectHandle* DataObjectHandleAssign(DataObjectHandle* self, System.Windows.Forms.IDataObject t)
    {
        // Changes the target of the existing handle in place. The slot value stays the same, so
        // every copy of the slot sees the new object.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self))));
        handle.Target = t;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void DataObjectHandleFree(DataObjectHandle* self)
    {
        // Frees the handle and zeroes the slot, so the slot holds 0 rather than a freed handle
        // value.
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self)))).Free();
        *((int*)(self)) = 0;
    }

    internal static unsafe DataObjectHandle* DataObjectHandleInit(DataObjectHandle* self, System.Windows.Forms.IDataObject t)
    {
        // Allocates a normal (non-pinned) GCHandle that keeps the object alive until
        // DataObjectHandleFree frees it. Every DataObjectHandleInit must be matched by one
        // DataObjectHandleFree, or the object leaks.
        *(uint*)self = (uint)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(t)).ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataObjectHandle* DataObjectHandleInit(DataObjectHandle* self)
    {
        // Allocates the handle with a null target up front, so DataObjectHandleAssign can later set
        // a target without allocating.
        *(uint*)self = (uint)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null)).ToPointer();
        return self;
    }

    /// <summary>
    /// Releases the object through ReleaseObject, viewing it as ITalretecVBAUnknown. Each Release
    /// helper below does the same for its own type.
    /// </summary>
    internal static unsafe void ReturnEffectRelease(CTalretecVBAFormsReturnEffect* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void ReturnBooleanRelease(CTalretecVBAFormsReturnBoolean* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void ReturnIntegerRelease(CTalretecVBAFormsReturnInteger* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void ReturnSingleRelease(CTalretecVBAFormsReturnSingle* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void ReturnStringRelease(CTalretecVBAFormsReturnString* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void IReturnEffectRelease(CTalretecVBAFormsIReturnEffect* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void IReturnBooleanRelease(CTalretecVBAFormsIReturnBoolean* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void IReturnIntegerRelease(CTalretecVBAFormsIReturnInteger* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void IReturnSingleRelease(CTalretecVBAFormsIReturnSingle* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void IReturnStringRelease(CTalretecVBAFormsIReturnString* self)
    {
        ReleaseObject(((ITalretecVBAUnknown*)(self)));
    }

    /// <summary>
    /// Copies the first parameter into the return-value object. Without parameters nothing is
    /// stored and the preset error code is returned; otherwise the method returns 0, even when the
    /// copy fails.
    /// </summary>
    internal static unsafe int ReturnValueSetValue(WReturnValue* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        var err = -2147221499;
        if (@params != null)
        {
            var vt = *((ushort*)(@params));

            TalretecVBA.tagTVariant* pValue;
            // A parameter whose low 12 type bits are 12, with bit 16384 set and bit 8192 clear,
            // holds at offset 8 the address of the real value, and that value is copied instead of
            // the wrapper.
            if ((vt & 4095) == 12 && (vt & 16384) != 0 && (vt & 8192) == 0)
            {
                pValue = (TalretecVBA.tagTVariant*)(*((uint*)((byte*)@params + 8)));
            }
            else
            {
                pValue = @params;
            }

            // The stored value begins 24 bytes into the object. Copying a value onto itself is
            // skipped.
            var dst = (TalretecVBA.VariantUtil.CVariant*)((byte*)self + 24);
            if (dst != pValue)
            {
                var res = VariantCopy((TalretecVBA.tagTVariant*)dst, pValue);
                // A failed copy is recorded in the stored value itself: type 10 and the failing
                // result at offset 8, so the caller still gets 0 while the value carries the
                // error.
                if (res < 0)
                {
                    *((ushort*)(dst)) = 10;
                    *((int*)((byte*)dst + 8)) = res;
                }
            }

            err = 0;
        }

        return err;
    }
}
