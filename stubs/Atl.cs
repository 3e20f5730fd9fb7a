// Stand-in for ATL/MFC strings and collections: CString (one pointer to its heap text), CPtrList, CStringList, CWordArray.
internal static unsafe partial class Module1
{
    private static int stringManager;

    // Replaces the string's text with a heap copy of text (null or "" leaves it empty).
    private static void CStringCopyText(void* @this, sbyte* text)
    {
        int length = 0;
        while (text != null && text[length] != 0)
        {
            length++;
        }
        sbyte* buffer = null;
        if (length != 0)
        {
            buffer = (sbyte*)@new((uint)length + 1u);
            for (int i = 0; i < length; i++)
            {
                buffer[i] = text[i];
            }
        }
        int old = *(int*)@this;
        *(int*)@this = (int)buffer;
        if (old != 0)
        {
            delete((void*)old);
        }
    }

    internal static string CStringText(void* s) => new string(StringGetString((ATL.CSimpleStringT*)s));

    internal static void CStringSet(void* s, string text)
    {
        byte[] bytes = System.Text.Encoding.Default.GetBytes((text ?? "") + "\0");
        fixed (byte* p = bytes)
        {
            CStringCopyText(s, (sbyte*)p);
        }
    }

    internal static ATL.ObjectHandle* StringConstruct(ATL.ObjectHandle* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static ATL.ObjectHandle* StringConstruct(ATL.ObjectHandle* @this, ATL.ObjectHandle* src)
    {
        *(int*)@this = 0;
        CStringCopyText(@this, (sbyte*)*(int*)src);
        return @this;
    }

    internal static void StringDestruct(ATL.ObjectHandle* @this) => CStringCopyText(@this, null);

    internal static void StringDestruct(ATL.CStringT* @this) => CStringCopyText(@this, null);

    internal static void StringAssign(ATL.ObjectHandle* @this, sbyte* s) => CStringCopyText(@this, s);

    internal static void StringAssign(ATL.CStringT* @this, ATL.CStringT* s) => CStringCopyText(@this, (sbyte*)*(int*)s);

    internal static void StringAssign(int @this, ATL.CStringT* s) => StringAssign((ATL.CStringT*)@this, s);

    // The text is never null: an empty string gets its own one-byte buffer, freed with the string.
    internal static sbyte* StringGetString(ATL.CSimpleStringT* @this)
    {
        if (*(int*)@this == 0)
        {
            *(int*)@this = (int)@new(1u);
        }
        return (sbyte*)*(int*)@this;
    }

    internal static int StringCompare(ATL.CStringT* @this, sbyte* s)
    {
        byte* text = (byte*)StringGetString((ATL.CSimpleStringT*)@this);
        int i = 0;
        while (text[i] != 0 && text[i] == (byte)s[i])
        {
            i++;
        }
        return System.Math.Sign(text[i] - (byte)s[i]);
    }

    internal static ATL.IAtlStringMgr* AfxGetStringManager()
    {
        if (stringManager == 0)
        {
            stringManager = (int)@new(4u);
        }
        return (ATL.IAtlStringMgr*)stringManager;
    }

    // CPtrList::RemoveAt (also the node half of CStringList's; the caller destroys a node's string).
    internal static void PtrListRemoveAt(CPtrList* @this, __POSITION* position)
    {
        int node = (int)position;
        int next = *(int*)node;
        int previous = *(int*)(node + 4);
        if (previous == 0)
        {
            *(int*)((int)@this + 4) = next;
        }
        else
        {
            *(int*)previous = next;
        }
        if (next == 0)
        {
            *(int*)((int)@this + 8) = previous;
        }
        else
        {
            *(int*)(next + 4) = previous;
        }
        *(int*)((int)@this + 12) -= 1;
        delete((void*)node);
    }

    internal static void PtrListRemoveAt(int @this, __POSITION* position) => PtrListRemoveAt((CPtrList*)@this, position);

    // CPtrList::AddTail: a node {next, previous, data} from the heap.
    internal static __POSITION* PtrListAddTail(int @this, void* newElement)
    {
        int node = (int)@new(12u);
        int tail = *(int*)(@this + 8);
        *(int*)(node + 4) = tail;
        *(int*)(node + 8) = (int)newElement;
        if (tail == 0)
        {
            *(int*)(@this + 4) = node;
        }
        else
        {
            *(int*)tail = node;
        }
        *(int*)(@this + 8) = node;
        *(int*)(@this + 12) += 1;
        return (__POSITION*)node;
    }

    // CPtrList::Find, from the head or after the node startAfter.
    internal static __POSITION* PtrListFind(CPtrList* @this, void* searchValue, int startAfter)
    {
        int node = startAfter == 0 ? *(int*)((int)@this + 4) : *(int*)startAfter;
        while (node != 0 && *(int*)(node + 8) != (int)searchValue)
        {
            node = *(int*)node;
        }
        return (__POSITION*)node;
    }

    internal static __POSITION* PtrListFind(int @this, void* searchValue, int startAfter) => PtrListFind((CPtrList*)@this, searchValue, startAfter);

    // CPtrList::RemoveHead: returns the element of the head node it takes out.
    internal static void* PtrListRemoveHead(CPtrList* @this)
    {
        int head = *(int*)((int)@this + 4);
        if (head == 0)
        {
            AfxThrowInvalidArgException();
        }
        void* element = (void*)*(int*)(head + 8);
        PtrListRemoveAt(@this, (__POSITION*)head);
        return element;
    }

    // CStringList::AddTail: the node holds its own copy of the string at +8.
    internal static __POSITION* StringListAddTail(int @this, ATL.CStringT* newElement)
    {
        __POSITION* position = PtrListAddTail(@this, null);
        StringConstruct((ATL.ObjectHandle*)((int)position + 8), (ATL.ObjectHandle*)newElement);
        return position;
    }

    // CStringList::Find by text, from the head or after the node startAfter.
    internal static __POSITION* StringListFind(int @this, sbyte* searchValue, int startAfter)
    {
        int node = startAfter == 0 ? *(int*)(@this + 4) : *(int*)startAfter;
        while (node != 0 && StringCompare((ATL.CStringT*)(node + 8), searchValue) != 0)
        {
            node = *(int*)node;
        }
        return (__POSITION*)node;
    }

    // CWordArray::SetAtGrow: data at +4, size at +8, allocated room at +12.
    internal static void WordArraySetAtGrow(CWordArray* @this, int nIndex, ushort newElement)
    {
        if (nIndex < 0)
        {
            AfxThrowInvalidArgException();
        }
        if (nIndex >= *(int*)((int)@this + 12))
        {
            int room = nIndex + 1 + (nIndex + 1) / 2;
            ushort* data = (ushort*)@new((uint)room * 2u);
            ushort* old = (ushort*)*(int*)((int)@this + 4);
            for (int i = 0; i < *(int*)((int)@this + 8); i++)
            {
                data[i] = old[i];
            }
            *(int*)((int)@this + 4) = (int)data;
            *(int*)((int)@this + 12) = room;
            if (old != null)
            {
                delete(old);
            }
        }
        if (nIndex >= *(int*)((int)@this + 8))
        {
            *(int*)((int)@this + 8) = nIndex + 1;
        }
        ((ushort*)*(int*)((int)@this + 4))[nIndex] = newElement;
    }

    // The destructors of a CPtrList and a CStringList made with @new: the nodes (and a string
    // list's strings), then the list; not what the elements point to.
    internal static void DeletePtrList(int list, bool stringList)
    {
        while (*(int*)(list + 4) != 0)
        {
            int head = *(int*)(list + 4);
            if (stringList)
            {
                StringDestruct((ATL.CStringT*)(head + 8));
            }
            PtrListRemoveAt((CPtrList*)list, (__POSITION*)head);
        }
        delete((void*)list);
    }
}
