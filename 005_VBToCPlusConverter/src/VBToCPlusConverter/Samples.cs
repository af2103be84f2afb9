using System;

namespace VBToCPlusConverter
{
    static class Samples
    {
        public static void GetSource(string sampleStringValue, out string source, bool headerFilesOnly)
        {
            source = "";
            Sample sample;
            if (!Enum.TryParse(sampleStringValue, out sample))
            {
                return;
            }
            switch (sample)
            {
                case Sample.ArrayBasic:
                    {
                        source = ArrayBasicSource();
                        break;
                    }
                case Sample.ArrayBoundQueries:
                    {
                        source = ArrayBoundQueriesSource();
                        break;
                    }
                case Sample.ArrayReDim:
                    {
                        source = ArrayReDimSource();
                        break;
                    }
                case Sample.AssignmentVsEquality:
                    {
                        source = AssignmentVsEqualitySource();
                        break;
                    }
                case Sample.AttributesSample:
                    {
                        source = AttributesSource();
                        break;
                    }
                case Sample.ClassLevelDeclarations:
                    {
                        source = ClassDeclarationsSource();
                        break;
                    }
                case Sample.Collections:
                    {
                        source = CollectionsSource();
                        break;
                    }
                case Sample.ConditionalCompilation:
                    {
                        source = ConditionalCompilationSource();
                        break;
                    }
                case Sample.Enums:
                    {
                        source = EnumsSource();
                        break;
                    }
                case Sample.EventsAndDelegates:
                    {
                        source = EventsAndDelegatesSource();
                        break;
                    }
                case Sample.ForLoops:
                    {
                        source = ForLoopsSource();
                        break;
                    }
                case Sample.FunctionReturnStatements:
                    {
                        source = FunctionReturnStatementsSource();
                        break;
                    }
                case Sample.GarbageInput:
                    {
                        source = GarbageInputSource();
                        break;
                    }
                case Sample.GenericClasses:
                    {
                        source = GenericClassesSource();
                        break;
                    }
                case Sample.GenericMethods:
                    {
                        source = GenericMethodsSource();
                        break;
                    }
                case Sample.IfElse:
                    {
                        source = IfElseSource();
                        break;
                    }
                case Sample.IIf:
                    {
                        source = IIfSource();
                        break;
                    }
                case Sample.InheritanceKeywords:
                    {
                        source = InheritanceKeywordsSource();
                        break;
                    }
                case Sample.Interfaces:
                    {
                        source = InterfacesSource();
                        break;
                    }
                case Sample.LineContinuations:
                    {
                        source = LineContinuationsSource();
                        break;
                    }
                case Sample.LocalDeclarations:
                    {
                        source = LocalDeclarationsSource();
                        break;
                    }
                case Sample.Locking:
                    {
                        source = LockingSource();
                        break;
                    }
                case Sample.LogicalExpressions:
                    {
                        source = LogicalExpressionsSource();
                        break;
                    }
                case Sample.ModulePrefixing:
                    {
                        source = ModulePrefixingSource();
                        break;
                    }
                case Sample.MultiStatementLines:
                    {
                        source = MultiStatementLinesSource();
                        break;
                    }
                case Sample.NamedArguments:
                    {
                        source = NamedArgumentsSource();
                        break;
                    }
                case Sample.OperatorOverloading:
                    {
                        source = OperatorOverloadingSource();
                        break;
                    }
                case Sample.OptionalParameters:
                    {
                        source = OptionalParametersSource();
                        break;
                    }
                case Sample.ParameterizedPropertiesSample:
                    {
                        source = ParameterizedPropertiesSource();
                        break;
                    }
                case Sample.Properties:
                    {
                        source = PropertiesSource();
                        break;
                    }
                case Sample.SelectCaseSample:
                    {
                        source = SelectCaseSource();
                        break;
                    }
                case Sample.StringFunctions:
                    {
                        source = StringFunctionsSource();
                        break;
                    }
                case Sample.StringLiterals:
                    {
                        source = StringLiteralsSource();
                        break;
                    }
                case Sample.TryCatchFinally:
                    {
                        source = TryCatchFinallySource();
                        break;
                    }
                case Sample.TypeCasting:
                    {
                        source = TypeCastingSource();
                        break;
                    }
                case Sample.UnmanagedDLLAccess:
                    {
                        source = UnmanagedDLLAccessSource();
                        break;
                    }
                case Sample.WhileLoops:
                    {
                        source = WhileLoopsSource();
                        break;
                    }
            }
        }
        private static string GenericMethodsSource()
        {
            return @"Public Class Comparer
  Shared Function Compare(Of T)(ByVal Arg1 As T, Arg2 As T) As Short
    If Arg1.Ordinal = Arg2.Ordinal Then
      Return 0
    ElseIf Arg1.Ordinal < Arg2.Ordinal Then
      Return -1
    Else
      Return 1
    End If
  End Function
  Shared Function Compare(Of T1, T2)(ByVal Arg1 As T1, Arg2 As T2) As Short
    If Arg1.Ordinal = Arg2.Ordinal Then
      Return 0
    ElseIf Arg1.Ordinal < Arg2.Ordinal Then
      Return -1
    Else
      Return 1
    End If
  End Function
End Class

Public Class TestCompare
  Sub Test()
    Dim X As Short
    X = Comparer.Compare(Of Integer)(10, 20)
    X = Comparer.Compare(Of Integer, Date)(10, #1/1/2005#)
  End Sub
End Class";
        }
        private static string GenericClassesSource()
        {
            return @"Public Class GenericServer1 (Of SomeType)
End Class
Public Class GenericServer2 (Of SomeType As SomeBase)
End Class
Public Class GenericServer3 (Of SomeType As SomeBase, SomeOtherType)
End Class
Public Class GenericServer4 (Of SomeType As New)
End Class
Public Class GenericServer5 (Of SomeType As {Base1, Base2})
End Class
Public Class GenericServer6 (Of SomeType As {Base1, Base2}, SomeOtherType As New)
End Class
Public Class GenericServer7 (Of SomeType, SomeOtherType)
End Class
Public Class GenericServer8 (Of SomeType As {Base1, Base2}, SomeOtherType As {Base3, New})
End Class

Public Class GenericInstantiator
  Private GenericVariable1 As GenericServer1(Of Short) = New GenericServer1(Of Short)
  Private GenericVariable2 As New GenericServer2(Of TypeInheritingSomeBase)
  Private GenericVariable3 As GenericServer3(Of TypeInheritingSomeBase, Short)
End Class";
        }
        private static string OperatorOverloadingSource()
        {
            return @"Public Shared Operator Not(ByVal X As SomeType) As Boolean
  Return Not X.SomeBoolean
End Operator
Public Shared Operator Mod(ByVal X As SomeType, ByVal Y As Short) As Long
  Return X.Value Mod Y
End Operator
Public Shared Operator And(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.SomeInt And Y.SomeInt
End Operator
Public Shared Operator Or(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.SomeInt Or Y.SomeInt
End Operator
Public Shared Operator Xor(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.SomeInt Xor Y.SomeInt
End Operator
Public Shared Operator +(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value + Y.Value
End Operator
Public Shared Operator -(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value - Y.Value
End Operator
Public Shared Operator *(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value * Y.Value
End Operator
Public Shared Operator /(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value / Y.Value
End Operator
Public Shared Operator &(ByVal X As SomeType, ByVal Y As SomeType) As String
  Return X.ToString() & Y.ToString()
End Operator
Public Shared Operator =(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value = Y.Value
End Operator
Public Shared Operator <>(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value <> Y.Value
End Operator
Public Shared Operator <(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value < Y.Value
End Operator
Public Shared Operator <=(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value <= Y.Value
End Operator
Public Shared Operator >(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value > Y.Value
End Operator
Public Shared Operator >=(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value >= Y.Value
End Operator
Public Shared Operator <<(ByVal X As SomeType) As SomeType
  '...
End Operator
Public Shared Operator >>(ByVal X As SomeType) As SomeType
  '...
End Operator";
        }
        private static string ParameterizedPropertiesSource()
        {
            return @"Public Property ParameterizedPropertyOne(ByVal i As Integer) As Integer
  Get
    Return y
  End Get
  Set
    y = value
  End Set
End Property
Public ReadOnly Property ParameterizedPropertyTwo(ByVal i As Integer) As Integer
  Get
    Return y
  End Get
End Property
Public WriteOnly Property ParameterizedPropertyThree(ByVal i As Integer) As Integer
  Set (ByVal ThisValue As Integer)
    y = ThisValue
  End Set
End Property

Public Sub CallProperties()
  x = ParameterizedPropertyOne(1)
  ParameterizedPropertyOne(1) = x
  x = ParameterizedPropertyTwo(1)
  ParameterizedPropertyThree(1) = x
End Sub";
        }
        private static string ConditionalCompilationSource()
        {
            return @"#Const TEST1 = True
#Const TEST2 = 2

#If x

#ElseIf y 'version 1 of '#ElseIf'

#Else

#EndIf

#If x Then

#ElseIf y Then 'version 2 of '#ElseIf'

#Else If Not y Then 'version 3 of '#ElseIf'

#Else

#End If";
        }
        private static string StringLiteralsSource()
        {
            return @"Dim sTest As String

'assign """" to sTest:
sTest = """"""""""""

'assign ""f"" to sTest:
sTest = """"""f""""""

'assign b ""a"" to sTest:
sTest = ""b """"a""""""

'assign ""a"" b to sTest:
sTest = """"""a"""" b""

'try string literals within method calls:
msgbox(""""""a"""" """""""" "" & """""""")
msgbox(""""""a"""""" & """""""")

'C++ string literals:
sTest = ""\""
sTest = ""\\""
sTest = ""one\two\three""";
        }
        private static string TypeCastingSource()
        {
            return @"x = CBool(y)
x = CInt ( CDbl ( z - 1 ) )
x = CUInt(z)
x = CDec(34.3)
x = CShort(34) + CShort(43)
x = CUShort(34)
x = CLng(344)
x = CULng(344)
x = CSng(34.44)
x = CChar(y)
x = CStr(y) & CStr(z)
x = CDate(y)
x = CByte(y)
x = CSByte(y)
x = CObj(y)
x = CType(y(1, 2), Integer)
x = CType(z, ULong)";
        }
        private static string NamedArgumentsSource()
        {
            return @"Private Sub xx(a As Integer, b As Short, Optional c As Long = 0)
End Sub
Private Sub yy()
	xx (1, 2)
	xx (1, b := 2)
	xx (a := 1, b := 2)
	xx (b := 2, a := 1)

	xx (1, 2, 3)
	xx (1, 2, c := 3)
	xx (1, b := 2, c := 3)
	xx (a := 1, b := 2, c := 3)
	xx (a := 1, c := 3, b := 2)
	xx (b := 2, a := 1, c := 3)
	xx (b := 2, c := 3, a := 1)
	xx (c := 3, a := 1, b := 2)
	xx (c := 3, b := 2, a := 1)
End Sub";
        }
        private static string PropertiesSource()
        {
            return @"Property Prop() As Integer
	Get
		Return 2
	End Get
	Set (ByVal var As Integer)
		z = var
	End Set
End Property

Public Class ClassWithIndexer
	Private x() As Integer
	Public Default ReadOnly Property Item(ByVal index As Integer) As Integer
		Get
			Return x(index)
		End Get
	End Property
End Class
Public Class UsingIndexerClass
	Public Sub UsingItem()
		Dim y As New ClassWithIndexer
		Dim z As Integer = y(3)
		Dim w As Integer = y.item(3)
	End sub
End Class";
        }
        private static string GarbageInputSource()
        {
            return @"function   x%  (  y)
  diM  a,b  as  object : dim   c  as   boolean
  'ancient VB1-era type specifiers:
  Dim d%
  Dim e$

  REM ancient VB comment format
  iF  c _
         THEN
    exit function
  END  if

end    FUNCTION";
        }
        private static string InheritanceKeywordsSource()
        {
            return @"Public MustInherit Class A
	Protected MustOverride Sub Method()
	Public MustOverride ReadOnly Property Prop() As Integer
End Class

Public NotInheritable Class B : Inherits A
	Protected Overrides Sub Method()
	End Sub
	Public Overrides ReadOnly Property Prop() As Integer
		Get
			Return 1
		End Get 
	End Property
End Class

Public Class C
	Inherits A

	Protected Overrides NotOverridable Sub Method()
	End Sub
	Public Overrides ReadOnly NotOverridable Property Prop() As Integer
		Get
			Return 2
		End Get 
	End Property
End Class";
        }
        private static string HiddenDatePartSource()
        {
            return @"Public Sub TestDatePart()
  Dim t As Date = Now
  Dim x As Integer
  x = DatePart(DateInterval.Day, t)
  x = DatePart(DateInterval.Day, t, _
		FirstDayOfWeek.Sunday)
  x = DatePart(DateInterval.Day, t, _
		FirstDayOfWeek.Sunday, _
		FirstWeekOfYear.Jan1)
End Sub";
        }
        private static string HiddenInStrSource()
        {
            return @"Public Sub TestInStr()
  Dim x As Integer
  Dim a, b As String
  x = InStr(a, b)
  x = InStr(a, b, CompareMethod.Binary)
  x = InStr(2, a, b)
  x = InStrRev(a, b)
  x = InStrRev(a, b, -1)
  x = InStrRev(a, b, a.Length)
  x = InStrRev(a, b, a.Length, CompareMethod.Binary)
End Sub";
        }
        private static string ModulePrefixingSource()
        {
            return @"Module ModuleTest
	Public Enum ModuleEnum
		ValueOne
		ValueTwo
	End Enum

	Public Structure ModuleStructure
		Public x As Integer
	End Structure

	Public Const ModuleConstant As Long = 100
	Public ModuleVariable As Short
	
	Public Sub ModuleMethod()
	End Sub
End Module";
        }
        private static string OptionalParametersSource()
        {
            return @"Public Sub SubOne(ByVal x As Single, _
	Optional ByRef y As Integer = 1, _
	Optional ByVal z As Long = 2)
End Sub

Public Sub SubTwo(Optional ByRef x As Single = 3.1, _
	Optional ByVal y As Integer = 4)
End Sub

Public Function SubThree(Optional ByRef x As Single = 5.1, _
	Optional ByVal y() As Integer = Nothing) As Integer
End Function

Private Sub SubFour()

	Dim a As Single = 1.1
	Dim b As Integer = 2
	Dim c As Long = 3

	SubOne(a, b, c)
	SubOne(a, b)
	SubOne(a)

	SubTwo(a, b)
	SubTwo(, b)
	SubTwo(a)
	SubTwo(,)

	Dim i As Integer
	Dim d() As Integer
	i = SubThree(a, d)
	i = SubThree(, d)
	i = SubThree(a)
	i = SubThree(,)

End Sub";
        }
        private static string MultiStatementLinesSource()
        {
            return @"Public Sub MultiStatements()
  Dim i As Integer : Dim y As Integer
  i = i + y : y = i + y
End Sub";
        }
        private static string HiddenAssemblyInfoFileSource()
        {
            return @"Imports System.Reflection
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices

' General Information about an assembly is controlled through the following
' set of attributes. Change these attribute values to modify the information

<Assembly: AssemblyTitle("""")>
<Assembly: AssemblyDescription("""")>";
        }
        private static string AssignmentVsEqualitySource()
        {
            return @"Private Sub w(ByVal x As Boolean, ByVal i As Integer)
End Sub

Private Sub Test()
  Dim a, b, c As Boolean
  Dim i As Integer

  a = (b = c)

  If a = b Then
    For i = 1 To 10
      w(b = c, i)
    Next
  End If
End Sub";
        }
        private static string TryCatchFinallySource()
        {
            return @"Private Sub aa()
	Try
		'...
		Exit Try
	Catch x As System.Exception
		'...
	Catch y As Someexception When z = 1
		'...
	Finally
		'...
	End Try
End Sub";
        }
        private static string FunctionReturnStatementsSource()
        {
            return @"'Common VB6-style case (assigning to method name at end of method code):
Function Typical() As Short
	Typical = 2
End Function

'Another common VB6-style case (assigning to method name before end of method code):
Function Typical() As Short
	Typical = 2
	OtherCode()
End Function

ReadOnly Property PropertyReturningString() As String
	Get
		Dim expression As String

		'Case A - using method name as a temp variable:
		PropertyReturningString = expression

		'Case B - using method name as a temp variable
		'but exiting immediately:
		PropertyReturningString = expression
		Exit Property

		'Case C - good programming practice:
		Return expression

		'Case D - using method name as a temp variable
		'but ending immediately:
		PropertyReturningString = expression

	End Get
End Property

Function FunctionReturningString() As String

	Dim expression As String

	'bad practice - returning without specifying the return value:
	Exit Function

	'Case A - good programming practice:
	Return expression

	'Case B - using method name as a temp variable:
	FunctionReturningString = expression

	'Case C - using method name as a temp variable
	'but exiting immediately:
	FunctionReturningString=expression
	Exit Function

End Function";
        }
        private static string LineContinuationsSource()
        {
            return @"Private x _
	As Integer

Friend Sub w()

	Dim t, c _
		As Boolean

	If t And _
		c _
		Then
		MsgBox(""t and c"")
	End _
		If

End Sub";
        }
        private static string ArrayReDimSource()
        {
            return @"Private w(2, 3) As Boolean
Private Const a As Integer = 1
Private Const b As Integer = 1

Private Sub aa()
  Dim x(2) As Integer
  Dim e As Integer = 3

  ReDim  x ( e)

  ReDim Preserve x(3)

  ReDim Preserve w(a, b)

  ReDim x(UBound(x) + 1)

  Erase x

End Sub";
        }
        private static string StringFunctionsSource()
        {
            return @"Friend Sub TestSub()
	Dim x As Integer
	Dim y, z1, z2, z3, z4 As String
	y = LCase(y)
	y = Left(y, 2)
	y = LTrim(y)
	y = Mid(y, 3, 2)
	y = Mid(y, 3)
	y = Replace(y, z1, z2)
	y = Right(y, 2)
	y = RTrim(y)
	y = Trim(y)
	y = UCase(y)
	x = InStr(y, z1)
End Sub";
        }
        private static string SelectCaseSource()
        {
            return @"Select Case z
Case 1
	caseonelogic()
Case 2
	casetwologic()
Case 3, 4
	casethreeandfourlogic()
Case Is = 5
	casefivelogic()
Case Else
	defaultlogic()
End Select

Select Case x
Case 1 To 2
	'...
Case Is > 3,Is < 5, Is = 6, Is <> 7
	'...
Case 8, 9, 10
	'...
Case 11
	'...
Case 12, 13 To 14, Is >= 15, 16
	'...
Case Else
	'...
End Select

Select Case x
Case 1
	caseonelogic()
Case 2
	Select Case y
	Case y1
		y1logic()
	Case y2
		y2logic()
	Case Else
		defaultlogic()
	End Select
Case 3
	casethreelogic()
End Select";
        }
        private static string AttributesSource()
        {
            return @"<Serializable()> _
Public MustInherit Class CoreObject

  <NonSerialized()>Private miTestInt As Integer

  <DebuggerHidden()> Public Sub Mask1()
  End Sub

  <Obsolete()> _
  Public Sub Mask2()
  End Sub

  Public Function TestReturnValueAttribute() As <ReturnAttribute> Integer
  End Function

  Public Sub TestParameterAttribute(<xyz> ByVal x As Integer)
  End Sub

End Class";
        }
        private static string EventsAndDelegatesSource()
        {
            return @"Public Class DelegateServer
	Public Event DoubleClick(ByVal member As MemberNode)
	Public Event PageRefresh(sender As Object, e As System.EventArgs)
End Class

Public Class DelegateClient
	Private WithEvents x As DelegateServer

	Private Sub z1(ByVal member As MemberNode) Handles x.DoubleClick
	End Sub
	
	Private Sub z2(sender As Object, e As System.EventArgs) Handles x.PageRefresh
	End Sub
End Class

''''''''''''''''''''''''''''''''''''

Public Class Test

	Public Delegate Function TestDelegate(ByVal y As Integer) As String

	Private Sub abc(td As TestDelegate)
		'...
	End Sub

	Private ControlA As SomeControl
	Private ControlB As SomeControl
	Private Sub xyz()

		Dim zz As TestDelegate
		zz = AddressOf SomeMethod
		abc(zz)
		abc(AddressOf SomeMethod)

		AddHandler ControlA.Click, New ControlA.SomeEventHandler(AddressOf ControlA_Click)
		'have option in VB of not specifying the event delegate - we'll infer it:
		AddHandler ControlB.Click, AddressOf ControlB_Click

	End Sub

	Private Sub ControlA_Click(sender As Object, e As ControlA.SomeEventArgs)
	End Sub
	Private Sub ControlB_Click(sender As Object, e As ControlB.SomeEventArgs)
	End Sub

End Class";
        }
        private static string UnmanagedDLLAccessSource()
        {
            return @"'Older VB style:
Private Declare Function A Lib ""kernel32"" Alias ""AA""(ByRef x As String, ByRef y As String, ByRef z As String) As Integer
Private Declare Auto Function B Lib ""kernel32"" Alias ""BB""(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String) As Integer
Private Declare Sub C Lib ""kernel32"" Alias ""CC""(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String)

'Newer VB style:
<System.Runtime.InteropServices.DllImport(""kernel32"", EntryPoint:=""DD"", ExactSpelling:=False, CharSet:=System.Runtime.InteropServices.CharSet.Unicode, SetLastError:=True)> _
Private Shared Sub D(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String)
End Sub
<System.Runtime.InteropServices.DllImport(""kernel32"", EntryPoint:=""E"", ExactSpelling:=False, CharSet:=System.Runtime.InteropServices.CharSet.Ansi, SetLastError:=True)> _
Private Shared Function E(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String) As Integer
End Function
<System.Runtime.InteropServices.DllImport(""kernel32"", EntryPoint:=""F"", ExactSpelling:=False, CharSet:=System.Runtime.InteropServices.CharSet.Ansi, SetLastError:=True)> _
Private Shared Function F(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String) As Integer()
End Function";
        }
        private static string IIfSource()
        {
            return @"Public Sub IIfTest()
  Dim s1, s2, s3, s4 As String
  Dim b1, b2 As Boolean
  s1 = IIf(b1, s2, s3)
  s1 = IIf(b1, IIf(b2, s2, s3), s4)
  s1 =  IIf ( b1 OrElse b2 ,  s2 ,  s3 )
End Sub";
        }
        private static string IfElseSource()
        {
            return @"If a Then
	'...
ElseIf b Then
	'...
Else
	If c Then
		'...
	End If

	If d Then x = 2

	If e Then Exit Function

	'VB allows omission of 'Then':
	If f
		'...
	End If

	'sloppy coding case:
	Dim x As Integer
	If True Then x = 1 Else If False Then x = 2 Else x = 3
End If";
        }
        private static string InterfacesSource()
        {
            return @"Interface TestInterface
	Event InterfaceEvent As EventHandler
	Sub InterfaceSub()
	Function InterfaceFunction() As Short
	ReadOnly Property InterfaceProperty() As Integer
End Interface

Public Class UseInterface
	Implements TestInterface

	Event InterfaceEvent As EventHandler Implements TestInterface.InterfaceEvent

	Public Sub InterfaceSub() Implements TestInterface.InterfaceSub
	End Sub

	Public Function InterfaceFunction() As Short Implements TestInterface.InterfaceFunction
		Return 1
	End Function

	Public ReadOnly Property InterfaceProperty() As Integer Implements TestInterface.InterfaceProperty
		Get
			Return 2
		End Get
	End Property
End Class";
        }
        private static string LogicalExpressionsSource()
        {
            return @"Private Function M1(ByVal b1 As Boolean, ByVal b2 As Boolean, ByVal b3 As Boolean) As Boolean
  Return True
End Function
Private Function M2(ByVal b1 As Boolean) As Boolean
  Return True
End Function

Private Sub Testing()
  Dim b1, b2, b3 As Boolean
  Dim o1, o2 As Object
  Dim i1 As Integer

  If b1 OrElse b2 Then
  End If
  If b1 AndAlso b2 Then
  End If

  If Not o1 Is Nothing Then
  End If
  If (o1 Is Nothing OrElse Not (True AndAlso False) XOR b1) Then
  End If
  If Not o1 Is Nothing OrElse Not o2 Is Nothing Then
  End If
  If o1 IsNot Nothing Then
  End If

  b1 = M1(b1, b2, Not o1 Is Nothing)
  b1 = M1(b1, Not o1 Is Nothing, b2)
  b1 = M1(Not o1 Is Nothing, b1, b2)
  b1 = Not M1(b1, b2, b3)
  b1 = Not M1(b1, b2, b3) OrElse Not M1(b1, Not b2, b3)
  If Not i1 = 2 Then
  End If
  If Not i1 = 2 + 3 Then
  End If
  b1 = Not b2
  b1 = Not (b2)
  b1 = M1(b1, b2, Not b3)
  b1 = M1(b1, Not b2, b3)
  b1 = M1(Not b1, b2, b3)
  b1 = M2(Not b1)
  b1 = M2(Not M1(b1, b2, o1 Is o2 OrElse Not b1 And b2))
  If o1 Is o2 Then
  End If
End Sub";
        }
        private static string EnumsSource()
        {
            return @"	Public Enum TabSequence As Short
		ATab = 0
		BTab
		CTab
		DTab
		ETab
	End Enum

	Public   Enum  FormMode

		EditMode
		NewMode

		CopyMode

	End Enum";
        }
        private static string ArrayBoundQueriesSource()
        {
            return @"Private Sub z()
  Dim x() As Integer = {1,2}
  Dim y As Integer
  y = UBound(x)
  y = UBound ( x )
  y = LBound (x, 3 )
End Sub";
        }
        private static string ClassDeclarationsSource()
        {
            return @"Public Readonly A1 As Short
Public Shared A2 As Short
Public Shared Readonly A3 As Short
Public Readonly Shared A4 As Short
Public Shared A5, A6 As Short
Friend A7 As Integer = 4
Public Const A8 As Integer = 1
Protected Friend A9 As Double";
        }
        private static string CollectionsSource()
        {
            return @"Class Collections
	Private Sub ListsAndDictionaries()
		Dim myList As New List(Of Integer)()
		myList.Add(1)
		Dim i As Integer = 1
		myList(0) = i
		i = myList(0)

		Dim myDictionary As New Dictionary(Of String, Integer)()
		Dim s As String = ""test""
		myDictionary.Add(s, 1)
		myDictionary(s) = 2
		Dim j As Integer = myDictionary(s)
		j = myDictionary.Count
		Dim b As Boolean = myDictionary.Count = 0
		myDictionary.Remove(s)
	End Sub
End Class";
        }
        private static string LocalDeclarationsSource()
        {
            return @"Private Sub AA()
  Dim A As Short
  Dim B As Integer = 4
  Const C As Integer = 1
  Dim D As Double

  'static local:
  Static E As Integer
End Sub";
        }
        private static string WhileLoopsSource()
        {
            return @"Private Sub LoopTest()
  Dim o1 As Object
  While Not (o1 Is Nothing)
    Continue While
    '...
    Exit While
  End While

  Dim x, y As Integer
  Do While x < y
    '...
    Exit Do
  Loop

  Do
    '...
  Loop While x < y

  Do
    '...
    Exit Do
  Loop Until x > y

  Do Until x = y
    '...
  Loop
End Sub";
        }
        private static string ForLoopsSource()
        {
            return @"Friend Sub LoopTest()
  Dim i As Integer
  For i = 1 To 9
  Next i

  For j As Short = 1 To 9
  Next j

  Dim a, b As Integer
  For i = (a + b) To 0 Step -1
    '...
    Exit For
  Next

  Dim x As Object
  Dim z As Object
  Dim y, w As FooCollection
  For Each x In y
    For Each z In w
      '...
    Next z
  Next x
  
  For Each aa As String In bb
    '...
    Continue For
  Next aa

End Sub";
        }
        private static string LockingSource()
        {
            return @"Public Class FooSync
	Private myInstanceObject As New Object()
	Private Shared myStaticObject As New Object()

	Public Overridable Sub instanceMethod()
		SyncLock Me
			' ...
		End SyncLock

		SyncLock myInstanceObject
			' ...
		End SyncLock
	End Sub

	Public Shared Sub staticMethod()
		SyncLock myStaticObject
			' ...
		End SyncLock
	End Sub
End Class";
        }
        private static string ArrayBasicSource()
        {
            return @"Friend x1(3) As Integer
Public x2(2, 3) As Integer
Private x3()() As Integer

Private Sub A(ByVal p1() As Integer, _
			ByVal p2(,) As Integer, _
			ByVal p3()() As Integer)

  Dim z1(3) As Integer
  Dim z2(2, 3) As Integer
  Dim z3()() As Integer
  Dim z4() As Integer = {1, 2, 3}
  Dim z5 As Integer()() = New Integer(3)() {}

End Sub";
        }
    }
}
