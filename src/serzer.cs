/*
 * Registers a menu command in the IDE. When the command runs, it indexes the active document's
 * code model and lets the user jump to a chosen member. Initialize creates the single instance,
 * whose constructor wires MenuItemCallback to the command. DoSerzer validates the document, clears
 * the shared mCache and calls FillStash, which walks the code elements recursively and adds one
 * cSearchItem per member, with IDs counting up from 1. One frmSearch is reused: it receives the
 * cache and error flag, and its selected ID decides where the caret moves.
 */
namespace Serzer2017
{
    using System;
    using System.Collections;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// Command handler
    /// </summary>
    internal sealed class serzer
    {
        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CommandId = 0x0100;

        /// <summary>
        /// Command menu group (command set GUID).
        /// </summary>
        public static readonly Guid CommandSet = new Guid("928a3e0a-56b6-4d53-9c5f-b6bdcde1f95a");

        /// <summary>
        /// VS Package that provides this command, not null.
        /// </summary>
        private readonly Package package;
        /// <summary>
        /// Reset to true on each run. It is cleared whenever a code element, or a property's access
        /// level, cannot be read. The form shows a marker while it is false.
        /// </summary>
        private bool mErrorFree;
        /// <summary>
        /// Keyed by item ID. IDs are handed out consecutively from 1, so the keys are exactly 1 to
        /// Count.
        /// </summary>
        SortedList mCache = new SortedList();

        /// <summary>
        /// Created once with the command object and shown modally each run, so checkbox and column
        /// settings carry over between runs.
        /// </summary>
        frmSearch mSearchForm = new frmSearch();

        /// <summary>
        /// Initializes a new instance of the <see cref="serzer"/> class.
        /// Adds our command handlers for menu (commands must exist in the command table file)
        /// </summary>
        /// <param name="package">Owner package, not null.</param>
        private serzer(Package package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package");
            }

            this.package = package;

            // If the command service is unavailable, no command is registered and the constructor
            // still succeeds.
            OleMenuCommandService commandService = this.ServiceProvider.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != commandService)
            {
                var menuCommandID = new CommandID(CommandSet, CommandId);
                var menuItem = new MenuCommand(this.MenuItemCallback, menuCommandID);
                commandService.AddCommand(menuItem);
            }
        }

        /// <summary>
        /// Gets the instance of the command.
        /// </summary>
        public static serzer Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the service provider from the owner package.
        /// </summary>
        private IServiceProvider ServiceProvider
        {
            // The owning package itself acts as the service provider.
            get { return this.package; }
        }

        /// <summary>
        /// Initializes the singleton instance of the command.
        /// </summary>
        /// <param name="package">Owner package, not null.</param>
        public static void Initialize(Package package)
        {
            // Must be called, with a non-null package, before Instance is used.
            Instance = new serzer(package);
        }

        /// <summary>
        /// This function is the callback used to execute the command when the menu item is clicked.
        /// See the constructor to see how the menu item is associated with this function using
        /// OleMenuCommandService service and MenuCommand class.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            this.DoSerzer();
        }

        public void DoSerzer()
        {
            // The object returned for DTE is cast straight to DTE2.
            DTE2 dte2 = (DTE2)ServiceProvider.GetService(typeof(DTE));

            int anID, lSelected;
            vsCMPart lPart;

            try
            {
                Document doc = dte2.ActiveDocument;

                // Each guard below shows a message and returns, so the cache and form are touched
                // only for a document that exposes a code model.
                if (doc == null)
                {
                    DoMessage("There is no active document available.");
                    return;
                }

                TextDocument lTextDoc;

                try
                {
                    // Documents that are not text may make this call throw or return null. Both
                    // cases are reported, and a throw gets the error icon.
                    lTextDoc = doc.Object("TextDocument") as TextDocument;
                }
                catch
                {
                    DoMessage("This active document is not available as a TextDocument", System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                if (lTextDoc == null)
                {
                    DoMessage("This active document is not available as a TextDocument", System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }

                ProjectItem lProjectItem = doc.ProjectItem;

                if (lProjectItem == null)
                {
                    DoMessage("The active document's project item is not assigned.");
                    return;
                }

                FileCodeModel lFileCodeModel = lProjectItem.FileCodeModel;

                if (lFileCodeModel == null)
                {
                    DoMessage("The project item's FileCodeModel is not assigned.");
                    return;
                }

                CodeElements lCodeElements = lFileCodeModel.CodeElements;

                if (lCodeElements == null)
                {
                    DoMessage("The FileCodeModel does not have any code elements.");
                    return;
                }

                // IDs restart at 1 on every run, so they match the freshly cleared cache.
                mCache.Clear();

                anID = 1;
                mErrorFree = true;

                // FillStash advances anID once per added item, so afterwards anID is one more than
                // the item count.
                FillStash(mCache, lCodeElements, ref anID);

                // A file with no indexable members ends here silently, without a dialog.
                if (mCache.Count == 0)
                {
                    return;
                }

                mSearchForm.SearchCache = mCache;
                mSearchForm.ErrorFree = mErrorFree;
                mSearchForm.Init();
                // The title is set after Init so the dialog shows the document's name.
                mSearchForm.Text = doc.Name;

                if (mSearchForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                lSelected = mSearchForm.SelectedID;

                // SelectedID is -1 when nothing is selected. Any value from 1 to Count is a real
                // key, because IDs are consecutive from 1.
                if (lSelected < 1 || lSelected > mCache.Count)
                    return;

                cSearchItem lItem = mCache[lSelected] as cSearchItem;
                eMemberType lType = lItem.mMemberType;

                // Methods are reached at their header. Other members are reached at their start,
                // including attributes.
                if (lType == eMemberType.mtMethod)
                {
                    lPart = vsCMPart.vsCMPartHeader;
                }
                else
                {
                    lPart = vsCMPart.vsCMPartWholeWithAttributes;
                }

                // Both moves pass false, so neither one extends a selection, and the caret ends at
                // the member's start point.
                lTextDoc.Selection.MoveToPoint(lItem.ce.EndPoint, false); // deselect
                lTextDoc.Selection.MoveToPoint(lItem.ce.GetStartPoint(lPart), false); // move to start of member
            }
            catch (Exception ex)
            {
                // Any failure during the run is reported in a message box here instead of
                // propagating out of the command handler.
                DoMessage("An unanticipated error has occured :(\n\nThe error was "+ex.Message, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public void DoMessage(string s)
        {
            // The short overload always uses the information icon.
            DoMessage(s,System.Windows.Forms.MessageBoxIcon.Information);
        }

        public void DoMessage(string s,System.Windows.Forms.MessageBoxIcon anIcon)
        {
            System.Windows.Forms.MessageBox.Show(s,"serzer 2017",
                                                    System.Windows.Forms.MessageBoxButtons.OK,anIcon);
        }

        /// <summary>
        /// Walks a code-element collection, 1-based as the code-model API indexes it. It adds one
        /// cache item per class, enum, variable, function, property, event and events declaration.
        /// Namespaces and classes recurse into their members. Interfaces, delegates, attributes,
        /// parameters and any kind without a case are skipped together with their members. A
        /// failure on one element clears mErrorFree and moves on to the next element.
        /// </summary>
        public void FillStash(SortedList ACache, CodeElements ces, ref int anID)
        {
            CodeElement     lCE;
            CodeEnum        lEnum;
            CodeVariable    lVar;
            CodeFunction    lFunc;
            CodeClass       lClass;
            CodeEvent       lEvent;
            CodeParameter   lParameter;
            CodeProperty    lProperty;

            string  lBase;
            cSearchItem      lsi;

            string  lParams, lParamNames;
            string lDescriptor;

            int     i,j;

            lParams = "";
            lParamNames = "";

            for (i = 1;  i <= ces.Count; i++)
            {
                lCE = ces.Item(i);

                // Each element has its own try block, so one unreadable element does not stop the
                // rest of the walk.
                try
                {
                    switch (lCE.Kind)
                    {
                        case vsCMElement.vsCMElementNamespace:
                            FillStash(mCache, ((CodeNamespace)lCE).Members,ref anID);
                        break;
                        case vsCMElement.vsCMElementClass:
                            lClass = (CodeClass) lCE;

                            lBase = "";

                            // Only the first base is kept; it becomes the Type column text.
                            if (lClass.Bases.Count >= 1)
                                lBase = lClass.Bases.Item(1).Name;

                            lDescriptor = "";

                            if (lClass.ImplementedInterfaces.Count >= 1)
                            {
                                // Interfaces are joined into braces. The "{" check stops a leading
                                // comma: two interfaces build "{IA", then "{IA, IB", then "{IA,
                                // IB}". A class with none gets an empty description.
                                lDescriptor = "{";
                                for (j = 1; j <= lClass.ImplementedInterfaces.Count; j++)
                                {
                                    if (lDescriptor!="{")
                                        lDescriptor += ", ";
                                    lDescriptor += lClass.ImplementedInterfaces.Item(j).Name;
                                }
                                lDescriptor += "}";
                            }

							// The class is added before its members, so it gets a lower ID and
							// comes first in cache order.
							lsi = AddSearchableItem(mCache,lCE,ref anID,lDescriptor,eMemberType.mtClass,lClass.Access,lBase);

                            // The element's language decides which class icon the form shows.
                            if ( lCE.Language==CodeModelLanguageConstants.vsCMLanguageCSharp )
                            {
                                lsi.mClassFile = eClassFile.cfCSharp;
                            }
                            else
                                if ( lCE.Language==CodeModelLanguageConstants.vsCMLanguageVB )
                                {
                                    lsi.mClassFile = eClassFile.cfVB;
                                }
                                else
                                {
                                    lsi.mClassFile = eClassFile.cfOther;
                                }

                            FillStash(mCache, lClass.Members,ref anID);
                        break;
                        case vsCMElement.vsCMElementEnum:
                            lEnum = (CodeEnum) lCE;

                            lDescriptor = "";
                            // Enum members are joined as "A, B, C" and wrapped in braces below. An
                            // enum with no members shows "{}".
                            for (j = 1; j <= lEnum.Members.Count; j++ )
                            {
                                if (lDescriptor!="")
                                    lDescriptor += ", ";
                                lDescriptor += lEnum.Members.Item(j).Name;
                            }

                            AddSearchableItem(mCache,lCE,ref anID,"{"+lDescriptor+"}",eMemberType.mtEnum,lEnum.Access,"enum");
                        break;
                        case vsCMElement.vsCMElementVariable:
                            lVar = (CodeVariable) lCE;
                            // The variable's declared type fills the Type column, and it has no
                            // description.
                            AddSearchableItem(mCache,lCE,ref anID,"",eMemberType.mtVar,lVar.Access,lVar.Type.AsString);
                        break;
                        case vsCMElement.vsCMElementFunction:
                            lFunc = (CodeFunction) lCE;

                            lParams = "";
                            lParamNames = "";

                            // Builds two parallel lists. lParams holds types and names ("int a,
                            // string b") and becomes Description. lParamNames holds names only
                            // ("a, b") and becomes AlternateDescription. The form's parameter-type
                            // box switches between them.
                            for (j = 1; j <= lFunc.Parameters.Count; j++)
                            {
                                lParameter = (CodeParameter) lFunc.Parameters.Item(j);

                                if (lParams != "")
                                    lParams += ", ";

                                if (lParamNames != "")
                                    lParamNames += ", ";

                                lParams = lParams + lParameter.Type.AsString + " "+ lParameter.Name;
                                lParamNames += lParameter.Name;
                            }

                            AddSearchableItem (mCache, lCE, ref anID,
                                                "("+lParams+")",
                                                eMemberType.mtMethod, 
                                                lFunc.Access, 
                                                lFunc.Type.AsString, 
                                                "("+lParamNames+")");
                        break;
                        case vsCMElement.vsCMElementProperty:
                            lProperty = (CodeProperty) lCE;

                            lDescriptor = "";
                            // Produces "get, set", "get" or "set" depending on which accessors
                            // exist, and an empty string when there are none.
                            if (lProperty.Getter != null)
                                lDescriptor = "get";

                            if (lProperty.Setter != null)
                            {
                                if (lDescriptor != "")
                                    lDescriptor+= ", ";
                                lDescriptor += "set";
                            }

                            vsCMAccess lReadWriteAccess;
                            string lExtra;

                            // If reading Access throws, the item still gets added. It is given
                            // default access, which shows as an empty label, plus a note in
                            // AlternateDescription, which the form shows for non-methods.
                            try
                            {
                                lReadWriteAccess = lProperty.Access;
                                lExtra = "";
                            }
                            catch
                            {
                                lReadWriteAccess = vsCMAccess.vsCMAccessDefault;
                                lExtra = "(NOTE! COULD NOT DETERMINE ACCESS LEVEL)";
                                mErrorFree = false;
                            }

                            AddSearchableItem(mCache,lCE,ref anID,
                                                "{" + lDescriptor + "}",
                                                eMemberType.mtProperty,
                                                lReadWriteAccess, 
                                                lProperty.Type.AsString,
                                                lExtra);
                        break;
                        case vsCMElement.vsCMElementEvent:
                            lEvent = (CodeEvent) lCE;
                            AddSearchableItem(mCache,lCE,ref anID,"",eMemberType.mtEvent,lEvent.Access);
                        break;
                        case vsCMElement.vsCMElementEventsDeclaration:
                            // Events declarations are added with default access and no type text.
                            AddSearchableItem(mCache,lCE,ref anID,"",eMemberType.mtEventsDeclaration);
                        break;
                        // These kinds are recognised but add no item and are not walked into.
                        case vsCMElement.vsCMElementParameter:
                        break;
                        case vsCMElement.vsCMElementAttribute:
                        break;
                        case vsCMElement.vsCMElementInterface:
                        break;
                        case vsCMElement.vsCMElementDelegate:
                        break;
                    }
                }
                catch (Exception)
                {
                    mErrorFree = false;
                }
            }
        }

        /// <summary>
        /// The shorter overloads fill in default access, an empty type and an empty alternate
        /// description, then chain to the full version.
        /// </summary>
        private cSearchItem AddSearchableItem(SortedList ACache,CodeElement ce, ref int anID,string ADescriptor,eMemberType AMemberType)
        {
            return AddSearchableItem(ACache,ce,ref anID,ADescriptor,AMemberType,vsCMAccess.vsCMAccessDefault);
        }

        private cSearchItem AddSearchableItem(SortedList ACache,CodeElement ce, ref int anID,
                                                string ADescriptor,eMemberType AMemberType,
                                                vsCMAccess AAccess)
        {
            return AddSearchableItem(ACache,ce,ref anID,ADescriptor,AMemberType,AAccess,"");
        }

        private cSearchItem AddSearchableItem(SortedList ACache,CodeElement ce, ref int anID,
                                                string ADescriptor,eMemberType AMemberType,
                                                vsCMAccess AAccess, string AType)
        {
            return AddSearchableItem(ACache,ce,ref anID,ADescriptor,AMemberType,AAccess,AType,"");
        }

        private cSearchItem AddSearchableItem(SortedList ACache,CodeElement ce, ref int anID,
                                                string ADescriptor,eMemberType AMemberType,
                                                vsCMAccess AAccess, string AType, string AAlternateDescription)
        {
            // SearchText is set from the same name as DisplaySearchText; its setter stores it in
            // lowercase.
            cSearchItem lsi = new cSearchItem();

            lsi.DisplaySearchText   = ce.Name;
            lsi.SearchText          = ce.Name;
            lsi.Description         = ADescriptor;
            lsi.AlternateDescription= AAlternateDescription;
            lsi.mMemberType         = AMemberType;
            lsi.ce                  = ce;
            lsi.ID                  = anID;
            lsi.mAccess             = AAccess;
            lsi.mType               = AType;

            // Incremented after the ID is taken, so the caller's counter always names the next
            // free key.
            anID = anID + 1;

            // Keys never repeat because every add advances the shared counter, so SortedList.Add,
            // which rejects duplicate keys, does not fail here.
            ACache.Add(lsi.ID,lsi);

            return lsi;
        }

        /// <summary>
        /// Prefers the assembly's file-version attribute and falls back to the assembly version.
        /// Returns an empty string if reflection throws.
        /// </summary>
        public static string GetVersion() 
        { 
            try
            { 
                object[] attrs = typeof(serzer).Assembly.GetCustomAttributes(typeof (System.Reflection.AssemblyFileVersionAttribute), false); 
                if(attrs.Length > 0) return ((System.Reflection.AssemblyFileVersionAttribute) attrs[0]).Version; 
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); 
            } 
            catch { } 
            return ""; 
        }
    }
}
