/*
 * Checks native module start-up and shutdown. Initialize runs the staged loads on a
 * language-support object, DomainUnload runs the registered exit lists, and a failing stage
 * surfaces as a ModuleLoadException. Unload resets each flag and progress state before and after
 * each test, since the module state is process-wide and the start may already have loaded it. Log
 * records the exit calls so their order can be compared.
 */
using System;
using System.Collections.Generic;
using Xunit;

public unsafe class ModuleLoadTests
{
    static readonly List<string> Log = new List<string>();
    static void First() => Log.Add("first");
    static void Second() => Log.Add("second");
    static void Third() => Log.Add("third");

    /// <summary>
    /// Writes the function pointer at the list's current end and moves the end one pointer forward,
    /// appending an entry to that exit list.
    /// </summary>
    static void Register(ref void* end, delegate*<void> function)
    {
        *(void**)end = function;
        end = (void**)end + 1;
    }

    // Back to an unloaded module whatever an earlier load (the start's) left.
    static void Unload()
    {
        Module1.DomainUnload(null, EventArgs.Empty);
        Module1.ResetDomainInitializedFlag();
        Module1.ResetUninitializedFlag();
        Module1.ResetDefaultDomainFlag();
        Module1.ResetFirstProgressState();
        Module1.ResetSecondProgressState();
        Module1.ResetThirdProgressState();
        Module1.ResetFourthProgressState();
    }

    [Fact]
    public void LoadRunsTheStagesAndUnloadRunsTheExitListsOnce()
    {
        Unload();
        Log.Clear();
        var module = Module1.ConstructLanguageSupport((Module1.LanguageSupport*)Module1.@new(8));
        try
        {
            Module1.Initialize(module);
            Assert.Equal((1, 1, false), (Module1.InitializedDomainCount, Module1.DomainInitialized, Module1.NeedsInitialization()));
            Assert.All(new[] { Module1.VtablesProgress, Module1.NativeProgress, Module1.PerProcessProgress, Module1.PerAppDomainProgress }, s => Assert.Equal(Progress.State.Finished, s));
            Assert.Equal(2, Module1.LockReferenceCount); // one lock, referenced by both exit lists
            Register(ref Module1.__onexitend_m, &First);
            Register(ref Module1.__onexitend_app_domain, &Second);
            Register(ref Module1.__onexitend_app_domain, &Third);
            // A second unload must not rerun the lists: the log below holds each entry once.
            Module1.DomainUnload(null, EventArgs.Empty);
            Module1.DomainUnload(null, EventArgs.Empty);
            // The app-domain list runs newest first, third before second, and the process list
            // runs after it.
            Assert.Equal("third second first", string.Join(" ", Log));
            Assert.Equal((0, true, true), (Module1.InitializedDomainCount, Module1.LockHandle == null, Module1.NeedsInitialization()));
        }
        finally
        {
            Unload();
            Module1.DestructLanguageSupport(module);
            Module1.delete(module);
        }
    }

    [Fact]
    public void AFailingStageComesBackWithItsMessageAndCause()
    {
        Unload();
        var module = (IntPtr)Module1.ConstructLanguageSupport((Module1.LanguageSupport*)Module1.@new(8));
        Module1.__native_dllmain_reason = 1; // inside DllMain: the native stage refuses
        try
        {
            var e = Assert.Throws<ModuleLoadException>(() => Module1.Initialize((Module1.LanguageSupport*)module));
            Assert.Equal("The C++ module failed to load during native initialization.\n", e.Message);
            Assert.IsType<InvalidOperationException>(e.InnerException);
            Assert.Equal(0, Module1.InitializedDomainCount); // the cleanup took the domain back off the count
        }
        finally
        {
            // Restoring the reason lets later loads pass the native stage again.
            Module1.__native_dllmain_reason = uint.MaxValue;
            Unload();
            Module1.DestructLanguageSupport((Module1.LanguageSupport*)module);
            Module1.delete((void*)module);
        }
    }
}
