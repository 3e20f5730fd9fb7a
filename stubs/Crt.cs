// Stand-in for the C runtime (msvcrt/msvcmrt): heap below 2 GiB, memory, time, interlocked, and the C++/CLI module start-up and exit lists.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

// The exception the C++/CLI start-up throws when a load stage fails (ModuleLoadException).
internal sealed class ModuleLoadException : Exception
{
    internal ModuleLoadException(string message, Exception cause, Exception nested = null) : base(message, cause) { Nested = nested; }

    internal Exception Nested { get; }
}

internal static unsafe partial class Module1
{
    // ---- heap: one region mapped once below 2 GiB ----
    private const long HeapRegionSize = 256L << 20;
    private static readonly object HeapLock = new object();
    private static byte* heapNext, heapEnd;
    private static readonly Dictionary<long, uint> LiveBlocks = new Dictionary<long, uint>();
    private static readonly Dictionary<uint, Stack<long>> FreeBlocks = new Dictionary<uint, Stack<long>>();

    [DllImport("libc", EntryPoint = "mmap", SetLastError = true)]
    private static extern IntPtr MapMemory(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

    [DllImport("libc", EntryPoint = "munmap")]
    private static extern int UnmapMemory(IntPtr address, UIntPtr length);

    private static void MapHeapRegion()
    {
        // PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_NORESERVE; the hint is only a hint, so check.
        for (long hint = 0x10000000; hint < 0x80000000L - HeapRegionSize; hint += 0x10000000)
        {
            IntPtr region = MapMemory((IntPtr)hint, (UIntPtr)(ulong)HeapRegionSize, 3, 0x02 | 0x20 | 0x4000, -1, IntPtr.Zero);
            if (region == (IntPtr)(-1))
            {
                throw new OutOfMemoryException("mmap failed: errno " + Marshal.GetLastWin32Error());
            }
            if ((long)region + HeapRegionSize <= 0x80000000L)
            {
                heapNext = (byte*)region;
                heapEnd = heapNext + HeapRegionSize;
                return;
            }
            UnmapMemory(region, (UIntPtr)(ulong)HeapRegionSize);
        }
        throw new OutOfMemoryException("no room for the native heap below 2 GiB");
    }

    // Takes never-freed room off the region (static data such as interface ids).
    private static byte* CarveHeapRegion(uint size)
    {
        if (heapNext == null)
        {
            MapHeapRegion();
        }
        if (heapEnd - heapNext < size)
        {
            throw new OutOfMemoryException("native heap region exhausted");
        }
        byte* block = heapNext;
        heapNext += size;
        return block;
    }

    /// <summary>
    /// Unlike the CRT's operator new, which leaves memory uninitialised, this returns a zero-filled
    /// block; its size is rounded up to a multiple of 16 (a size of 0 or 1 gives 16, and 17 gives
    /// 32), and a freed block of that rounded size is reused before new room is taken.
    /// </summary>
    internal static void* @new(uint size)
    {
        uint rounded = (Math.Max(size, 1u) + 15u) & ~15u;
        byte* block;
        lock (HeapLock)
        {
            block = FreeBlocks.TryGetValue(rounded, out Stack<long> free) && free.Count > 0 ? (byte*)free.Pop() : CarveHeapRegion(rounded);
            LiveBlocks.Add((long)block, rounded);
        }
        for (uint i = 0; i < rounded; i++)
        {
            block[i] = 0;
        }
        return block;
    }

    /// <summary>
    /// A freed block goes on a list for its rounded size and is never unmapped; a pointer that is
    /// not a live block throws here, where the CRT's delete has undefined behaviour.
    /// </summary>
    internal static void delete(void* p)
    {
        if (p == null)
        {
            return;
        }
        lock (HeapLock)
        {
            if (!LiveBlocks.TryGetValue((long)p, out uint size))
            {
                throw new InvalidOperationException($"0x{(long)p:X} is not a live heap block (double free or foreign pointer)");
            }
            LiveBlocks.Remove((long)p);
            if (!FreeBlocks.TryGetValue(size, out Stack<long> free))
            {
                FreeBlocks[size] = free = new Stack<long>();
            }
            free.Push((long)p);
        }
    }

    internal static void free(void* p) => delete(p);

    internal static int HeapLiveBlocks()
    {
        lock (HeapLock)
        {
            return LiveBlocks.Count;
        }
    }

    // ---- memory, strings, time, interlocked ----
    internal static int memcmp(void* a, void* b, uint count)
    {
        for (uint i = 0; i < count; i++)
        {
            int difference = ((byte*)a)[i] - ((byte*)b)[i];
            if (difference != 0)
            {
                return difference;
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike the CRT's memcpy_s, this checks no null pointer and calls no invalid-parameter
    /// handler: an overlong count only zeroes dest and returns ERANGE, and any other count copies
    /// and returns 0.
    /// </summary>
    internal static int memcpy_s(void* dest, uint destSize, void* src, uint count)
    {
        if (count > destSize)
        {
            for (uint i = 0; i < destSize; i++)
            {
                ((byte*)dest)[i] = 0;
            }
            return 34; // ERANGE
        }
        Buffer.MemoryCopy(src, dest, destSize, count);
        return 0;
    }

    // Single-byte code page: the first byte equal to c, the terminator when c is 0, else null.
    internal static byte* _mbschr(byte* s, uint c)
    {
        for (; ; s++)
        {
            if (*s == c)
            {
                return s;
            }
            if (*s == 0)
            {
                return null;
            }
        }
    }

    // The pointer to store the result through comes as a 32-bit int (0 for none).
    internal static long _time64(int timer)
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        if (timer != 0)
        {
            *(long*)timer = now;
        }
        return now;
    }

    /// <summary>
    /// Both return the pointer unchanged, where the CRT's versions transform it with a per-process
    /// value.
    /// </summary>
    internal static void* _encode_pointer(void* p) => p;

    internal static void* _decode_pointer(void* p) => p;

    internal static int InterlockedIncrement(int* p) => Interlocked.Increment(ref *p);

    internal static int InterlockedDecrement(int* p) => Interlocked.Decrement(ref *p);

    // No native atexit table here: what is left of the C termination is flushing the streams.
    internal static void _cexit()
    {
        Console.Out.Flush();
        Console.Error.Flush();
    }

    // ---- C++/CLI module start-up (LanguageSupport) ----
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static bool DefaultDomainInitializedPerProcess;
    internal static bool DefaultDomainInitializedNative;
    internal static bool NativeInitializedByModule; // so _cexit runs on unload
    internal static bool IsDefaultDomain;
    internal static int DomainInitialized;
    internal static int DomainUninitialized;
    internal static int InitializedDomainCount;
    internal static int LockReferenceCount;
    internal static void* LockHandle; // a GCHandle
    internal static Progress.State VtablesProgress, NativeProgress, PerProcessProgress, PerAppDomainProgress;
    // Exit lists of delegate*<void> entries, typed void*: Mono 6.8 aborts on a delegate*<void>* field.
    internal static void* __onexitbegin_m, __onexitend_m;
    internal static uint __exit_list_size;
    internal static void* __onexitbegin_app_domain, __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;

    // The program's module has native globals (its application object) and process-wide state.
    internal static bool DefaultDomainHasPerProcess() => true;

    internal static bool DefaultDomainHasNative() => true;

    // Calls back into the default domain; this runtime has only that one, so the call runs here.
    internal static void CallBackInDefaultDomain() => DoNothing(null);

    internal static void RunLoadStages(LanguageSupport* pmodule)
    {
        IsDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
        SetManagedPointer((ManagedPointer*)pmodule, "The C++ module failed to load during vtable initialization.\n");
        VtablesProgress = Progress.State.Started;
        VtablesProgress = Progress.State.Finished; // no vtable fix-ups in managed code
        if (IsDefaultDomain && NeedsInitialization())
        {
            InitializeDefaultAppDomain(pmodule);
        }
        SetManagedPointer((ManagedPointer*)pmodule, "The C++ module failed to load during native initialization.\n");
        DefaultDomainInitializedNative = true;
        if (!IsSafeForManagedCode())
        {
            throw new InvalidOperationException("Managed code cannot run while the loader lock is held (inside DllMain).");
        }
        if (__native_startup_state == __enative_startup_state.__uninitialized)
        {
            __native_startup_state = __enative_startup_state.__initializing;
            NativeProgress = Progress.State.Started; // the program's native initialisers are not in this build
            __native_startup_state = __enative_startup_state.__initialized;
            NativeInitializedByModule = true;
            NativeProgress = Progress.State.Finished;
        }
        SetManagedPointer((ManagedPointer*)pmodule, "The C++ module failed to load during process initialization.\n");
        PerProcessProgress = Progress.State.Started;
        _initatexit_m();
        PerProcessProgress = Progress.State.Finished;
        DefaultDomainInitializedPerProcess = true;
        SetManagedPointer((ManagedPointer*)pmodule, "The C++ module failed to load during appdomain initialization.\n");
        PerAppDomainProgress = Progress.State.Started;
        _initatexit_app_domain();
        PerAppDomainProgress = Progress.State.Finished;
        DomainInitialized = 1;
        InitializeUninitializer(pmodule);
    }

    internal static void AddUnloadHandler(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }

    internal static void ThrowModuleLoadException(string message, Exception cause) => throw new ModuleLoadException(message, cause);

    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception cause) =>
        throw new ModuleLoadException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, cause);

    internal static void _exit_callback() => RunExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);

    internal static void _app_exit_callback() => RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);

    // Runs the registered functions newest first, then frees the list and drops its lock reference.
    private static void RunExitList(ref void* begin, ref void* end, ref uint size)
    {
        if (size == 0)
        {
            return;
        }
        void** first = (void**)_decode_pointer(begin);
        void** last = (void**)_decode_pointer(end);
        try
        {
            while (--last >= first)
            {
                delegate*<void> function = (delegate*<void>)_decode_pointer(*last);
                *last = null;
                if (function != null)
                {
                    function();
                }
            }
        }
        finally
        {
            Marshal.FreeHGlobal((IntPtr)first);
            begin = end = null;
            size = 0;
            RemoveLockReference();
        }
    }

    internal static void AllocateLockHandle(object lockObject) => LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(lockObject)).ToPointer();

    internal static void FreeLockHandle()
    {
        if (LockHandle != null)
        {
            GCHandle.FromIntPtr((IntPtr)LockHandle).Free();
            LockHandle = null;
        }
    }
}
