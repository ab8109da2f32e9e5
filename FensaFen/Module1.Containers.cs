using System;
using System.Diagnostics;

namespace FensaFen;

internal partial class Module1
{
    internal static unsafe void ins(std.afe* self, _stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std.bi __unnamed003) => ipj(_First, _Last, _Dest, ((std.agc*)(self)));

    internal static unsafe void inu(std.aew* self, TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest, std.bi __unnamed003) => ipl(_First, _Last, _Dest, ((std.afs*)(self)));

    internal static unsafe std.afs* kzn(std.agq* self) => ((std.afs*)(self));

    internal static unsafe std.rx* kzq(std.agr* self) => ((std.rx*)(self));

    internal static unsafe std.afz* kzt(std.agu* self) => ((std.afz*)(self));

    internal static unsafe std.agc* kzw(std.agw* self) => ((std.agc*)(self));

    internal static unsafe d.cv* inv(d.cv* _Arg) => _Arg;

    internal static unsafe d.am* inw(d.am* _Arg) => _Arg;

    internal static unsafe d.dh* inx(d.dh* _Arg) => _Arg;

    internal static unsafe d.cw* iny(d.cw* _Arg) => _Arg;

    internal static unsafe d.cq* inz(d.cq* _Arg) => _Arg;

    internal static unsafe d.cx* ioa(d.cx* _Arg) => _Arg;

    internal static unsafe d.ai* iob(d.ai* _Arg) => _Arg;

    internal static unsafe d.di* ioc(d.di* _Arg) => _Arg;

    internal static unsafe d.ap* iod(d.ap* _Arg) => _Arg;

    internal static unsafe d.ak* ioe(d.ak* _Arg) => _Arg;

    internal static unsafe d.cj* iof(d.cj* _Arg) => _Arg;

    internal static unsafe d.cy* iog(d.cy* _Arg) => _Arg;

    internal static unsafe d.de* ioh(d.de* _Arg) => _Arg;

    internal static unsafe TalretecVBA.Storage.Forms.clsIDCacheIndex* ioi(TalretecVBA.Storage.Forms.clsIDCacheIndex* _Arg) => _Arg;

    internal static unsafe void ioj(std.aek* _First, std.aek* _Last)
    {
    }

    /// <summary>
    /// Linear find. It compares the raw 32-bit pointer values and returns the first slot that
    /// equals the value pointed to by _Val, or _Last when there is none. For an empty range it
    /// returns _First without reading _Val.
    /// </summary>
    internal static unsafe _stControlInfos** iok(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Val)
    {
        var _Next = _First;
        if (_First != _Last)
        {
            uint _Uval = *((uint*)(_Val));

            while ((uint)(*_Next) != _Uval)
            {
                _Next = _Next + 1L;
                if (_Next == _Last)
                {
                    break;
                }
            }
        }

        return _Next;
    }

    internal static unsafe void iol(std.aek* _It, _stControlInfos*** _UIt)
    {
        *((int*)(_It)) = *((int*)(_UIt));
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* iom(std._Really_trivial_ptr_iterator_tag* self, _stControlInfos*** _First, _stControlInfos*** _Last) => self;

    /// <summary>
    /// Copies a contiguous run of 4-byte pointers with memmove, so overlapping source and
    /// destination are handled. It returns one past the last copied slot, for example _Dest + 12
    /// bytes for three pointers.
    /// </summary>
    internal static unsafe _stControlInfos** ion(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std._Trivially_copyable_ptr_iterator_tag __unnamed003)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe void ioq(std.aet** _First, std.aet** _Last)
    {
    }

    internal static unsafe std.aet* ior(std.aet* _Ptr) => _Ptr;

    /// <summary>
    /// Allocates a node holding _Val, with the value stored 16 bytes into the node after the link
    /// fields. It then links the node in at the hinted position.
    /// </summary>
    internal static unsafe std.aez* ios(std.afa* self, std.aez* ret, std.aem _Where, std.aet* _Val)
    {
        var _Loc = iqo(((std.afv*)(self)), _Val);
        iqp(self, ret, _Where, (std.aet*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    internal static unsafe void iot(std.aer** _First, std.aer** _Last)
    {
    }

    internal static unsafe std.aer* iou(std.aer* _Ptr) => _Ptr;

    internal static unsafe std.afb* iov(std.afc* self, std.afb* ret, std.aen _Where, std.aer* _Val)
    {
        var _Loc = iqs(((std.afy*)(self)), _Val);
        iqt(self, ret, _Where, (std.aer*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    internal static unsafe void iow(_stControlInfos** _First, _stControlInfos** _Last, std.agc* _Al, std.bi _Tag)
    {
    }

    internal static unsafe void iox(std.agz* __unnamed000, std.agg** _Ptr)
    {
    }

    internal static unsafe void ioy(std.ahh* __unnamed000, std.aft** _Ptr)
    {
    }

    internal static unsafe std.rx* ioz(std.rx* _Arg) => _Arg;

    /// <summary>
    /// Zeroes both words of the two-word header so it starts empty.
    /// </summary>
    internal static unsafe std.ags* ipa(std.ags* self, std._Zero_then_variadic_args_t _Tag)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe void ipb(std.ahj* __unnamed000, std.afw** _Ptr)
    {
    }

    internal static unsafe std.afz* ipc(std.afz* _Arg) => _Arg;

    internal static unsafe std.agv* ipd(std.agv* self, std._Zero_then_variadic_args_t _Tag)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.agy* ipe(std.agy* self, std._Zero_then_variadic_args_t _Tag)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe void ipf(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, std.afs* _Al, std.bi _Tag)
    {
    }

    internal static unsafe std.aft** ipg(std.aft** _Arg) => _Arg;

    internal static unsafe std.afw** iph(std.afw** _Arg) => _Arg;

    internal static unsafe std.agg** ipi(std.agg** _Arg) => _Arg;

    /// <summary>
    /// Same bulk pointer copy, selected when the allocator allows a plain memory move. No
    /// per-element construction happens.
    /// </summary>
    internal static unsafe _stControlInfos** ipj(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std.agc* _Al)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe int ipk(_stControlInfos*** _First, _stControlInfos*** _Last)
    {
        // Byte distance shifted right by 2 gives the element count for 4-byte pointers. For
        // example, 40 bytes gives 10.
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    internal static unsafe TalretecVBA.IClass** ipl(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest, std.afs* _Al)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (TalretecVBA.IClass**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe int ipm(TalretecVBA.IClass*** _First, TalretecVBA.IClass*** _Last)
    {
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    internal static unsafe std.afu* ipn(std.afu* self)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.ahh* ipo(std.ahh* self) => self;

    internal static unsafe std.afx* ipp(std.afx* self)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.ahj* ipq(std.ahj* self) => self;

    internal static unsafe void ipr(std.ael* self, _stControlInfos** _It)
    {
        *((uint*)(self)) = (uint)_It;
    }

    internal static unsafe _stControlInfos** ips(_stControlInfos** _Ptr) => _Ptr;

    internal static unsafe std.agf* ipt(std.agf* self)
    {
        *((uint*)(self)) = 0u;
        *((uint*)((byte*)self + 4)) = 0u;
        return self;
    }

    internal static unsafe std.agz* ipu(std.agz* self) => self;

    internal static unsafe std.afz* ipv(std.agh* self) => ((std.afz*)(self));

    internal static unsafe std.kd* ipw(std.aff* self, std.agg* _Pnode) => (std.kd*)((byte*)_Pnode + 16);

    internal static unsafe std.agd* ipx(std.aff* self, std.agd* ret, std.kd* _Keyval)
    {
        *((uint*)(ret)) = (uint)irf(self, _Keyval);
        return ret;
    }

    internal static unsafe std.afz* ipy(std.agx* self) => ((std.afz*)(self));

    internal static unsafe std.kd* ipz(std.aff* self, std.age* _Val) => ((std.kd*)(_Val));

    internal static unsafe void iqa(std.aek* _First, std.aek* _Last, std.cb _Tag)
    {
    }

    /// <summary>
    /// Same search as iok, entered through the iterator-tag overload. A match is on pointer
    /// identity, not on the contents of the pointed-to object.
    /// </summary>
    internal static unsafe _stControlInfos** iqb(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Val, std.cb __unnamed003)
    {
        if (_First != _Last)
        {
            uint _Uval = *((uint*)(_Val));

            while ((uint)(*_First) != _Uval)
            {
                _First = _First + 1L;
                if (_First == _Last)
                {
                    break;
                }
            }
        }

        return _First;
    }

    internal static unsafe _stControlInfos** iqc(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe std.kd* iqd(std.kd* _Arg) => _Arg;

    internal static unsafe std.aia* iqe(std.aia* self, std.kd* _Key)
    {
        *((uint*)(self)) = (uint)_Key;
        return self;
    }

    internal static unsafe std.hu* iqf(std.hu* self) => self;

    /// <summary>
    /// Builds a map node from the key and value tuples and inserts it at _Where. The key/value pair
    /// starts at node offset 16.
    /// </summary>
    internal static unsafe std.agd* iqg(std.aff* self, std.agd* ret, std.aeo _Where, std.piecewise_construct_t* _Piecewise, std.aia* _Key_tuple, std.hu* _Val_tuple)
    {
        var _Loc = iry(((std.agh*)(self)), _Piecewise, _Key_tuple, _Val_tuple);
        irz(self, ret, _Where, (std.age*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    internal static unsafe std.kd* iqj(std.kd* _Arg) => _Arg;

    internal static unsafe std.aib* iqk(std.aib* self, std.kd* _Key)
    {
        *((uint*)(self)) = (uint)_Key;
        return self;
    }

    internal static unsafe std.agd* iql(std.aff* self, std.agd* ret, std.aeo _Where, std.piecewise_construct_t* _Piecewise, std.aib* _Key_tuple, std.hu* _Val_tuple)
    {
        var _Loc = ise(((std.agh*)(self)), _Piecewise, _Key_tuple, _Val_tuple);
        irz(self, ret, _Where, (std.age*)((byte*)_Loc + 16), _Loc);
        return ret;
    }

    internal static unsafe void iqm(std.aet** _First, std.aet** _Last, std.cb _Tag)
    {
    }

    internal static unsafe std.aet* iqn(std.aet* _Arg) => _Arg;

    internal static unsafe void iqq(std.aer** _First, std.aer** _Last, std.cb _Tag)
    {
    }

    internal static unsafe std.aer* iqr(std.aer* _Arg) => _Arg;

    internal static unsafe _stControlInfos** iqu(_stControlInfos** _Ptr) => _Ptr;

    internal static unsafe int iqv(_stControlInfos*** _First, _stControlInfos*** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    internal static unsafe _stControlInfos** iqw(_stControlInfos** _Src, int __unnamed001) => _Src;

    internal static unsafe _stControlInfos** iqx(_stControlInfos** _First, _stControlInfos** _Last, _stControlInfos** _Dest, std.agc* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.bi __unnamed005)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (_stControlInfos**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe void iqy(_stControlInfos*** _It, _stControlInfos** _UIt)
    {
        _It[0L] = _UIt;
    }

    internal static unsafe TalretecVBA.IClass** iqz(TalretecVBA.IClass** _Ptr) => _Ptr;

    internal static unsafe int ira(TalretecVBA.IClass*** _First, TalretecVBA.IClass*** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (int)(((byte*)*_Last - (byte*)*_First) >> 2);
    }

    internal static unsafe TalretecVBA.IClass** irb(TalretecVBA.IClass** _Src, int __unnamed001) => _Src;

    internal static unsafe std._Really_trivial_ptr_iterator_tag* irc(std._Really_trivial_ptr_iterator_tag* self, TalretecVBA.IClass*** _First, TalretecVBA.IClass*** _Last) => self;

    internal static unsafe TalretecVBA.IClass** ird(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest, std.afs* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.bi __unnamed005)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (TalretecVBA.IClass**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe void ire(TalretecVBA.IClass*** _It, TalretecVBA.IClass** _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Lower-bound search in a red-black tree. The head node's word at offset 4 is the root, and
    /// byte 13 of a node is nonzero only on the sentinel. It returns the first node whose key at
    /// offset 16 is not less than the key passed in, or the head when no key qualifies.
    /// </summary>
    internal static unsafe std.agg* irf(std.aff* self, std.kd* _Keyval)
    {
        var _Result = (std.agg*)(*((uint*)self));
        var _Trynode = (std.agg*)(*((uint*)((byte*)_Result + 4)));

        // With an empty tree the root is the sentinel itself, so the loop is skipped and the head
        // comes back as "not found".
        if (*((sbyte*)_Trynode + 13) == 0)
        {
            do
            {
                // A node with a smaller key sends the search right (offset 8). Otherwise the node
                // becomes the best candidate so far and the search goes left (offset 0).
                if (iuv((std.kd*)((byte*)_Trynode + 16), _Keyval) < 0)
                {
                    _Trynode = (std.agg*)(*((uint*)((byte*)_Trynode + 8)));
                }
                else
                {
                    _Result = _Trynode;
                    _Trynode = (std.agg*)(*((uint*)(_Trynode)));
                }
            }
            while (*((sbyte*)_Trynode + 13) == 0);
        }

        return _Result;
    }

    internal static unsafe std.kd* irg(std.age* _Val) => ((std.kd*)(_Val));

    internal static unsafe std.aem* irh(std.aem* self)
    {
        ifv(((std.agt*)(self)));
        return self;
    }

    internal static unsafe std.aem* ifx(std.aem* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe void iri(std.afv* self, std.aft* _Pnode)
    {
        ilu(((std.agz*)(self)), (std.agg*)_Pnode);
    }

    internal static unsafe uint irl(std.afa* self) => *((uint*)((byte*)self + 4));

    internal static unsafe std.aen* irm(std.aen* self)
    {
        ifv(((std.agt*)(self)));
        return self;
    }

    internal static unsafe std.aen* igi(std.aen* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe void irn(std.afy* self, std.afw* _Pnode)
    {
        ilu(((std.agz*)(self)), (std.agg*)_Pnode);
    }

    internal static unsafe uint irq(std.afc* self) => *((uint*)((byte*)self + 4));

    internal static unsafe std.agf* kzf(std.agh* self) => ((std.agf*)(self));

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool irr(std.aff* self, std.kd* _Left, std.kd* _Right) => iuv(_Left, _Right) < 0;

    internal static unsafe std.agt* ihu(std.agt* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe std.ahi* ihz(std.ahi* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe std.agy* kzy(std.agx* self) => ((std.agy*)(self));

    internal static unsafe std.agf* kzz(std.agy* self) => ((std.agf*)(self));

    internal static unsafe std.afz* lat(std.agh* self) => ((std.afz*)(self));

    internal static unsafe std.afz* lau(std.agx* self) => ((std.afz*)(self));

    internal static unsafe std.aia* iru(std.aia* self, std.kd* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    internal static unsafe std.piecewise_construct_t* irv(std.piecewise_construct_t* _Arg) => _Arg;

    internal static unsafe std.aia* irw(std.aia* _Arg) => _Arg;

    internal static unsafe std.hu* irx(std.hu* _Arg) => _Arg;

    internal static unsafe std.agd* isa(std.agd* _Arg) => _Arg;

    internal static unsafe std.agd* isb(std.agd* _Arg) => _Arg;

    internal static unsafe std.aib* isc(std.aib* self, std.kd* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    internal static unsafe std.aib* isd(std.aib* _Arg) => _Arg;

    internal static unsafe std.aet* isg(std.aet* _Arg) => _Arg;

    internal static unsafe void isj(std.ahj* __unnamed000, std.aer* _Ptr, std.aer* _Val) => hxv(_Ptr, _Val);

    internal static unsafe std.aer* isk(std.aer* _Arg) => _Arg;

    internal static unsafe TalretecVBA.IClass** isn(TalretecVBA.IClass** _First, TalretecVBA.IClass** _Last, TalretecVBA.IClass** _Dest)
    {
        var bytes_to_copy = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, bytes_to_copy);
        return (TalretecVBA.IClass**)((byte*)_Dest + bytes_to_copy);
    }

    internal static unsafe std.aez* iso(std.aez* self)
    {
        ifv(((std.agt*)(self)));
        return self;
    }

    /// <summary>
    /// Fixed maximum element count reported for this node allocator.
    /// </summary>
    internal static unsafe uint isp(std.afa* self) => 97612893u;

    internal static unsafe std.afb* isq(std.afb* self)
    {
        ifv(((std.agt*)(self)));
        return self;
    }

    /// <summary>
    /// Fixed maximum element count for this allocator, which uses a different node size than the
    /// one above.
    /// </summary>
    internal static unsafe uint isr(std.afc* self) => 67108863u;

    internal static unsafe std.aeo* iss(std.aeo* self)
    {
        ifv(((std.agt*)(self)));
        return self;
    }

    internal static unsafe std.aeo* ijg(std.aeo* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe void ist(std.agh* self, std.agg* _Pnode)
    {
        ilu(((std.agz*)(self)), _Pnode);
    }

    internal static unsafe uint isw(std.aff* self) => *((uint*)((byte*)self + 4));

    internal static unsafe uint isx(std.ahh* _Al) => 97612893u;

    internal static unsafe std.ahh* lah(std.afv* self) => ((std.ahh*)(self));

    internal static unsafe uint isy(std.ahj* _Al) => 67108863u;

    internal static unsafe std.ahj* lai(std.afy* self) => ((std.ahj*)(self));

    internal static unsafe std.ahr* ijw(std.ahr* self)
    {
        *((uint*)(self)) = 0u;
        return self;
    }

    internal static unsafe std.ahh* laq(std.ags* self) => ((std.ahh*)(self));

    internal static unsafe std.ahj* lar(std.agv* self) => ((std.ahj*)(self));

    internal static unsafe std.aia* ita(std.aia* self, std._Exact_args_t __unnamed000, std.kd* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    internal static unsafe std.age* itc(std.age* _Arg) => _Arg;

    internal static unsafe std.aib* itf(std.aib* self, std._Exact_args_t __unnamed000, std.kd* _This_arg)
    {
        *((uint*)(self)) = (uint)_This_arg;
        return self;
    }

    internal static unsafe std.aft* ith(std.afa* self, std.aft* _Node, std.aet* __unnamed001) => _Node;

    internal static unsafe std.afw* itk(std.afc* self, std.afw* _Node, std.aer* __unnamed001) => _Node;

    internal static unsafe std.agd* itp(std.agd* self)
    {
        ifv(((std.agt*)(self)));
        return self;
    }

    internal static unsafe uint itq(std.aff* self) => 97612893u;

    internal static unsafe uint itr(std.agz* _Al) => 97612893u;

    internal static unsafe std.agz* laa(std.agh* self) => ((std.agz*)(self));

    internal static unsafe std.agz* laj(std.agy* self) => ((std.agz*)(self));

    internal static unsafe std.hu* its(std.hu* self, std._Exact_args_t _Tag) => self;

    internal static unsafe std.aif* itt(std.aif* self, std.kd* _Arg)
    {
        *((uint*)(self)) = (uint)_Arg;
        return self;
    }

    internal static unsafe std.agg* itv(std.aff* self, std.agg* _Node, std.age* __unnamed001) => _Node;

    internal static unsafe std.aig* itw(std.aig* self, std.kd* _Arg)
    {
        *((uint*)(self)) = (uint)_Arg;
        return self;
    }

    internal static unsafe std.aez* ity(std.aez* _Arg) => _Arg;

    internal static unsafe std.aez* itz(std.aez* _Arg) => _Arg;

    internal static unsafe std.afb* iua(std.afb* _Arg) => _Arg;

    internal static unsafe std.afb* iub(std.afb* _Arg) => _Arg;

    internal static unsafe std.aia* iue(std.aia* _Arg) => _Arg;

    internal static unsafe std.kd* iuf(std.aia* _Tuple) => (std.kd*)(*((uint*)(_Tuple)));

    internal static unsafe std.aib* iug(std.aib* _Arg) => _Arg;

    internal static unsafe std.kd* iuh(std.aib* _Tuple) => (std.kd*)(*((uint*)(_Tuple)));

    internal static unsafe std.kd* iui(std.kd* _Arg) => _Arg;

    internal static unsafe std.pb* iuo(std.pb* _Arg) => _Arg;

    internal static unsafe std.qd* iup(std.qd* _Val) => _Val;

    internal static unsafe std.hu* goq(std.hu* self) => self;

    internal static uint iur(uint _Count)
    {
        // The shift is computed before the check and may wrap. That wrapped value is only used
        // when the count is in range.
        var _Bytes = _Count << 2;
        uint num;
        // 1073741823 is the largest count whose byte size (count * 4) still fits in 32 bits.
        // Anything larger gives uint.MaxValue, so an allocation of that size fails and the shift
        // never silently wraps. For example, 1073741824 elements would shift to 0 bytes.
        if (1073741823u < _Count)
        {
            num = uint.MaxValue;
        }
        else
        {
            num = _Bytes;
        }
        _Bytes = num;
        return _Bytes;
    }

    /// <summary>
    /// Compares two UTF-16 buffers of exactly _N code units as unsigned values. It returns -1 or 1
    /// at the first differing unit and 0 when _N is zero or every unit matches. Embedded zero units
    /// do not stop the comparison.
    /// </summary>
    internal static unsafe int wmemcmp(ushort* _S1, ushort* _S2, uint _N)
    {
        if (0u < _N)
        {
            do
            {
                if ((uint)(_S1[0]) != (uint)(_S2[0]))
                {
                    var _Ans = -1;
                    if ((uint)(_S1[0]) >= (uint)(_S2[0]))
                    {
                        _Ans = -_Ans;
                    }

                    return _Ans;
                }

                _S1 = _S1 + 1L;
                _S2 = _S2 + 1L;
                _N = _N - 1u;
            }
            while (0u < _N);
        }

        return 0;
    }

    /// <summary>
    /// Same ordinal comparison as wmemcmp, kept as a separate entry point. Both buffers must hold
    /// at least _Count units.
    /// </summary>
    internal static unsafe int iut(ushort* _First1, ushort* _First2, uint _Count)
    {
        var _UFirst2 = _First2;
        var _UFirst1 = _First1;
        var _UCount = _Count;

        if (0u < _UCount)
        {
            do
            {
                if ((uint)(_UFirst1[0]) != (uint)(_UFirst2[0]))
                {
                    var _Ans = -1;
                    if ((uint)(_UFirst1[0]) >= (uint)(_UFirst2[0]))
                    {
                        _Ans = -_Ans;
                    }

                    return _Ans;
                }

                _UFirst1 = _UFirst1 + 1L;
                _UFirst2 = _UFirst2 + 1L;
                _UCount = _UCount - 1u;
            }
            while (0u < _UCount);
        }

        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool iuw(std.kd* _Left, std.kd* _Right) => iuv(_Left, _Right) < 0;

    internal static unsafe std.kd* iux(std.kd* _Arg) => _Arg;

    /// <summary>
    /// Plain signed integer less-than used as the ordering predicate.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool iuy(std.rx* self, int* _Left, int* _Right) => (int)(_Left[0]) < (int)(_Right[0]);

    internal static unsafe int iva(TalretecVBA.TString* self, int @base, bool* ok)
    {
        var num = (int)(iuz(self, @base, ok));
        // A flag the conversion already set stays set, normalised to 1. A cleared flag is left as
        // it is.
        if ((ok != null) && (*((byte*)ok) != 0))
        {
            *((byte*)ok) = 1;
        }

        return num;
    }

    internal static unsafe std.pb* ivc(std.pb* _Arg) => _Arg;

    internal static unsafe void ivf(std.qd* self, uint _Off)
    {
        // An offset past the stored length (offset 16) is rejected through ive. An offset equal to
        // the length is accepted.
        if (*((uint*)((byte*)self + 16)) < _Off)
        {
            ive();
        }
    }

    internal static unsafe std.pb* ivh(std.kd* self, std.pb* _It) => _It;

    internal static unsafe uint ivj(TalretecVBA.TString* self, TalretecVBA.TString* s, uint from, TalretecVBA.TString.CaseSensitivity cs)
    {
        var _Data = ((ushort*)(s));
        var n = *((uint*)((byte*)s + 16));

        // A capacity of 8 or more means the characters live on the heap, and the first word holds
        // the pointer. Below that they sit inline in the string object. Length is at offset 16.
        if (8u <= *((uint*)((byte*)s + 20)))
        {
            _Data = (ushort*)(*((uint*)(_Data)));
        }

        return unchecked((uint)(kvl(self, _Data, n, from, cs)));
    }

    internal static unsafe uint ivk(std.kd* self) => *((uint*)((byte*)self + 16));

    internal static unsafe TalretecVBA.TString* gwm(TalretecVBA.TString* self)
    {
        gxb(((std.kd*)(self)));
        return self;
    }

    internal static unsafe TalretecVBA.TString* gwm(TalretecVBA.TString* self, ushort* _Ptr)
    {
        gxb(((std.kd*)(self)), _Ptr);
        return self;
    }

    /// <summary>
    /// The third field starts at zero. The 12-byte size matches the delete in ivn.
    /// </summary>
    internal static unsafe TControlData* hea(TControlData* self, TalretecVBA.Storage.Forms.VBAFormCtrl* _pFormData, TalretecVBA.Storage.Forms.OleSiteConcreteControl* _pConData)
    {
        *((uint*)(self)) = (uint)_pFormData;
        *((uint*)((byte*)self + 4)) = (uint)_pConData;
        *((uint*)((byte*)self + 8)) = 0u;
        return self;
    }

    internal static unsafe void* ivn(TControlData* self, uint _Flags)
    {
        // Bit 1 of the flags asks for the storage to be freed as well. Without it only the
        // destructor-style return happens.
        if ((_Flags & 1u) != 0u)
        {
            delete(self, 12u);
        }

        return ((void*)(self));
    }

    internal static unsafe int ivs(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // The data-object handle is stored 4 bytes into the wrapper.
        var _this_obj = (aij*)((byte*)self + 4);

        // The held object is disposed when it supports disposal, then the handle is pointed at
        // null. The GC handle slot itself stays allocated.
        if (iwa(_this_obj) is System.IDisposable disposable1)
        {
            disposable1.Dispose();
        }

        iwb(_this_obj, null);
        return 0;
    }

    internal static unsafe int ivw(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // Puts the currently held data object on the system clipboard. Clipboard access requires
        // an STA thread.
        System.Windows.Forms.Clipboard.SetDataObject(iwa((aij*)((byte*)self + 4)));
        return 0;
    }

    internal static unsafe int ivx(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // Replaces the held object with whatever the clipboard currently exposes, which may be
        // null.
        iwb((aij*)((byte*)self + 4), System.Windows.Forms.Clipboard.GetDataObject());
        return 0;
    }

    internal static unsafe int ivy(WDataObject* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result) => 0;

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.IDataObject ivz(aij* self)
    {
        // The pointer-sized slot stores a GCHandle as a 32-bit integer, so this layout assumes a
        // 32-bit process.
        return (System.Windows.Forms.IDataObject)(System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self)))).Target);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.IDataObject iwa(aij* self)
    {
        return (System.Windows.Forms.IDataObject)(System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self)))).Target);
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe aij* iwb(aij* self, System.Windows.Forms.IDataObject t)
    {
        // The handle is reused and only its target changes. No new handle is allocated, so one
        // allocation per wrapper holds.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self))));
        handle.Target = t;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void iwc(aij* self)
    {
        // Freeing the handle and then zeroing the slot makes a later FromIntPtr on this slot fail
        // instead of touching a freed handle.
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)(self)))).Free();
        *((int*)(self)) = 0;
    }

    internal static unsafe aij* iwd(aij* self, System.Windows.Forms.IDataObject t)
    {
        // Allocates a normal (non-pinned) GCHandle that keeps the object alive until iwc frees it.
        // Every iwd must be matched by one iwc, or the object leaks.
        var num = (uint)(System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(t)).ToPointer());

        *((uint*)(self)) = num;
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe aij* iwd(aij* self)
    {
        // Allocates the handle with a null target up front, so iwb can later set a target without
        // allocating.
        var num = (uint)(System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null)).ToPointer());

        *((uint*)(self)) = num;
        return self;
    }

    internal static unsafe void iwj(CTalretecVBAFormsReturnEffect* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void iwl(CTalretecVBAFormsReturnBoolean* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void iwn(CTalretecVBAFormsReturnInteger* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void iwp(CTalretecVBAFormsReturnSingle* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void iwr(CTalretecVBAFormsReturnString* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void iwu(CTalretecVBAFormsIReturnEffect* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void iwx(CTalretecVBAFormsIReturnBoolean* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void ixa(CTalretecVBAFormsIReturnInteger* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void ixd(CTalretecVBAFormsIReturnSingle* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe void ixg(CTalretecVBAFormsIReturnString* self)
    {
        kts(((ITalretecVBAUnknown*)(self)));
    }

    internal static unsafe int ixn(WReturnValue* self, TalretecVBA.tagTVariant* @params, TalretecVBA.tagTVariant* result)
    {
        // This error code is returned only when no argument variant was passed. With any non-null
        // argument the result is 0.
        var err = -2147221499;
        if (@params != null)
        {
            var vt = *((ushort*)(@params));

            TalretecVBA.tagTVariant* pValue;
            // Unwraps a by-reference variant: the type is 12 (VT_VARIANT) with the 16384
            // (VT_BYREF) flag set and the 8192 (VT_ARRAY) flag clear, so the pointer at offset 8
            // is followed to the inner variant. Any other type is copied as it stands.
            if ((((ushort)(vt & 4095) == 12) && ((ushort)(vt & 16384) != 0)) && ((ushort)(vt & 8192) == 0))
            {
                pValue = (TalretecVBA.tagTVariant*)(*((uint*)((byte*)@params + 8)));
            }
            else
            {
                pValue = @params;
            }

            // The returned value is held in a variant at offset 24 of the object.
            var dst = (TalretecVBA.VariantUtil.CVariant*)((byte*)self + 24);
            // Copying a variant onto itself is skipped, because the copy would clear the
            // destination before reading from it.
            if ((void*)dst != (void*)pValue)
            {
                var res = unchecked((int)(kuo(((TalretecVBA.tagTVariant*)(dst)), pValue)));
                // When the copy fails, the stored value becomes type 10 (VT_ERROR) carrying the
                // failing HRESULT, so later readers see the error and not a half-copied value. The
                // call still returns 0.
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
