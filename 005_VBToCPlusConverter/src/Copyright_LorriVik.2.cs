/*
 * Enums naming source languages and whether code is original or converted.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;

internal enum CodeLanguage
{
	VBCode,
	CPlusCode,
	JavaCode,
	CSharpCode,
	PythonCode
}
internal enum CodeSide
{
	OriginalCode,
	ConvertedCode
}
