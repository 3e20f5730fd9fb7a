using System;

// The start: what the C++/CLI module constructor and MFC's AfxWinMain do for this program.
internal static unsafe partial class Module1
{
    /// <summary>
    /// Loads the module, puts the application object into the module state, initialises it,
    /// registers the messages and creates the main frame's window. Returns 0 when every step
    /// succeeded, 1 when the application or its main frame refused.
    /// </summary>
    [STAThread]
    internal static int Main()
    {
        // The module constructor's language support lives only while the module loads.
        LanguageSupport* languageSupport = (LanguageSupport*)@new((uint)sizeof(LanguageSupport));
        ConstructLanguageSupport(languageSupport);
        try
        {
            Initialize(languageSupport);
        }
        finally
        {
            DestructLanguageSupport(languageSupport);
            delete(languageSupport);
        }
        // AfxWinInit: the instance handle the loader gives the program goes into the module state;
        // the application object registers itself there too, where AfxGetApp reads it.
        *(int*)((int)AfxGetModuleState() + 8) = NewHandle();
        // SetCurrentHandles: with no title resource, the application's name is the program file's.
        *(int*)((int)AfxGetModuleState() + 16) = (int)StaticText(System.IO.Path.GetFileNameWithoutExtension(typeof(ThisModule).Assembly.Location));
        CPageMasterApp* app = (CPageMasterApp*)@new((uint)sizeof(CPageMasterApp));
        *(int*)((int)AfxGetModuleState() + 4) = (int)app;
        if (InitializeApp(app) == 0)
        {
            return 1;
        }
        RegisterCustomMessageA();
        RegisterCustomMessageB();
        RegisterCustomMessageC();
        // The main frame's window is created once its PreCreateWindow accepted the creation data.
        CMainFrame* frame = (CMainFrame*)@new((uint)sizeof(CMainFrame));
        tagCREATESTRUCTA* cs = (tagCREATESTRUCTA*)@new((uint)sizeof(tagCREATESTRUCTA));
        int accepted = PreCreateMainFrame(frame, cs);
        delete(cs);
        if (accepted == 0)
        {
            // As MFC's CreateEx does on a refusal: PostNcDestroy, which deletes a frame.
            delete(frame);
            return 1;
        }
        g_hMainWindow = CreateWindowFor((CWnd*)frame, 0, 0, null);
        return g_hMainWindow != 0 ? 0 : 1;
    }
}
