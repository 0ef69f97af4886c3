// Part of the stand-in for Visual Studio: the code model of one C# file, read from its syntax with
// Roslyn, as the EnvDTE elements that serzer walks.
namespace VisualStudio
{
    using System.Collections.Generic;
    using System.Linq;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.CodeAnalysis;
    using Microsoft.CodeAnalysis.CSharp;
    using Microsoft.CodeAnalysis.CSharp.Syntax;

    public sealed class CodeModel
    {
        private readonly SyntaxTree mTree;
        private readonly SemanticModel mModel;

        public CodeModel(string AText)
        {
            mTree = CSharpSyntaxTree.ParseText(AText);
            // The file alone, with the framework's core types, tells a base class from an interface.
            mModel = CSharpCompilation.Create("file", new[] { mTree }, new[] {
                MetadataReference.CreateFromFile(typeof(object).Assembly.Location),
                MetadataReference.CreateFromFile(typeof(System.Uri).Assembly.Location) }).GetSemanticModel(mTree);
        }

        public CodeElements Elements
        {
            get { return Collection(Members(((CompilationUnitSyntax)mTree.GetRoot()).Members)); }
        }

        private IEnumerable<CodeElement> Members(IEnumerable<MemberDeclarationSyntax> ANodes)
        {
            foreach (MemberDeclarationSyntax lNode in ANodes)
            {
                // Only the kinds matched below are listed, and any other member such as an indexer
                // or an operator is dropped, whereas Visual Studio's code model lists those too.
                switch (lNode)
                {
                    case BaseNamespaceDeclarationSyntax lNamespace:
                        yield return Element(lNode, lNamespace.Name.ToString(), vsCMElement.vsCMElementNamespace)
                            .Get("Members", Collection(Members(lNamespace.Members))).As<CodeElement>(typeof(CodeNamespace));
                        break;
                    case ClassDeclarationSyntax lClass:
                        INamedTypeSymbol lSymbol = mModel.GetDeclaredSymbol(lClass);
                        yield return Element(lNode, lClass.Identifier.Text, vsCMElement.vsCMElementClass)
                            .Get("Bases", Collection(new[] { Named(lSymbol.BaseType.Name) }))
                            .Get("ImplementedInterfaces", Collection(lSymbol.Interfaces.Select(lInterface => Named(lInterface.Name))))
                            .Get("Members", Collection(Members(lClass.Members))).As<CodeElement>(typeof(CodeClass));
                        break;
                    case StructDeclarationSyntax lStruct:
                        yield return Element(lNode, lStruct.Identifier.Text, vsCMElement.vsCMElementStruct).As<CodeElement>();
                        break;
                    case InterfaceDeclarationSyntax lInterface:
                        yield return Element(lNode, lInterface.Identifier.Text, vsCMElement.vsCMElementInterface).As<CodeElement>();
                        break;
                    case DelegateDeclarationSyntax lDelegate:
                        yield return Element(lNode, lDelegate.Identifier.Text, vsCMElement.vsCMElementDelegate).As<CodeElement>();
                        break;
                    case EnumDeclarationSyntax lEnum:
                        yield return Element(lNode, lEnum.Identifier.Text, vsCMElement.vsCMElementEnum)
                            .Get("Members", Collection(lEnum.Members.Select(lMember =>
                                Element(lMember, lMember.Identifier.Text, vsCMElement.vsCMElementVariable).As<CodeElement>())))
                            .As<CodeElement>(typeof(CodeEnum));
                        break;
                    case FieldDeclarationSyntax lField:
                        foreach (VariableDeclaratorSyntax lVariable in lField.Declaration.Variables)
                            yield return Element(lNode, lVariable.Identifier.Text, vsCMElement.vsCMElementVariable)
                                .Get("Type", TypeRef(lField.Declaration.Type.ToString())).As<CodeElement>(typeof(CodeVariable));
                        break;
                    case EventFieldDeclarationSyntax lEvents:
                        foreach (VariableDeclaratorSyntax lVariable in lEvents.Declaration.Variables)
                            yield return Element(lNode, lVariable.Identifier.Text, vsCMElement.vsCMElementEvent).As<CodeElement>(typeof(CodeEvent));
                        break;
                    case EventDeclarationSyntax lEvent:
                        yield return Element(lNode, lEvent.Identifier.Text, vsCMElement.vsCMElementEvent).As<CodeElement>(typeof(CodeEvent));
                        break;
                    case MethodDeclarationSyntax lMethod:
                        yield return Function(lMethod, lMethod.Identifier.Text, lMethod.ReturnType.ToString());
                        break;
                    case ConstructorDeclarationSyntax lConstructor:
                        yield return Function(lConstructor, lConstructor.Identifier.Text, "");
                        break;
                    case PropertyDeclarationSyntax lProperty:
                        IEnumerable<SyntaxKind> lAccessors = lProperty.AccessorList == null
                            ? new[] { SyntaxKind.GetAccessorDeclaration }
                            : lProperty.AccessorList.Accessors.Select(lAccessor => lAccessor.Kind());
                        yield return Element(lNode, lProperty.Identifier.Text, vsCMElement.vsCMElementProperty)
                            .Get("Type", TypeRef(lProperty.Type.ToString()))
                            .Get("Getter", lAccessors.Contains(SyntaxKind.GetAccessorDeclaration) ? new Stub().As<CodeFunction>() : null)
                            .Get("Setter", lAccessors.Contains(SyntaxKind.SetAccessorDeclaration) ? new Stub().As<CodeFunction>() : null)
                            .As<CodeElement>(typeof(CodeProperty));
                        break;
                }
            }
        }

        private CodeElement Function(BaseMethodDeclarationSyntax ANode, string AName, string AType)
        {
            return Element(ANode, AName, vsCMElement.vsCMElementFunction)
                .Get("Type", TypeRef(AType))
                .Get("Parameters", Collection(ANode.ParameterList.Parameters.Select(lParameter =>
                    Element(lParameter, lParameter.Identifier.Text, vsCMElement.vsCMElementParameter)
                        .Get("Type", TypeRef(lParameter.Type.ToString())).As<CodeElement>(typeof(CodeParameter)))))
                .As<CodeElement>(typeof(CodeFunction));
        }

        /// <summary>
        /// What every element answers: its name, kind, language, access and where it stands.
        /// </summary>
        private Stub Element(SyntaxNode ANode, string AName, vsCMElement AKind)
        {
            // Every part other than the whole with attributes starts after the attributes here, so
            // a body part gives the header's start, unlike Visual Studio, where each part has its
            // own point.
            return new Stub()
                .Get("Name", AName)
                .Get("Kind", AKind)
                .Get("Language", CodeModelLanguageConstants.vsCMLanguageCSharp)
                .Call("get_Access", lArgs => Access((MemberDeclarationSyntax)ANode))
                .Get("EndPoint", Point(ANode.Span.End))
                // Only the whole element with attributes starts at its first attribute; every
                // other part, such as a method's header, starts after them.
                .Call("GetStartPoint", lArgs => Point((vsCMPart)lArgs[0] == vsCMPart.vsCMPartWholeWithAttributes
                    ? ANode.SpanStart
                    : ANode.ChildNodesAndTokens().First(lChild => !lChild.IsKind(SyntaxKind.AttributeList)).SpanStart));
        }

        /// <summary>
        /// Line and column, counted from 1 as Visual Studio does.
        /// </summary>
        private TextPoint Point(int APosition)
        {
            var lAt = mTree.GetLineSpan(new Microsoft.CodeAnalysis.Text.TextSpan(APosition, 0)).StartLinePosition;
            return new Stub().Get("Line", lAt.Line + 1).Get("LineCharOffset", lAt.Character + 1).As<TextPoint>();
        }

        private static vsCMAccess Access(MemberDeclarationSyntax ANode)
        {
            SyntaxTokenList lModifiers = ANode.Modifiers;
            bool lProtected = lModifiers.Any(SyntaxKind.ProtectedKeyword);

            if (lModifiers.Any(SyntaxKind.PublicKeyword))
                return vsCMAccess.vsCMAccessPublic;
            if (lModifiers.Any(SyntaxKind.InternalKeyword))
                return lProtected ? vsCMAccess.vsCMAccessProjectOrProtected : vsCMAccess.vsCMAccessProject;
            if (lProtected)
                return vsCMAccess.vsCMAccessProtected;
            if (lModifiers.Any(SyntaxKind.PrivateKeyword))
                return vsCMAccess.vsCMAccessPrivate;
            // C#'s defaults: a type outside any type is internal, a member of a type private.
            return ANode.Parent is TypeDeclarationSyntax ? vsCMAccess.vsCMAccessPrivate : vsCMAccess.vsCMAccessProject;
        }

        private static CodeTypeRef TypeRef(string AType)
        {
            return new Stub().Get("AsString", AType).As<CodeTypeRef>();
        }

        private static CodeElement Named(string AName)
        {
            return new Stub().Get("Name", AName).As<CodeElement>();
        }

        private static CodeElements Collection(IEnumerable<CodeElement> AItems)
        {
            // Item takes only a number and GetEnumerator is not answered, so a lookup by name or a
            // foreach throws, unlike the EnvDTE collection, which is enumerable and also accepts a
            // name.
            List<CodeElement> lItems = AItems.ToList();
            // EnvDTE collections count from 1.
            return new Stub().Get("Count", lItems.Count).Call("Item", lArgs => lItems[(int)lArgs[0] - 1]).As<CodeElements>();
        }
    }
}
