/*
 * Declares two enumerations whose members take implicit values from zero.
 */
namespace Serzer2017
{
    /// <summary>
    /// mtUnknown is zero, so it is the default value.
    /// </summary>
    public enum eMemberType { mtUnknown,mtClass,mtEnum,mtEvent,mtEventsDeclaration,mtMethod,mtProperty,mtStruct,mtVar };

	public enum eClassFile { cfCSharp,cfVB,cfOther };
}
