using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using Serzer2017;
using VisualStudio;
using Xunit;

// One display and one modal dialog at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test clicks the package's command through the stand-in for Visual Studio and works the
/// dialog it shows.
/// </summary>
public class JobTests
{
    private const string Source = @"using System;
namespace Demo
{
    public enum Color { Red, Green }
    interface IShape { }
    delegate void Changed();
    public class Circle : Base, IShape, IDisposable
    {
        [NonSerialized]
        int mRadius;
        public event EventHandler Moved;
        [Obsolete]
        public int Scale(int factor, string name) { return factor; }
        public int Radius { get; set; }
        public void Dispose() { }
    }
    public class Base { }
}";

    /// <summary>
    /// The expected name-column texts in document order: IShape and Changed, declared without
    /// public, have no row, so row 2 is mRadius and row 4 is Scale.
    /// </summary>
    private static readonly string[] AllRows = { "Color {Red, Green}", "Circle {IShape, IDisposable}", "mRadius", "Moved",
                                                  "Scale (factor, name)", "Radius {get, set}", "Dispose ()", "Base" };

    [Fact]
    public void CommandListsTheDocumentAndGoesToThePickedMember()
    {
        Host lHost = Open(Source);

        Run(lHost, (frmSearch f) =>
        {
            // The window title is the document's name, which Open always writes as Sample.cs.
            Assert.Equal("Sample.cs", f.Text);
            Assert.Equal(AllRows, Rows(f));
            f.SearchBox.Items[4].Selected = true;
            Call(f, "ProcessDialogKey", Keys.Enter);
        });
        // A method's header, after its attribute.
        Assert.Equal(new[] { 13, 9 }, new[] { lHost.Caret.Line, lHost.Caret.LineCharOffset });

        Run(lHost, (frmSearch f) =>
        {
            f.SearchBox.Items[2].Selected = true;
            Call(f.SearchBox, "OnDoubleClick", EventArgs.Empty);
        });
        // Any other member from its attribute.
        Assert.Equal(new[] { 9, 9 }, new[] { lHost.Caret.Line, lHost.Caret.LineCharOffset });
    }

    [Fact]
    public void FillStashMakesOneNumberedItemForEachListedKind()
    {
        Run(Open(Source), (frmSearch f) =>
        {
            // One stash item per row, numbered from 1 in row order.
            cSearchItem[] lItems = f.SearchCache.Values.Cast<cSearchItem>().ToArray();

            Assert.Equal(Enumerable.Range(1, 8), lItems.Select(lItem => lItem.ID));
            // A class's type is its base: Circle gives Base, and Base, which declares none, gives
            // Object. Moved's element answers no Type, and its item holds an empty one.
            Assert.Equal(new[] { "enum", "Base", "int", "", "int", "int", "void", "Object" }, lItems.Select(lItem => lItem.mType));
            // The description keeps parameter types, while the alternate keeps only names, which
            // is what rows show by default.
            Assert.Equal("(int factor, string name)", lItems[4].Description);
            Assert.Equal("(factor, name)", lItems[4].AlternateDescription);
            // Sub-item 4 is the classification column.
            Assert.Equal(new[] { "enum", "class", "variable", "event", "method", "property", "method", "class" },
                         f.SearchBox.Items.Cast<ListViewItem>().Select(lRow => lRow.SubItems[4].Text));
            Assert.Equal(0, f.SearchBox.Items[1].ImageIndex);
            Assert.False(Find<Label>(f, "lblError").Visible);
            f.DialogResult = DialogResult.Cancel;
        });
    }

    [Fact]
    public void AnElementThatCannotBeReadInFullIsNotedAndFlagged()
    {
        // Access throws a COMException, so the package cannot read it; the Getter without a Setter
        // gives "{get}".
        CodeElement lProperty = new Stub()
            .Get("Name", "Size").Get("Kind", vsCMElement.vsCMElementProperty)
            .Get("Getter", new Stub().As<CodeFunction>()).Get("Setter", null)
            .Get("Type", new Stub().Get("AsString", "int").As<CodeTypeRef>())
            .Call("get_Access", lArgs => { throw new COMException(); })
            .As<CodeElement>(typeof(CodeProperty));

        // A one-element collection whose Item returns the property for any index.
        Run(new Host("Broken.cs", new Stub().Get("Count", 1).Call("Item", lArgs => lProperty).As<CodeElements>()), (frmSearch f) =>
        {
            Assert.Equal(new[] { "Size {get} (NOTE! COULD NOT DETERMINE ACCESS LEVEL)" }, Rows(f));
            Assert.True(Find<Label>(f, "lblError").Visible);
            f.DialogResult = DialogResult.Cancel;
        });
    }

    [Fact]
    public void WithoutADocumentAMessageShowsAndAnEmptyFileShowsNothing()
    {
        // Host(null) has no active document, so a window titled "serzer 2017" appears instead of
        // the search form.
        Run(new Host(null), (Form lMessage) =>
        {
            Assert.IsNotType<frmSearch>(lMessage);
            Assert.Equal("serzer 2017", lMessage.Text);
            lMessage.DialogResult = DialogResult.OK;
        });

        // An empty file yields no elements, the command shows no window, and Shows returns false.
        Assert.False(Shows(Open(""), (Form lForm) => lForm.Close()));
    }

    [Fact]
    public void TypingFiltersCaseInsensitivelyAndSelectsTheFirstRow()
    {
        Run(Open(Source), (frmSearch f) =>
        {
            // Row 3 is selected first, so the later check proves typing moves the selection to row
            // 0.
            f.SearchBox.Items[3].Selected = true;
            Type(f, "RA");
            Assert.Equal(new[] { "mRadius", "Radius {get, set}" }, Rows(f));
            Assert.Equal(0, f.SearchBox.SelectedIndices[0]);
            f.DialogResult = DialogResult.Cancel;
        });
    }

    [Fact]
    public void ClassificationCheckboxesChooseTheKinds()
    {
        Run(Open(Source), (frmSearch f) =>
        {
            // With All off no kind shows, so each box below is tested alone and unchecked again
            // before the next.
            Find<CheckBox>(f, "chkAll").Checked = false;
            Assert.Empty(Rows(f));
            foreach (var lCase in new[] {
                new { Box = "chkVars", Rows = new[] { "mRadius" } },
                new { Box = "chkMethods", Rows = new[] { "Scale (factor, name)", "Dispose ()" } },
                new { Box = "chkProperties", Rows = new[] { "Radius {get, set}" } },
                new { Box = "chkClass", Rows = new[] { "Circle {IShape, IDisposable}", "Base" } },
                new { Box = "chkEnums", Rows = new[] { "Color {Red, Green}" } },
                new { Box = "chkEvent", Rows = new[] { "Moved" } } })
            {
                Find<CheckBox>(f, lCase.Box).Checked = true;
                Assert.Equal(lCase.Rows, Rows(f));
                Find<CheckBox>(f, lCase.Box).Checked = false;
            }
            Find<CheckBox>(f, "chkAll").Checked = true;
            // Both sides are sorted, so only which rows show is compared, not their order.
            Assert.Equal(AllRows.OrderBy(lRow => lRow), Rows(f).OrderBy(lRow => lRow));
            f.DialogResult = DialogResult.Cancel;
        });
    }

    [Fact]
    public void ColumnCheckboxesHideAColumnAndRestoreItsWidth()
    {
        Run(Open(Source), (frmSearch f) =>
        {
            foreach (var lCase in new[] { new { Box = "chkAccess", Column = 1 }, new { Box = "chkType", Column = 2 },
                                          new { Box = "chkClassification", Column = 4 } })
            {
                // A width other than the default proves the box restores the width it hid.
                f.SearchBox.Columns[lCase.Column].Width = 77;
                Find<CheckBox>(f, lCase.Box).Checked = false;
                Assert.Equal(0, f.SearchBox.Columns[lCase.Column].Width);
                Find<CheckBox>(f, lCase.Box).Checked = true;
                Assert.Equal(77, f.SearchBox.Columns[lCase.Column].Width);
            }
            f.DialogResult = DialogResult.Cancel;
        });
    }

    [Fact]
    public void ParameterTypesSwitchOnlyMethodRows()
    {
        Run(Open(Source), (frmSearch f) =>
        {
            CheckBox lTypes = Find<CheckBox>(f, "chkShowParameterTypes");

            lTypes.Checked = true;
            // Rows 4 to 6 are Scale, Radius and Dispose, and only Scale, which has parameters,
            // gains types.
            Assert.Equal(new[] { "Scale (int factor, string name)", "Radius {get, set}", "Dispose ()" }, Rows(f).Skip(4).Take(3));
            lTypes.Checked = false;
            Assert.Equal(AllRows, Rows(f));
            f.DialogResult = DialogResult.Cancel;
        });
    }

    [Fact]
    public void UpAndDownMoveTheSelectionAndOkNeedsARow()
    {
        Host lHost = Open(Source);

        Run(lHost, (frmSearch f) =>
        {
            TextBox lSearch = Find<TextBox>(f, "txtSearch");
            // Up on row 0 stays on row 0, Down on the last row (7) stays there, and Escape leaves
            // the caret unset.
            Call(lSearch, "OnKeyUp", new KeyEventArgs(Keys.Up));
            Assert.Equal(0, f.SearchBox.SelectedIndices[0]);
            Call(lSearch, "OnKeyUp", new KeyEventArgs(Keys.Down));
            Assert.Equal(1, f.SearchBox.SelectedIndices[0]);
            Call(lSearch, "OnKeyUp", new KeyEventArgs(Keys.Up));
            Assert.Equal(0, f.SearchBox.SelectedIndices[0]);
            f.SearchBox.Items[7].Selected = true;
            Call(lSearch, "OnKeyUp", new KeyEventArgs(Keys.Down));
            Assert.Equal(7, f.SearchBox.SelectedIndices[0]);
            Call(f, "ProcessDialogKey", Keys.Escape);
        });
        Assert.Null(lHost.Caret);

        Run(lHost, (frmSearch f) =>
        {
            // With no row selected, OK ends the dialog as Cancel and the caret is never moved.
            f.SearchBox.SelectedItems.Clear();
            Find<Button>(f, "btnOK").PerformClick();
            Assert.Equal(DialogResult.Cancel, f.DialogResult);
        });
        Assert.Null(lHost.Caret);
    }

    [Fact]
    public void InfoShowsThePackageVersionAndHideSwapsBack()
    {
        Run(Open(Source), (frmSearch f) =>
        {
            Button lInfo = Find<Button>(f, "btnInfo");

            lInfo.PerformClick();
            Assert.False(f.SearchBox.Visible);
            // After Info, the fill panel holds a single inner panel whose labels include the
            // package's version text.
            Assert.Contains("version 1.0.0.0", Find<Panel>(f, "pnlFill").Controls.OfType<Panel>().Single().Controls.Cast<Control>().Select(lLabel => lLabel.Text));
            lInfo.PerformClick();
            Assert.True(f.SearchBox.Visible);
            f.DialogResult = DialogResult.Cancel;
        });
    }

    /// <summary>
    /// The stand-in for Visual Studio with ASource open as Sample.cs.
    /// </summary>
    private static Host Open(string ASource)
    {
        // Every call rewrites the same file, which works because the tests never run in parallel.
        string lPath = Path.Combine(Path.GetTempPath(), "Sample.cs");
        File.WriteAllText(lPath, ASource);
        return new Host(lPath);
    }

    private static void Run<T>(Host AHost, Action<T> AInWindow) where T : Form
    {
        Assert.True(Shows(AHost, AInWindow), "The command showed no window.");
    }

    /// <summary>
    /// Clicks the command and, from a timer on the UI thread, hands the window that it shows to
    /// AInWindow, which must close it. A failure closes the window and is thrown after the click.
    /// </summary>
    private static bool Shows<T>(Host AHost, Action<T> AInWindow) where T : Form
    {
        ExceptionDispatchInfo lFailure = null;
        bool lShown = false;

        // A Windows Forms timer ticks on the UI thread through the dialog's own message loop. The
        // body must run from it, because Click does not return while the dialog is open.
        using (Timer lTimer = new Timer { Interval = 50 })
        {
            lTimer.Tick += (lSender, lArgs) =>
            {
                // The most recently opened visible form is taken. Until one appears, each 50 ms
                // tick just returns.
                Form lWindow = Application.OpenForms.Cast<Form>().LastOrDefault(lForm => lForm.Visible);
                if (lWindow == null)
                    return;
                // The timer is stopped before the body runs, so the body runs only once even if it
                // opens another window.
                lTimer.Stop();
                lShown = true;
                try
                {
                    AInWindow((T)lWindow);
                }
                catch (Exception lException)
                {
                    // The failure is captured with its stack trace, and the window is cancelled so
                    // the modal loop ends and Click returns.
                    lFailure = ExceptionDispatchInfo.Capture(lException);
                    lWindow.DialogResult = DialogResult.Cancel;
                }
            };
            lTimer.Start();
            AHost.Click();
        }
        // The failure is rethrown only after Click has returned, on the test's own thread.
        if (lFailure != null)
            lFailure.Throw();
        // If no window ever showed, no tick ran the body and this is false.
        return lShown;
    }

    private static string[] Rows(frmSearch f)
    {
        // Sub-item 3 is the name column, with trailing spaces trimmed.
        return f.SearchBox.Items.Cast<ListViewItem>().Select(lRow => lRow.SubItems[3].Text.TrimEnd()).ToArray();
    }

    private static void Type(frmSearch f, string AText)
    {
        TextBox lSearch = Find<TextBox>(f, "txtSearch");
        lSearch.Text = AText;
        // The filter is run by a key-up, so one is raised after the text is set, as after a typed
        // letter.
        Call(lSearch, "OnKeyUp", new KeyEventArgs(Keys.A));
    }

    private static T Find<T>(Form f, string AName) where T : Control
    {
        // The search includes nested controls, and Single throws unless exactly one control has
        // that name.
        return (T)f.Controls.Find(AName, true).Single();
    }

    /// <summary>
    /// A control's protected method, as the keyboard or mouse would call it.
    /// </summary>
    private static void Call(Control AControl, string AMethod, object AArgument)
    {
        // The overload is chosen by the argument's runtime type: Keys selects
        // ProcessDialogKey(Keys), KeyEventArgs selects OnKeyUp, and EventArgs selects
        // OnDoubleClick.
        typeof(Control).GetMethod(AMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { AArgument.GetType() }, null)
            .Invoke(AControl, new[] { AArgument });
    }
}
