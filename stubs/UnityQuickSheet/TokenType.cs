// Stand-in for the QuickSheet plug-in's token type (not available here): Token.cs only names the type, so it has no values.
namespace UnityQuickSheet
{
	public enum TokenType
	{
	}
}
