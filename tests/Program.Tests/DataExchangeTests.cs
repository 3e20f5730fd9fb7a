/*
 * Checks the dialogs' data exchange by running each DoDataExchange against the simulated windows
 * kept in Module1.Windows. WndUpdateData with 0 pushes member values into the controls, and with 1
 * pulls the controls back into the members, returning 1 on success. Members are read at raw byte
 * offsets in the dialog block, and controls are found by their dialog item id.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class DataExchangeTests
{
    // The dialog (the first parameter's type) of that DoDataExchange, with its window.
    static CWnd* Open(MethodInfo doDataExchange)
    {
        // The parameter type is a pointer to the dialog struct; GetElementType gives that struct,
        // and its marshalled size sets the size of the allocated block.
        var dialog = (CWnd*)Module1.@new((uint)Marshal.SizeOf(doDataExchange.GetParameters()[0].ParameterType.GetElementType()));
        Module1.CreateWindowFor(dialog, 0, 0, (delegate*<CWnd*, CDataExchange*, void>)doDataExchange.MethodHandle.GetFunctionPointer());
        return dialog;
    }

    static CWnd* Open(string name) => Open(typeof(Module1).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic));

    /// <summary>
    /// Maps a control id to the Window record that GetDlgItem's handle keys in Module1.Windows.
    /// </summary>
    static Window Control(CWnd* dialog, int id) => Module1.Windows[Module1.GetDlgItem(dialog->m_hWnd, id)];

    /// <summary>
    /// Reads the int member at a byte offset into the dialog block.
    /// </summary>
    static int At(CWnd* dialog, int offset) => *(int*)((byte*)dialog + offset);

    [Fact]
    public void EveryBoundMemberReachesItsControlAndComesBack()
    {
        // Every dialog's DoDataExchange (Mono's reflection aborts on some other names' signatures).
        var dialogs = typeof(Module1).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
            .Where(m => m.Name.Length == 3 || m.Name.EndsWith("DoDataExchange"))
            .Select(m => (m, p: m.GetParameters().Select(p => p.ParameterType).ToArray()))
            .Where(x => x.p.Length == 2 && x.p[1] == typeof(CDataExchange*) && x.p[0] != typeof(CWnd*))
            .ToDictionary(x => x.m.Name, x => (int)Open(x.m));
        // 25 dialogs pass the filter; adding or removing an exchange routine changes this count.
        Assert.Equal(25, dialogs.Count);
        int attached = 0;
        foreach (int address in dialogs.Values)
        {
            var dialog = (CWnd*)address;
            int h = dialog->m_hWnd;
            Assert.Equal(1, Module1.WndUpdateData(dialog, 0));
            var controls = Module1.Windows.Values.Where(w => w.Parent == h).ToList();
            foreach (Window c in controls) // typed: the id, a check, the second item
            {
                // Each Text control gets its own id as text, so a value read back can be traced to
                // its control; a combo gets the items "x" and the id, with index 1 selected.
                c.Text = c.Kind == "Text" ? c.Id.ToString() : c.Text;
                c.Check = c.Kind == "Check" ? 1 : c.Check;
                if (c.Kind == "Combo")
                {
                    c.Items.AddRange(new[] { "x", c.Id.ToString() });
                    c.ItemData.AddRange(new[] { 0, 0 });
                    c.Selection = 1;
                }
            }
            Assert.Equal(1, Module1.WndUpdateData(dialog, 1));
            // Controls are blanked, so only the next push, not leftover state, can restore them.
            controls.ForEach(c => (c.Text, c.Check, c.Selection) = ("", 0, -1));
            Assert.Equal(1, Module1.WndUpdateData(dialog, 0));
            // Radios are skipped because a group maps to one index member, and controls with no
            // Kind carry no value to compare.
            foreach (Window c in controls.Where(c => c.Kind != null && c.Kind != "Radio"))
            {
                // Example: Text control 1001 must show "1001" again, a Check must show 1 and a
                // Combo selection 1, while the other fields keep the blanked "", 0 and -1.
                Assert.Equal((c.Kind == "Text" ? c.Id.ToString() : "", c.Kind == "Check" ? 1 : 0, c.Kind == "Combo" ? 1 : -1), (c.Text, c.Check, c.Selection));
            }
            foreach (Window c in controls.Where(c => c.Object != 0)) // DDX_Control: the member CWnd holds its window
            {
                // Offset 32 of the member CWnd is where its window handle sits.
                Assert.Equal(c.Handle, *(int*)(c.Object + 32));
                attached++;
            }
        }
        // 126 DDX_Control bindings are counted across all 25 dialogs.
        Assert.Equal(126, attached);
        var device = (CWnd*)dialogs["DevicePropertiesDoDataExchange"]; // its members: text, int, index, check, control
        // In the device dialog the CString at 116 is bound to Text 1001, and the int at 1268 to
        // Text 1104, parsed as 1104. The combo index at 120 took selection 1, and the check at 160
        // took 1.
        Assert.Equal(("1001", 1104, 1, 1), (Module1.CStringText((byte*)device + 116), At(device, 1268), At(device, 120), At(device, 160)));
        // The member CWnd at 1280 was attached to control 1019.
        Assert.Equal(1019, Module1.Windows[At(device, 1280 + 32)].Id);
    }

    [Fact]
    public void RadioIntAndComboStringRules()
    {
        CWnd* device = Open("DevicePropertiesDoDataExchange");
        *(int*)((byte*)device + 1276) = 2;
        Module1.WndUpdateData(device, 0); // the radio group 1016..1018 stops at edit 1019
        // Index 2 checks only 1018, the third radio; 1019, the edit ending the group, stays
        // unchecked.
        Assert.Equal((0, 0, 1, 0), (Control(device, 1016).Check, Control(device, 1017).Check, Control(device, 1018).Check, Control(device, 1019).Check));
        (Control(device, 1017).Check, Control(device, 1018).Check) = (1, 0);
        Module1.WndUpdateData(device, 1);
        // Pulling with 1017 alone checked gives index 1, its place in the group.
        int checkedOne = At(device, 1276);
        Control(device, 1017).Check = 0;
        Module1.WndUpdateData(device, 1); // none checked
        Assert.Equal((1, -1), (checkedOne, At(device, 1276)));
        Control(device, 1104).Text = " 12x";
        Assert.Equal(0, Module1.WndUpdateData(device, 1)); // not an int: the exchange fails on it
        // The failed pull leaves the int at 0 and puts focus on the offending edit.
        Assert.Equal((0, Control(device, 1104).Handle), (At(device, 1268), Module1.GetFocus()));
        Control(device, 1104).Text = " -12 ";
        // Spaces around a signed number still parse: " -12 " gives -12 and a successful pull.
        Assert.Equal((1, -12), (Module1.WndUpdateData(device, 1), At(device, 1268)));

        CWnd* options = Open("PreferencesOptionsDoDataExchange");
        Module1.CStringSet((byte*)options + 252, "B");
        Window combo = Control(options, 1026);
        combo.Items.AddRange(new[] { "alpha", "beta" });
        combo.ItemData.AddRange(new[] { 0, 0 });
        Module1.WndUpdateData(options, 0); // selects the item that starts with the text
        // Matching ignores case: "B" selects "beta", index 1.
        int selected = combo.Selection;
        Module1.CStringSet((byte*)options + 252, "zeta");
        Module1.WndUpdateData(options, 0); // no such item: the window text, nothing selected
        Assert.Equal((1, "zeta", -1), (selected, combo.Text, combo.Selection));
        combo.Text = "gamma";
        Module1.WndUpdateData(options, 1);
        // Pulling takes the combo's window text, even when it matches no item.
        Assert.Equal("gamma", Module1.CStringText((byte*)options + 252));
    }
}
