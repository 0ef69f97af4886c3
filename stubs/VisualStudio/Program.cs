// Stands in for Visual Studio: creates the serzer 2017 package, sites it with a DTE for the file
// given on the command line, and clicks its command as the Tools menu does. Prints where the
// caret was moved.
namespace VisualStudio
{
    using System;
    using System.ComponentModel.Design;
    using System.IO;
    using System.Reflection;
    using EnvDTE;
    using EnvDTE80;
    using Serzer2017;

    public sealed class Host
    {
        public static readonly CommandID SerzerCommand = new CommandID(new Guid("928a3e0a-56b6-4d53-9c5f-b6bdcde1f95a"), 0x0100);

        private readonly serzerPackage mPackage = new serzerPackage();

        /// <summary>
        /// The file at APath as the active document; none when APath is null. As in Visual Studio,
        /// a file that is not C# has no code model here.
        /// </summary>
        public Host(string APath)
            : this(APath == null ? null : Path.GetFileName(APath),
                   APath != null && Path.GetExtension(APath) == ".cs" ? new CodeModel(File.ReadAllText(APath)).Elements : null)
        {
        }

        /// <summary>
        /// A document named AName whose code model holds AElements; no document when AName is null,
        /// no code model when AElements is null.
        /// </summary>
        public Host(string AName, CodeElements AElements)
        {
            ((IServiceContainer)mPackage).AddService(typeof(DTE), Dte(AName, AElements));
            // Visual Studio sites the package with IVsPackage.SetSite, which then calls Initialize.
            // The real SetSite needs WPF (PresentationFramework), which does not run under Mono,
            // so Initialize is called here as SetSite calls it.
            typeof(serzerPackage).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mPackage, null);
        }

        /// <summary>
        /// Where the package last moved the caret, or null.
        /// </summary>
        public TextPoint Caret { get; private set; }

        /// <summary>
        /// As a click on the command in the Tools menu.
        /// </summary>
        public void Click()
        {
            IMenuCommandService lCommands = (IMenuCommandService)((IServiceProvider)mPackage).GetService(typeof(IMenuCommandService));
            lCommands.FindCommand(SerzerCommand).Invoke();
        }

        private DTE2 Dte(string AName, CodeElements AElements)
        {
            Document lDocument = null;

            if (AName != null)
            {
                TextSelection lSelection = new Stub().Call("MoveToPoint", lArgs => Caret = (TextPoint)lArgs[0]).As<TextSelection>();
                TextDocument lText = new Stub().Get("Selection", lSelection).As<TextDocument>();
                FileCodeModel lModel = AElements == null ? null : new Stub().Get("CodeElements", AElements).As<FileCodeModel>();

                lDocument = new Stub()
                    .Get("Name", AName)
                    .Call("Object", lArgs => (string)lArgs[0] == "TextDocument" ? lText : null)
                    .Get("ProjectItem", new Stub().Get("FileCodeModel", lModel).As<ProjectItem>())
                    .As<Document>();
            }
            return new Stub().Get("ActiveDocument", lDocument).As<DTE2>(typeof(DTE));
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Host lHost = new Host(args.Length > 0 ? args[0] : null);

            lHost.Click();
            if (lHost.Caret != null)
                Console.WriteLine("Caret moved to line {0}, column {1}", lHost.Caret.Line, lHost.Caret.LineCharOffset);
        }
    }
}
