using System;
using System.Collections.Generic;
using System.Text;
using CSToCPPConverter;

namespace CSToCPPConverter
{
	internal abstract class Copyright_LorriVik_g3791
	{
		public string _g3808
		{
			get;
			private set;
		} = "";

		public List<_g3878> _g3813
		{
			get;
			private set;
		} = new List<_g3878>();

		public Stack<string> _g3814
		{
			get;
			private set;
		} = new Stack<string>();

		public List<_g3883> _g3815
		{
			get;
			private set;
		} = new List<_g3883>();

		protected string _g3794
		{
			get;
			private set;
		} = "";

		public string _g3809
		{
			get;
			private set;
		} = "";

		protected string _g3795
		{
			get;
			private set;
		} = "";

		protected string _g3799
		{
			get;
			private set;
		} = "";

		public string _g3812
		{
			get;
			private set;
		} = "";

		protected int _g3792
		{
			get;
			private set;
		}

		public string _g3818
		{
			get;
			private set;
		} = "";

		public string _g3819
		{
			get;
			private set;
		} = "";

		protected int _g3793
		{
			get;
			private set;
		}

		protected string _g3803 = "";
		protected string _g3804 = "";
		protected string _g3805 = "";
		protected string Copyright_LorriVik_g3806 = "";
		public string Copyright_LorriVik_g3821 { get; protected set; } = "";

		public string _g3822 { get; protected set; } = "";

		public int _g3823 { get; protected set; }

		public bool _g3824
		{
			get; protected set;
		}

		public bool _g3825
		{
			get; protected set;
		}

		protected bool Copyright_LorriVik_g3796
		{
			get; private set;
		}

		protected bool _g3800;

		protected bool Copyright_LorriVik_g3801;

		protected bool _g3797
		{
			get; private set;
		}

		protected bool _g3798
		{
			get; private set;
		}

		protected bool _g3802;

		public bool Copyright_LorriVik_g3826
		{
			get; protected set;
		}

		public bool Copyright_LorriVik_g171
		{
			get; private set;
		}

		public List<string> _g3807
		{
			get;
			private set;
		}

		public bool _g3810
		{
			get;
			private set;
		}

		public bool _g484
		{
			get;
			private set;
		}

		public bool Copyright_LorriVik_g3811
		{
			get;
			private set;
		}

		public bool _g485
		{
			get; private set;
		}

		protected bool _g3123;

		public bool Copyright_LorriVik_g3816
		{
			get;
			private set;
		}

		public bool _g3817
		{
			get;
			private set;
		}

		public _g468 Copyright_LorriVik_g416
		{
			get; private set;
		}

		protected string _g3838
		{
			get
			{
				if (_g3123)
				{
					if (App._g27)
					{
						return "nullptr";
					}
					else
					{
						return "null";
					}
				}
				else if (Copyright_LorriVik_g416 != default(_g468))
				{
					return _g1199._g1274(Copyright_LorriVik_g416);
				}
				else
				{
					return _g1199._g1274(_g3819, Copyright_LorriVik_g3821, true);
				}
			}
		}

		public int _g3820
		{
			get; private set;
		}

		public Copyright_LorriVik_g3791 Copyright_LorriVik_g886
		{
			get
			{
				var copy = (Copyright_LorriVik_g3791)MemberwiseClone();
				copy._g3807 = Copyright_LorriVik_g1086.Copyright_LorriVik_g886(_g3807, null);
				copy._g3813 = Copyright_LorriVik_g1086.Copyright_LorriVik_g886(_g3813, c => c.Copyright_LorriVik_g886);
				copy._g3814 = Copyright_LorriVik_g1086.Copyright_LorriVik_g886(_g3814, null);
				copy._g3815 = Copyright_LorriVik_g1086.Copyright_LorriVik_g886(_g3815, c => c.Copyright_LorriVik_g886);
				return copy;
			}
		}

		/// <summary>
		/// Reads the declaration line into flags; the prefix, length and original text are stored
		/// for later output.
		/// </summary>
		protected void _g3827(string line, string originalLine, bool isInterfaceMember, bool isExternal, bool isInModule)
		{
			_g3809 = VBTextHelper._g3968(line);
			_g3820 = _g3809.Length;
			_g3795 = originalLine;
			_g3798 = isInterfaceMember;
			_g3810 = Copyright_LorriVik_g4531._g4594(line);
			if (!_g3810)
			{
				_g3808 = Copyright_LorriVik_g4531.Copyright_LorriVik_g4576(App._g0);
			}
			int firstIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4153 + " ", 0, true);
			_g3800 = firstIndex > -1 && !_g432.Copyright_LorriVik_g451(line, firstIndex, _g430.Round);
			int secondIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4169 + " ", 0, true);
			_g3797 = secondIndex > -1 && !_g432.Copyright_LorriVik_g451(line, secondIndex, _g430.Round);
			if (!_g3800)
			{
				int thirdIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4162 + " ", 0, true);
				Copyright_LorriVik_g3796 = (thirdIndex > -1 && !_g432.Copyright_LorriVik_g451(line, thirdIndex, _g430.Round));
			}
			if (!Copyright_LorriVik_g3796)
			{
				int fourthIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4168 + " ", 0, true);
				Copyright_LorriVik_g3801 = (fourthIndex > -1 && !_g432.Copyright_LorriVik_g451(line, fourthIndex, _g430.Round));
			}
			int fifthIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4185 + " ", 0, true);
			_g485 = (fifthIndex > -1 && !_g432.Copyright_LorriVik_g451(line, fifthIndex, _g430.Round));
			// A member in a module that is neither an interface member nor external gets _g485
			// even without the keyword.
			if (isInModule && !_g485 && !isInterfaceMember && !isExternal)
			{
				_g485 = true;
			}
			// At most one of these three flags ends up true: Function is tested first, then
			// _g4173, then _g4163.
			Copyright_LorriVik_g171 = false;
			_g484 = false;
			Copyright_LorriVik_g3811 = false;
			int sixthIndex = VBTextHelper._g4000(line, VisualBasicKeywords.Function + " ", 0, true);
			if (sixthIndex > -1 && !_g432.Copyright_LorriVik_g451(line, sixthIndex, _g430.Round))
			{
				Copyright_LorriVik_g171 = true;
			}
			else
			{
				int seventhIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4173 + " ", 0, true);
				if (seventhIndex > -1 && !_g432.Copyright_LorriVik_g451(line, seventhIndex, _g430.Round))
				{
					_g484 = true;
				}
				else
				{
					int eighthIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4163 + " ", 0, true);
					if (eighthIndex > -1 && !_g432.Copyright_LorriVik_g451(line, eighthIndex, _g430.Round))
					{
						Copyright_LorriVik_g3811 = true;
					}
				}
			}
		}

		/// <summary>
		/// Copies selected flags to another instance and gives it a new parameter list; _g3807 is
		/// assigned by reference, so both instances share one list.
		/// </summary>
		protected void _g3828(Copyright_LorriVik_g3791 target, string parameterList)
		{
			target.Copyright_LorriVik_g3826 = Copyright_LorriVik_g3826;
			target._g3802 = _g3802;
			target._g3808 = _g3808;
			target.Copyright_LorriVik_g3806 = parameterList;
			// Parameter count is the number of comma-separated pieces, e.g. "a As Integer, b As
			// String" gives 2; an empty list gives 0 without splitting.
			target._g3823 = ((parameterList.Length == 0) ? 0 : VBTextHelper.Copyright_LorriVik_g3996(parameterList, ',', false).Length);
			target._g3824 = _g3824;
			target._g3825 = _g3825;
			target.Copyright_LorriVik_g171 = Copyright_LorriVik_g171;
			target._g3800 = _g3800;
			target._g3797 = _g3797;
			target._g3807 = _g3807;
		}

		public void _g3829(string value) => _g3808 = value;

		public void _g3830(bool value) => _g3810 = value;

		/// <summary>
		/// Sets a flag and stores an index, name and type name together; _g3832 clears only the
		/// flag.
		/// </summary>
		public void Copyright_LorriVik_g3831(int index, string name, string typeName)
		{
			_g3817 = true;
			_g3793 = index;
			_g3799 = name;
			_g3818 = typeName;
		}

		public void _g3832() => _g3817 = false;

		public void _g3833(int index)
		{
			Copyright_LorriVik_g3816 = true;
			_g3792 = index;
		}

		public void _g3834() => Copyright_LorriVik_g3816 = false;

		/// <summary>
		/// Appends return statements at the end of a block.
		/// </summary>
		public void _g3835(_g4909._g4910 block, string indent, StringBuilder output)
		{
			if (_g3794.Length > 0)
			{
				if (!VBTextHelper.Copyright_LorriVik_g3976(block._g4913, 0, "return", true, false, true))
				{
					if (App._g25)
					{
						// With App._g25 set, no trailing semicolon is written.
						output.Append("\r\n" + indent + _g4035._g4047 + "return " + _g3794);
					}
					else
					{
						output.Append("\r\n" + indent + _g4035._g4047 + "return " + _g3794 + ";");
					}
					// Clearing _g4289 stops the second branch below from adding another return
					// after this one.
					if (block._g4929)
					{
						block._g4912._g4289 = false;
					}
				}
				_g3794 = "";
			}
			bool isAsync = false;
			if (block._g4929 && block._g4912._g4289)
			{
				if ((!(App._g14 && isAsync)) || ((_g3819 != "Task") && (_g3819 != "System.Threading.Tasks.Task")))
				{
					Copyright_LorriVik_g2911._g2935(output, _g503.InsertedReturnStatement);
					if (App._g25)
					{
						var returnStatementContents = _g3838;
						// In App._g25 mode a leading "new " is dropped, e.g. "new Foo()" becomes
						// "Foo()".
						if (_g1000.Copyright_LorriVik_g1006(returnStatementContents, "new "))
						{
							returnStatementContents = returnStatementContents.Substring("new ".Length);
						}

						output.Append("\r\n" + indent + _g4035._g4047 + "return " + returnStatementContents);
					}
					else
					{
						output.Append("\r\n" + indent + _g4035._g4047 + "return " + _g3838 + ";");
					}
					// Both flags are cleared so a later call on the same block adds nothing.
					block._g4929 = false;
					block._g4912._g4289 = false;
				}
			}
		}

		public void Copyright_LorriVik_g3836(List<string> lines, int lineIndex, ref int insertIndex)
		{
			_g3794 = "";
			_g3812 = "";
			if (Copyright_LorriVik_g4531.Copyright_LorriVik_g4551(lines, _g3808, lineIndex + 1, _g484))
			{
				_g3794 = "temp" + _g3808.TrimStart('@');
				_g3812 = BuildReturnVariableDeclaration(_g3794);
				// For _g484 the declaration is only kept in _g3812; otherwise it goes in after
				// insertIndex, which is advanced first so the caller's index points at the
				// inserted line.
				if (!_g484)
				{
					insertIndex++;
					lines.Insert(insertIndex, _g3812);
				}
			}
		}

		/// <summary>
		/// Builds a Dim line with the method's own prefix, e.g. "Dim tempCount" followed by the As
		/// keyword, the stored type parts and, if _g3838 is non-empty, " = " and that value.
		/// </summary>
		private string BuildReturnVariableDeclaration(string variableName) => _g3809 + _g4035._g4047 + "Dim " + variableName + " " + VisualBasicKeywords.Copyright_LorriVik_g4076 + " " + _g3803 + _g3805 + _g3804 + ((_g3838.Length > 0) ? (" = " + _g3838) : "");

		/// <summary>
		/// Keeps the raw type name and the type resolved from it; _g3838 prefers the resolved one.
		/// </summary>
		protected void _g3839(string typeName)
		{
			_g3819 = typeName;
			Copyright_LorriVik_g416 = _g3515._g3590(typeName);
		}

		/// <summary>
		/// Adds empty parentheses to a header that has none, unless _g3802 or _g484 is set.
		/// </summary>
		public void _g3840(ref string line, bool suppressUpdate)
		{
			if (!_g3802 && !_g484)
			{
				int asIndex = VBTextHelper._g3999(line, " " + VisualBasicKeywords.Copyright_LorriVik_g4076 + " ", 0, false, true);
				// Returns early when a '(' exists and comes before any As clause, since the
				// parameter list is already there.
				if (!(line.IndexOf('(') == -1 || (asIndex > -1 && asIndex < line.IndexOf('('))))
				{
					return;
				}
				// With an As clause and no parentheses, "()" goes right before it, e.g. "Function
				// Foo As Integer" becomes "Function Foo() As Integer"; App._g0 gets the same
				// insert at the same index.
				if (asIndex > -1)
				{
					line = line.Insert(asIndex, "()");
					if (!suppressUpdate)
					{
						App.Copyright_LorriVik_g1(App._g0.Insert(asIndex, "()"));
					}
					return;
				}
				// Without As, "() " goes before the first _g4137 clause, else before _g4139, else
				// at the end of the line.
				int clauseIndex = VBTextHelper._g4000(line, " " + VisualBasicKeywords._g4137, 0, true);
				if (clauseIndex > -1)
				{
					line = line.Insert(clauseIndex, "() ");
				}
				else
				{
					int implementsIndex = VBTextHelper._g4000(line, " " + VisualBasicKeywords._g4139, 0, true);
					if (implementsIndex > -1)
					{
						line = line.Insert(implementsIndex, "() ");
					}
					else
					{
						line += "()";
					}
				}
				if (!suppressUpdate)
				{
					App.Copyright_LorriVik_g1(line);
				}
			}
		}

		/// <summary>
		/// Renames a constructor header: " void new" becomes " " plus the type name, or "def new"
		/// becomes "def __init__" in App._g25 mode.
		/// </summary>
		public void Copyright_LorriVik_g3841(ref string line, out bool typeMissing)
		{
			// With no type name, the line gets _g4035._g4068 or a bare "def __init__(self):", the
			// ConstructorButNoType note is logged, _g3808 is emptied and typeMissing is set.
			if (_g4978._g4759._g3090().Length == 0)
			{
				if (App._g25)
				{
					line = (VBTextHelper._g3968(line) + "def __init__(self):");
				}
				else
				{
					line = VBTextHelper._g3993(line, " void new", " " + _g4035._g4068, false, false, true);
				}
				Copyright_LorriVik_g2911._g2934(_g503.ConstructorButNoType);
				_g3808 = "";
				typeMissing = true;
				return;
			}
			typeMissing = false;
			_g3808 = Copyright_LorriVik_g4531.Copyright_LorriVik_g4576(_g4978._g4759._g3090());
			if (App._g25)
			{
				line = VBTextHelper._g3993(line, "def new", "def __init__", false, false, true);
			}
			else
			{
				line = VBTextHelper._g3993(line, " void new", " " + _g3808, false, false, true);
			}
		}

		/// <summary>
		/// Removes the _g4139 clause from the line and keeps its entries in _g3807, which stays
		/// null when there is no clause.
		/// </summary>
		public void _g3842(ref string line, out bool hasImplements)
		{
			hasImplements = false;
			_g3807 = null;
			int implementsIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4139 + " ", 0, true);
			if (implementsIndex > -1)
			{
				hasImplements = true;
				string[] implementedMembers = VBTextHelper.Copyright_LorriVik_g3996(line.Substring(implementsIndex + VisualBasicKeywords._g4139.Length), ',', false);
				_g3807 = new List<string>();
				for (int i = 0; i < implementedMembers.Length; i++)
				{
					_g3807.Add(implementedMembers[i].Trim());
					int dotIndex = _g3807[i].LastIndexOf('.');
					// An entry without a dot returns at once, leaving the line untrimmed and
					// _g3807 filled only up to that entry.
					if (dotIndex <= -1)
					{
						return;
					}
					string qualifier = _g3807[i].Substring(0, dotIndex);
					int ofIndex = VBTextHelper._g3999(_g3807[i], "(Of ", 0, false, true);
					string typeName;
					int typeArgumentCount;
					// For a generic entry such as "IFoo(Of T).Bar", the "(Of ...)" text is
					// replaced with its converted form, and the type name and argument count are
					// taken from that.
					if (ofIndex > -1)
					{
						int closeIndex = _g432._g440(_g3807[i], ofIndex);
						if (closeIndex <= -1)
						{
							return;
						}
						var typeArguments = _g3807[i].Substring(ofIndex, 1 + closeIndex - ofIndex);
						var convertedArguments = _g2692.Copyright_LorriVik_g2706(typeArguments);
						_g3807[i] = _g1000._g1002(_g3807[i], ofIndex, typeArguments.Length, convertedArguments);
						// The dot index is found again because replacing the argument text can
						// shift it.
						dotIndex = _g3807[i].LastIndexOf('.');
						typeName = _g3807[i].Substring(0, ofIndex).TrimEnd();
						typeArgumentCount = _g2692.Copyright_LorriVik_g2701(convertedArguments);
					}
					else
					{
						typeName = qualifier;
						typeArgumentCount = 0;
					}
					// Only a line with _g4173 and without _g4089 is checked; if _g1474._g133 lists
					// a path that matches the member name, _g4089 is inserted before _g4173.
					if (VBTextHelper._g4000(line, VisualBasicKeywords._g4173, 0, true) > -1 && VBTextHelper._g4000(line, VisualBasicKeywords._g4089, 0, true) == -1)
					{
						List<_g770> list = _g1474._g133(typeName, typeArgumentCount);
						if (list != null)
						{
							string searchCriteria = _g3807[i].Substring(dotIndex + 1);
							foreach (_g770 path in list)
							{
								if (path._g777(searchCriteria))
								{
									line = VBTextHelper._g3994(line, VisualBasicKeywords._g4173, VisualBasicKeywords._g4089 + " " + VisualBasicKeywords._g4173, false, true);
									// The insert shifts the clause position, so it is found again
									// before the cut below.
									implementsIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4139 + " ", 0, true);
									break;
								}
							}
						}
					}
				}
				// Cuts the line before the clause and trims trailing spaces.
				line = line.Substring(0, implementsIndex).TrimEnd(' ');
			}
		}

		public void _g3843(ref string line, List<string> lines, int lineIndex, int blockDepth)
		{
			if ((!Copyright_LorriVik_g171 && !Copyright_LorriVik_g3811 && !Copyright_LorriVik_g3816) || (_g3808.Length == 0))
			{
				return;
			}
			string functionName = _g3808;
			if (line.Length < functionName.Length)
			{
				return;
			}
			// For a name accepted by _g2792._g2812, lines containing "from" or "aggregate" are
			// left as they are.
			if (_g2792._g2812(functionName) && (VBTextHelper._g4000(line, "from", 0, false) > -1 || VBTextHelper._g4000(line, "aggregate", 0, false) > -1))
			{
				return;
			}
			int nameIndex = VBTextHelper._g4000(line, functionName, 0, false);
			if (nameIndex <= -1)
			{
				return;
			}
			// An assignment line is checked against the line that _g3222._g3275 finds from the
			// next line; -1 means none, and the name is swapped for the temp name.
			if (line.IndexOf('=') > -1)
			{
				int assignmentContext = _g3222._g3275(lines, lineIndex + 1, true);
				if (assignmentContext == -1)
				{
					line = VBTextHelper._g3994(line, functionName, _g3794, true, false);
					return;
				}
				// A name right after the word "new" is left unchanged.
				if (nameIndex > 0 && _g2720.Copyright_LorriVik_g2726(line, nameIndex - 1) == "new")
				{
					return;
				}
				string assigningValue = lines[assignmentContext].Trim();
				// When the following line passes _g4643._g4668 or starts with _g4102, "name = "
				// becomes "return ".
				if (_g4643._g4668(assigningValue, blockDepth > 0) || VBTextHelper.Copyright_LorriVik_g3976(assigningValue, 0, VisualBasicKeywords._g4102, false, false, true))
				{
					ReplaceNameAssignmentWithReturn(ref line, functionName);
				}
				else if ((VBTextHelper.Copyright_LorriVik_g3976(assigningValue, 0, VisualBasicKeywords._g4124, false, false, true) || VBTextHelper.Copyright_LorriVik_g3976(assigningValue, 0, VisualBasicKeywords.Copyright_LorriVik_g4126, false, false, true) || VBTextHelper.Copyright_LorriVik_g3976(assigningValue, 0, "return " + functionName, false, false, true)) && ReplaceNameAssignmentWithReturn(ref line, functionName))
				{
					lines[assignmentContext] = "ignore";
				}
			}

			if (_g3794.Length <= 0)
			{
				return;
			}

			// The name is swapped for the temp name; if '(' remains, the temp name followed by '('
			// is changed back, so calls with arguments keep the function name, unless the text
			// before the first match is _g4178 or _g4179.
			line = VBTextHelper._g3994(line, functionName, _g3794, true, false);

			if (line.IndexOf('(') <= -1)
			{
				return;
			}

			string prefix = line.Substring(0, nameIndex).Trim();

			if (!(prefix == VisualBasicKeywords._g4178 || prefix == VisualBasicKeywords._g4179))
			{
				line = VBTextHelper._g3993(line, _g3794 + "(", functionName + "(", true, false, false);
			}
		}

		/// <summary>
		/// Returns true only when, after _g3222._g3267, the line starts with "name =" and that text
		/// was replaced with "return ".
		/// </summary>
		private bool ReplaceNameAssignmentWithReturn(ref string line, string functionName)
		{
			if (line.IndexOf('=') > -1)
			{
				_g3222._g3267(ref line, functionName);
				if (VBTextHelper.Copyright_LorriVik_g3976(line, 0, functionName + " =", true, true, true))
				{
					line = line.Replace(functionName + " = ", "return ");
					return true;
				}
			}
			return false;
		}

		public void _g3845(ref string line, string variableName)
		{
			if (_g5099._g4759.Copyright_LorriVik_g3201(variableName, out string firstPart, out string secondPart, out string thirdPart))
			{
				var tuple = new _g3878(variableName, firstPart, secondPart, thirdPart);
				line = _g328._g339(App._g0.TrimEnd(';').Replace("::", "."));
				Copyright_LorriVik_g2911._g2934(_g503.ExceptionVariablesOnlyDeclaredInCatch);
				_g3813.Add(tuple);
			}
		}

		/// <summary>
		/// Exactly one entry is pushed per call, "ignore" when not in a loop or the name is empty;
		/// for "count" the assignment line is "count = countWithinLoop;" after the prefix from the
		/// next line.
		/// </summary>
		public void Copyright_LorriVik_g3846(bool declaredInLoop, string variableName, List<string> lines, int lineIndex, ref string assignmentLine)
		{
			if (declaredInLoop && variableName.Length > 0)
			{
				_g3814.Push(variableName);
				assignmentLine = VBTextHelper._g4024(lines, lineIndex + 1) + variableName + " = " + variableName + "WithinLoop;";
			}
			else
			{
				_g3814.Push("ignore");
			}
		}

		/// <summary>
		/// Renames every stacked name except "ignore", e.g. "count" to "countWithinLoop", from the
		/// top of the stack down.
		/// </summary>
		public void _g3847(ref string line)
		{
			if (_g3814.Count > 0)
			{
				foreach (string item in _g3814)
				{
					if (item.Trim().Length > 0 && item != "ignore")
					{
						line = VBTextHelper._g3994(line, item, item + "WithinLoop", true, true);
					}
				}
			}
		}

		/// <summary>
		/// Records a foreach variable with its first word, any generic part and the collection
		/// text.
		/// </summary>
		public void _g3848(ref string line, string variableName, List<string> lines, int lineIndex, string collectionText, out bool lineReplaced)
		{
			lineReplaced = false;
			string firstWord = _g2720._g2730(line.Trim(), 0);
			string genericPart = "";
			// The generic part is taken only when '<' comes right after the first word, from the
			// first '<' in the line to its match found by _g432._g462.
			if (VBTextHelper._g4015(line.TrimStart(), firstWord.Length) == '<')
			{
				int openIndex = line.IndexOf('<');
				int closeIndex = _g432._g462(line, openIndex);
				if (closeIndex > -1)
				{
					genericPart = line.Substring(openIndex, 1 + closeIndex - openIndex);
				}
			}
			bool usedLater;
			if (IsVariableUsedLater(lines, variableName, lineIndex))
			{
				usedLater = true;
			}
			else
			{
				// When the variable is not used later, the first older entry for the same name is
				// removed and the line is rebuilt from App._g0 and marked replaced; an entry is
				// added in both cases.
				for (int i = 0; i < _g3815.Count; i++)
				{
					if (_g3815[i]._g3888(variableName))
					{
						_g3815.RemoveAt(i);
						break;
					}
				}
				usedLater = false;
				line = _g328._g339(App._g0.TrimEnd(';').Replace("::", "."));
				Copyright_LorriVik_g2911._g2934(_g503.ForEachVariablesOnlyDeclaredInHeader);
				lineReplaced = true;
			}
			var item = new _g3883(variableName, firstWord, genericPart, collectionText, usedLater);
			_g3815.Add(item);
		}

		/// <summary>
		/// Scans the following lines; returns true at the first use of the name while it is not
		/// hidden, and false at a block end reported by _g4643, a "Dim name " line, or the last
		/// line.
		/// </summary>
		private bool IsVariableUsedLater(List<string> lines, string variableName, int lineIndex)
		{
			bool result = true;
			int depth = 0;
			int shadowDepth = 0;
			Stack<string> stack = null;
			for (int i = lineIndex + 1; i < lines.Count; i++)
			{
				string text = lines[i].Trim();
				if (text.Length == 0 || _g1000.Copyright_LorriVik_g1006(text, _g328.Copyright_LorriVik_g331))
				{
					continue;
				}
				_g328._g337(ref text, out string comment);
				if (_g4643._g4668(text, stack != null))
				{
					return false;
				}
				_g4643._g4678(text, ref stack, out bool blockChanged);
				if (_g4643._g4669(text))
				{
					return false;
				}
				// A _g4133 line raises depth and stores it in shadowDepth; if it declares the same
				// name, uses are hidden until that level closes.
				if (VBTextHelper.Copyright_LorriVik_g3976(text, 0, VisualBasicKeywords._g4133, false, false, true))
				{
					depth++;
					shadowDepth = depth;
					if (VBTextHelper.AreEqual(Copyright_LorriVik_g4531._g4595(text), variableName))
					{
						result = false;
					}
				}
				else if (VBTextHelper.Copyright_LorriVik_g3976(text, 0, VisualBasicKeywords._g4132, false, false, true))
				{
					depth++;
				}
				else if (depth > 0 && VBTextHelper.Copyright_LorriVik_g3976(text, 0, VisualBasicKeywords._g4158, false, false, true))
				{
					// Closing the level in shadowDepth makes uses count again.
					if (depth == shadowDepth)
					{
						result = true;
						shadowDepth = 0;
					}
					depth--;
				}
				else
				{
					if (VBTextHelper.Copyright_LorriVik_g3976(text, 0, "Dim " + variableName + " ", false, false, false))
					{
						return false;
					}
					// Uses count only while result is true, so matches inside a block that hides
					// the name are skipped.
					if (result && VBTextHelper._g3999(text, variableName, 0, false, false) > -1)
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Holds one name with its replacements, scope data and options for _g3855.
	/// </summary>
	internal sealed class _g3850
	{
		private readonly string name;
		private readonly string replacement;
		private readonly string alternateReplacement;
		private readonly string scopeName;
		private readonly int scopeIndex;
		private readonly bool referenceSemantics;
		private readonly bool addsParentheses;
		private readonly bool isShared;

		public _g3850(string name, string replacement, string alternateReplacement, string scopeName, int scopeIndex, bool referenceSemantics, bool addsParentheses, bool isShared)
		{
			this.name = name;
			this.replacement = replacement;
			this.alternateReplacement = alternateReplacement;
			this.scopeName = scopeName;
			this.scopeIndex = scopeIndex;
			this.referenceSemantics = referenceSemantics;
			this.addsParentheses = addsParentheses;
			this.isShared = isShared;
		}

		/// <summary>
		/// Steps through each match of name, from one past the last match; it stops at once if
		/// App._g62 is set.
		/// </summary>
		public void _g3855(ref string line, bool inDeclaration, string containerName, bool useAlternateMode)
		{
			int index = -1;
			while ((index = VBTextHelper._g3999(line, name, index + 1, false, false)) > -1)
			{
				if (App._g62)
				{
					break;
				}
				if (!_g2720._g2728(line, index) || !_g2720._g2728(line, index))
				{
					continue;
				}
				string qualifier = _g2835.Copyright_LorriVik_g2846(line, index);
				if (_g2835.Copyright_LorriVik_g2866(Scope.Global, scopeName, scopeIndex, null, false, qualifier, containerName, (Copyright_LorriVik_g466)(useAlternateMode ? 2 : 1), null))
				{
					continue;
				}
				// When _g4604 finds text around the name, only alternateReplacement is applied,
				// and only if it is non-empty.
				if (Copyright_LorriVik_g4531._g4604(line, name, index, out string prefixText, out string suffixText))
				{
					if (alternateReplacement.Length > 0)
					{
						_g2965._g2973(ref line, name, index, suffixText, prefixText, alternateReplacement);
					}
				}
				else
				{
					if (!(replacement.Length > 0))
					{
						continue;
					}
					int nameEnd = index + name.Length;
					// Without addsParentheses, only a match followed by '(' and not by "()" is
					// replaced.
					if (!addsParentheses && (VBTextHelper._g4015(line, nameEnd) != '(' || VBTextHelper.Copyright_LorriVik_g3976(line, nameEnd, "()", true, false, true)))
					{
						continue;
					}
					// A true result from _g2835._g2857 ends the whole loop, not just this match.
					if (_g2835._g2857(line, index, name, qualifier, false, inDeclaration, (Copyright_LorriVik_g466)(useAlternateMode ? 2 : 1), Scope.Global, new MemberMatchOptions(true, false, false, true, -1, -1, false, isShared, false), null, false, false, false, referenceSemantics))
					{
						break;
					}
					// The search goes on from one past this index in the changed line.
					line = _g1000._g1002(line, index, name.Length, replacement);
					if (addsParentheses)
					{
						_g4334._g4424(ref line, out bool changed, replacement, index, referenceSemantics, true, true);
					}
				}
			}
		}
	}
}
