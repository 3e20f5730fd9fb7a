/*
 * Exercises the program's COM wrappers (BSTR data, VARIANTs, smart pointers and HRESULT checks)
 * against Module1's own heap. Each test reads Module1.HeapLiveBlocks before building objects and
 * expects the same count once they are released, so any block left behind shows as a higher count.
 * Text is first copied into a heap block with Ansi. That block is taken before the count, so
 * deleting it at the end sits outside the comparison.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

public unsafe class ComTests
{
    /// <summary>
    /// Encodes the text in the system's default ANSI code page and copies it into a Module1 heap
    /// block one byte longer than the encoding; callers free the block with Module1.delete.
    /// </summary>
    static sbyte* Ansi(string s)
    {
        byte[] bytes = Encoding.Default.GetBytes(s);
        var p = (sbyte*)Module1.@new((uint)bytes.Length + 1);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
        return p;
    }

    [Fact]
    public void BstrCopySharesTheDataAndTheLastReleaseFreesIt()
    {
        sbyte* text = Ansi("pager");
        int live = Module1.HeapLiveBlocks();
        // The 12-byte data block keeps its reference count at offset 8, which the assertions below
        // read directly.
        var data = Module1.BstrDataConstruct((_bstr_t.Data_t*)Module1.OperatorNew(12), text);
        var first = (_bstr_t*)Module1.@new(4);
        var second = (_bstr_t*)Module1.@new(4);
        *(int*)first = (int)data;
        _bstr_t.AssignFrom(second, first);
        Assert.Equal(2, *(int*)((byte*)data + 8));
        Assert.Equal("pager", new string(Module1.BstrToWideString(second)));
        sbyte* narrow = Module1.BstrDataGetString(data);
        // Asking twice for the narrow text gives the same pointer, so the ANSI copy is made once
        // and kept with the data.
        Assert.True(narrow == Module1.BstrDataGetString(data));
        Assert.Equal("pager", new string(narrow));
        _bstr_t.ReleaseString(first);
        // Releasing one holder zeroes its pointer and drops the count to 1 without freeing
        // anything yet.
        Assert.Equal((0, 1), (*(int*)first, *(int*)((byte*)data + 8)));
        _bstr_t.ReleaseString(second);
        Module1.delete(first);
        Module1.delete(second);
        Assert.Equal(live, Module1.HeapLiveBlocks()); // block, BSTR and narrow copy gone
        Module1.delete(text);
    }

    [Fact]
    public void VariantFromTextHoldsABstrThatCopiesDuplicateOrMove()
    {
        sbyte* text = Ansi("device 7");
        int live = Module1.HeapLiveBlocks();
        var source = Module1.Variant_Construct((_variant_t*)Module1.@new(16), text);
        var copy = Module1.Variant_CopyConstruct((_variant_t*)Module1.@new(16), source);
        // vt 8 is the BSTR variant type; the copy gets its own BSTR holding the same text.
        Assert.Equal((8, "device 7"), (source->vt, new string(source->bstrVal)));
        Assert.True(copy->bstrVal != source->bstrVal);
        Assert.Equal((8, "device 7"), (copy->vt, new string(copy->bstrVal)));
        // Passing false moves the value: copy's vt drops to 0 while its bstrVal bytes stay, and
        // moved takes that same BSTR, so the count still returns to live after all three are
        // destroyed.
        var moved = Module1.Variant_Construct((_variant_t*)Module1.@new(16), (tagVARIANT*)copy, false);
        Assert.Equal(0, copy->vt);
        Assert.True(moved->bstrVal == copy->bstrVal);
        var reused = (_variant_t*)Module1.@new(16);
        Buffer.MemoryCopy(source, reused, 16, 16); // storage still holding an old variant's bytes
        foreach (var v in new[] { (IntPtr)source, (IntPtr)copy, (IntPtr)moved })
        {
            Module1.Variant_Destruct((_variant_t*)v);
            Module1.delete((void*)v);
        }
        // reused still holds source's bytes, whose BSTR was freed above; copy-constructing into it
        // must treat it as raw storage and still yield the text.
        source = Module1.Variant_Construct((_variant_t*)Module1.@new(16), text);
        Assert.Equal("device 7", new string(Module1.Variant_CopyConstruct(reused, source)->bstrVal));
        foreach (var v in new[] { (IntPtr)source, (IntPtr)reused })
        {
            Module1.Variant_Destruct((_variant_t*)v);
            Module1.delete((void*)v);
        }
        Assert.Equal(live, Module1.HeapLiveBlocks());
        Module1.delete(text);
    }

    [Fact]
    public void SmartPointersAndWin32CodesRaiseTheirHResults()
    {
        var empty = (IntPtr)Module1.@new(8);
        // Get on this 8-byte block as a FieldPtr raises 0x80004003.
        Assert.Equal(unchecked((int)0x80004003), Assert.Throws<COMException>(() => Module1.FieldPtr_Get((FieldPtr*)empty)).ErrorCode);
        // HRESULT_FROM_WIN32(5) is 0x80000000 | 7 << 16 | 5 = 0x80070005, and CheckHResult raises
        // it unchanged.
        Assert.Equal(unchecked((int)0x80070005), Assert.Throws<COMException>(() => Module1.CheckHResult(Module1.HRESULT_FROM_WIN32(5))).ErrorCode);
        sbyte* progId = Ansi("ADODB.Connection");
        int live = Module1.HeapLiveBlocks();
        // The same block then serves as a _ConnectionPtr created from a ProgID; destructing it
        // must release all that the construct allocated.
        Module1.ConnectionPtr_Construct((_ConnectionPtr*)empty, progId, null, 1);
        Assert.True(Module1.ConnectionPtr_Get((_ConnectionPtr*)empty) != null);
        Module1.ConnectionPtr_Destruct((_ConnectionPtr*)empty);
        Assert.Equal(live, Module1.HeapLiveBlocks());
        Module1.delete(progId);
        Module1.delete((void*)empty);
    }

    [Theory]
    [InlineData(0xDDDDu, 1)] // the heap marker: freed
    [InlineData(0xCCCCu, 0)] // the stack marker: left alone
    public void FreeaFreesOnlyMarkedBlocks(uint marker, int freed)
    {
        void* block = Module1.@new(16);
        int live = Module1.HeapLiveBlocks();
        Module1._freea(Module1._MarkAllocaS(block, marker));
        // block was counted in live, so a freed block shows as one fewer: live - 1 for 0xDDDD,
        // live for 0xCCCC.
        Assert.Equal(live - freed, Module1.HeapLiveBlocks());
        if (freed == 0)
        {
            Module1.delete(block);
        }
    }
}
