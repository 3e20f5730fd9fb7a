// Stand-in for ATL/MFC strings and collections: CString (one pointer to its heap text), CPtrList, CStringList, CWordArray.
internal static unsafe partial class Module1
{
    private static int stringManager;

    // Replaces the string's text with a heap copy of text (null or "" leaves it empty).
    private static void CStringCopyText(void* b, sbyte* text)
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
        int old = *(int*)b;
        *(int*)b = (int)buffer;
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

    internal static ATL.ObjectHandle* StringConstruct(ATL.ObjectHandle* b)
    {
        *(int*)b = 0;
        return b;
    }

    internal static ATL.ObjectHandle* StringConstruct(ATL.ObjectHandle* b, ATL.ObjectHandle* src)
    {
        *(int*)b = 0;
        CStringCopyText(b, (sbyte*)*(int*)src);
        return b;
    }

    internal static void StringDestruct(ATL.ObjectHandle* b) => CStringCopyText(b, null);

    internal static void StringDestruct(ATL.CStringT* b) => CStringCopyText(b, null);

    internal static void StringAssign(ATL.ObjectHandle* b, sbyte* s) => CStringCopyText(b, s);

    internal static void StringAssign(ATL.CStringT* b, ATL.CStringT* s) => CStringCopyText(b, (sbyte*)*(int*)s);

    internal static void StringAssign(int b, ATL.CStringT* s) => StringAssign((ATL.CStringT*)b, s);

    // The text is never null: an empty string gets its own one-byte buffer, freed with the string.
    internal static sbyte* StringGetString(ATL.CSimpleStringT* b)
    {
        if (*(int*)b == 0)
        {
            *(int*)b = (int)@new(1u);
        }
        return (sbyte*)*(int*)b;
    }

    internal static int StringCompare(ATL.CStringT* b, sbyte* s)
    {
        byte* text = (byte*)StringGetString((ATL.CSimpleStringT*)b);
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
    internal static void PtrListRemoveAt(CPtrList* b, __POSITION* position)
    {
        int node = (int)position;
        int next = *(int*)node;
        int previous = *(int*)(node + 4);
        if (previous == 0)
        {
            *(int*)((int)b + 4) = next;
        }
        else
        {
            *(int*)previous = next;
        }
        if (next == 0)
        {
            *(int*)((int)b + 8) = previous;
        }
        else
        {
            *(int*)(next + 4) = previous;
        }
        *(int*)((int)b + 12) -= 1;
        delete((void*)node);
    }

    internal static void PtrListRemoveAt(int b, __POSITION* position) => PtrListRemoveAt((CPtrList*)b, position);

    // CPtrList::AddTail: a node {next, previous, data} from the heap.
    internal static __POSITION* PtrListAddTail(int b, void* newElement)
    {
        int node = (int)@new(12u);
        int tail = *(int*)(b + 8);
        *(int*)(node + 4) = tail;
        *(int*)(node + 8) = (int)newElement;
        if (tail == 0)
        {
            *(int*)(b + 4) = node;
        }
        else
        {
            *(int*)tail = node;
        }
        *(int*)(b + 8) = node;
        *(int*)(b + 12) += 1;
        return (__POSITION*)node;
    }

    // CPtrList::Find, from the head or after the node startAfter.
    internal static __POSITION* PtrListFind(CPtrList* b, void* searchValue, int startAfter)
    {
        int node = startAfter == 0 ? *(int*)((int)b + 4) : *(int*)startAfter;
        while (node != 0 && *(int*)(node + 8) != (int)searchValue)
        {
            node = *(int*)node;
        }
        return (__POSITION*)node;
    }

    internal static __POSITION* PtrListFind(int b, void* searchValue, int startAfter) => PtrListFind((CPtrList*)b, searchValue, startAfter);

    // CPtrList::RemoveHead: returns the element of the head node it takes out.
    internal static void* PtrListRemoveHead(CPtrList* b)
    {
        int head = *(int*)((int)b + 4);
        if (head == 0)
        {
            AfxThrowInvalidArgException();
        }
        void* element = (void*)*(int*)(head + 8);
        PtrListRemoveAt(b, (__POSITION*)head);
        return element;
    }

    // CStringList::AddTail: the node holds its own copy of the string at +8.
    internal static __POSITION* StringListAddTail(int b, ATL.CStringT* newElement)
    {
        __POSITION* position = PtrListAddTail(b, null);
        StringConstruct((ATL.ObjectHandle*)((int)position + 8), (ATL.ObjectHandle*)newElement);
        return position;
    }

    // CStringList::Find by text, from the head or after the node startAfter.
    internal static __POSITION* StringListFind(int b, sbyte* searchValue, int startAfter)
    {
        int node = startAfter == 0 ? *(int*)(b + 4) : *(int*)startAfter;
        while (node != 0 && StringCompare((ATL.CStringT*)(node + 8), searchValue) != 0)
        {
            node = *(int*)node;
        }
        return (__POSITION*)node;
    }

    // CWordArray::SetAtGrow: data at +4, size at +8, allocated room at +12.
    internal static void WordArraySetAtGrow(CWordArray* b, int nIndex, ushort newElement)
    {
        if (nIndex < 0)
        {
            AfxThrowInvalidArgException();
        }
        if (nIndex >= *(int*)((int)b + 12))
        {
            int room = nIndex + 1 + (nIndex + 1) / 2;
            ushort* data = (ushort*)@new((uint)room * 2u);
            ushort* old = (ushort*)*(int*)((int)b + 4);
            for (int i = 0; i < *(int*)((int)b + 8); i++)
            {
                data[i] = old[i];
            }
            *(int*)((int)b + 4) = (int)data;
            *(int*)((int)b + 12) = room;
            if (old != null)
            {
                delete(old);
            }
        }
        if (nIndex >= *(int*)((int)b + 8))
        {
            *(int*)((int)b + 8) = nIndex + 1;
        }
        ((ushort*)*(int*)((int)b + 4))[nIndex] = newElement;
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
