/*
 * Rewrites one converted source line, passed by ref, so that bare references to members of other
 * types get the owning type's name in front. QualifyMembersInDeclaration scans four member lists
 * in a fixed order: module members, then variables, methods and constants. QualifySharedMembers
 * scans methods and variables with stricter filters: locals, member access, declarations,
 * accessibility and a trial resolution. Both share GetQualifier and IsMemberOfCurrentType and read
 * the global ConversionContext, LocalScope and App flags. A cancel request returns at once,
 * leaving any edits made so far in the line.
 */
using System.Collections.Generic;

namespace Velnorix_Fendafen_VB_To_CS
{

internal static class MemberQualifier
{
	/// <summary>
	/// Each of the four passes is skipped when the line itself declares that kind of member, unless
	/// force is set. Within a pass, every member name is searched word by word from the line start,
	/// and matching references are prefixed with the member's TypeName.
	/// </summary>
	public static void QualifyMembersInDeclaration(List<TypeMember> methods, List<TypeMember> variables, List<TypeMember> constants, List<TypeMember> moduleMembers, ref string line, bool force)
	{
		if (App.QualifyModuleMembers && moduleMembers.Count > 0)
		{
			// Module members are handled only when the application option is on and the list is
			// non-empty, so an empty list costs nothing.
			if (force || !DeclarationChecks.DeclaresModuleMember(line))
			{
				for (int index = 0; index < moduleMembers.Count; index++)
				{
					string name = moduleMembers[index].Name;
					int position = -1;
					// The search restarts at position + 1, so each loop step finds the next
					// whole-word occurrence, and -1 ends the loop.
					while ((position = StringUtils.IndexOfWord(line, name, position + 1, false, false)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}

						// The answer depends only on the name and the current type, not on the
						// position, so a hit here abandons every remaining occurrence of this
						// name.
						if (IsMemberOfCurrentType(methods, variables, constants, moduleMembers, name, ConversionContext.Instance.CurrentTypeName))
						{
							break;
						}

						if (ReferenceChecks.IsReference(line, position, name, false))
						{
							bool isQualified;
							string qualifier;
							bool alreadyQualified;
							GetQualifier(line, position, moduleMembers[index].TypeName, out isQualified, out qualifier, out alreadyQualified);
							if (!alreadyQualified)
							{
								// A qualifier that matches the member's namespace means the
								// reference reads Namespace.Name, so the type name is inserted
								// between them, giving Namespace.Type.Name.
								if (isQualified && qualifier.Length > 0)
								{
									if (qualifier == moduleMembers[index].Namespace)
									{
										line = line.Insert(position, moduleMembers[index].TypeName + ".");
									}
								}
								else
								{
									// An unqualified name is replaced in place; for example, Foo
									// at position 4 with type Mod becomes Mod.Foo, and position
									// moves to 10, so the next search starts at 11, just past the
									// new text.
									string qualifiedName = moduleMembers[index].TypeName + "." + name;
									line = StringUtils.ReplaceAt(line, position, name.Length, qualifiedName);
									position += qualifiedName.Length - 1;
								}
							}
						}
					}
				}
			}
		}

		if (variables.Count > 0)
		{
			if (force || !DeclarationChecks.DeclaresVariable(line))
			{
				for (int index = 0; index < variables.Count; index++)
				{
					string name = variables[index].Name;
					int position = -1;
					while ((position = StringUtils.IndexOfWord(line, name, position + 1, false, false)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}

						if (IsMemberOfCurrentType(methods, variables, constants, moduleMembers, name, ConversionContext.Instance.CurrentTypeName))
						{
							break;
						}

						if (ReferenceChecks.IsReference(line, position, name, false))
						{
							bool isQualified;
							string qualifier;
							bool alreadyQualified;
							GetQualifier(line, position, variables[index].TypeName, out isQualified, out qualifier, out alreadyQualified);
							if (!alreadyQualified)
							{
								if (isQualified && qualifier.Length > 0)
								{
									if (qualifier == variables[index].Namespace)
									{
										line = line.Insert(position, variables[index].TypeName + ".");
										// Moving position past the inserted prefix keeps the next
										// search from finding this same occurrence again at its
										// shifted location.
										position += (variables[index].TypeName + ".").Length;
									}
								}
								else
								{
									string qualifiedName = variables[index].TypeName + "." + name;
									line = StringUtils.ReplaceAt(line, position, name.Length, qualifiedName);
									position += qualifiedName.Length - 1;
								}
							}
						}
					}
				}
			}
		}

		if (methods.Count > 0)
		{
			if (force || !DeclarationChecks.DeclaresMethod(line))
			{
				for (int index = 0; index < methods.Count; index++)
				{
					string name = methods[index].Name;
					int position = -1;
					while ((position = StringUtils.IndexOfWord(line, name, position + 1, false, false)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}

						if (IsMemberOfCurrentType(methods, variables, constants, moduleMembers, name, ConversionContext.Instance.CurrentTypeName))
						{
							break;
						}

						if (ReferenceChecks.IsReference(line, position, name, false))
						{
							bool isQualified;
							string qualifier;
							bool alreadyQualified;
							GetQualifier(line, position, methods[index].TypeName, out isQualified, out qualifier, out alreadyQualified);
							if (!alreadyQualified)
							{
								if (isQualified && qualifier.Length > 0)
								{
									if (qualifier == methods[index].Namespace)
									{
										line = line.Insert(position, methods[index].TypeName + ".");
										position += (methods[index].TypeName + ".").Length;
									}
								}
								else
								{
									string qualifiedName = methods[index].TypeName + "." + name;
									line = StringUtils.ReplaceAt(line, position, name.Length, qualifiedName);
									position += qualifiedName.Length - 1;
								}
							}
						}
					}
				}
			}
		}
		// Constants are the last pass, so a line can already carry prefixes added by the earlier
		// passes when it is scanned here.
		if (constants.Count > 0)
		{
			if (force || !DeclarationChecks.DeclaresConstant(line))
			{
				for (int index = 0; index < constants.Count; index++)
				{
					string name = constants[index].Name;
					int position = -1;
					while ((position = StringUtils.IndexOfWord(line, name, position + 1, false, false)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}

						if (IsMemberOfCurrentType(methods, variables, constants, moduleMembers, name, ConversionContext.Instance.CurrentTypeName))
						{
							break;
						}

						if (ReferenceChecks.IsReference(line, position, name, false))
						{
							bool isQualified;
							string qualifier;
							bool alreadyQualified;
							GetQualifier(line, position, constants[index].TypeName, out isQualified, out qualifier, out alreadyQualified);
							if (!alreadyQualified)
							{
								if (isQualified && qualifier.Length > 0)
								{
									if (qualifier == constants[index].Namespace)
									{
										line = line.Insert(position, constants[index].TypeName + ".");
										position += (constants[index].TypeName + ".").Length;
									}
								}
								else
								{
									string qualifiedName = constants[index].TypeName + "." + name;
									line = StringUtils.ReplaceAt(line, position, name.Length, qualifiedName);
									position += qualifiedName.Length - 1;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reports whether the word at position is preceded by a qualifier, what that qualifier text
	/// is, and whether it already names the member's type. The qualifier counts as already naming
	/// the type when it equals typeName or ends with "." + typeName. For example, "Lib.Mod" with
	/// type "Mod" is already qualified. An unqualified word gets an empty qualifier, so every path
	/// assigns all three outputs.
	/// </summary>
	private static void GetQualifier(string line, int position, string typeName, out bool isQualified, out string qualifier, out bool alreadyQualified)
	{
		alreadyQualified = false;
		int qualifierStart;
		isQualified = QualifierParser.IsQualified(line, position, out qualifierStart);
		if (isQualified)
		{
			qualifier = ExpressionParser.GetQualifier(line, position);
			// The matching helper is called with -1 as its position argument.
			if (qualifier == typeName || StringUtils.MatchesEndingAt(qualifier, -1, "." + typeName, false, false, false))
			{
				alreadyQualified = true;
				return;
			}
		}
		else
		{
			qualifier = "";
		}
	}

	/// <summary>
	/// Returns true when name belongs to a member of currentType in any list; with no current type,
	/// the answer is always false. Module members are only considered while module qualification is
	/// enabled, matching the first pass above.
	/// </summary>
	private static bool IsMemberOfCurrentType(List<TypeMember> methods, List<TypeMember> variables, List<TypeMember> constants, List<TypeMember> moduleMembers, string name, string currentType)
	{
		if (currentType.Length > 0)
		{
			if (App.QualifyModuleMembers)
			{
				for (int index = 0; index < moduleMembers.Count; index++)
				{
					if (name == moduleMembers[index].Name && currentType == moduleMembers[index].TypeName)
					{
						return true;
					}
				}
			}
			for (int index = 0; index < variables.Count; index++)
			{
				if (name == variables[index].Name && currentType == variables[index].TypeName)
				{
					return true;
				}
			}
			for (int index = 0; index < methods.Count; index++)
			{
				if (name == methods[index].Name && currentType == methods[index].TypeName)
				{
					return true;
				}
			}
			for (int index = 0; index < constants.Count; index++)
			{
				if (name == constants[index].Name && currentType == constants[index].TypeName)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Qualifies references to methods and variables of other types. With afterAssignment set, only
	/// text after the first '=' is scanned. A reference is rewritten only if it is not shadowed by
	/// a local, not part of a member access or declaration, its type is accessible, and the
	/// trial-qualified line does not already resolve locally. NameHelper.Normalize runs once at the
	/// end, and only if something changed.
	/// </summary>
	public static void QualifySharedMembers(List<TypeMember> methods, List<TypeMember> variables, ref string line, bool afterAssignment)
	{
		if (methods.Count == 0 && variables.Count == 0)
		{
			return;
		}

		int startPosition;
		bool changed;
		bool hasCurrentType;
		HashSet<string> words;
		if (afterAssignment)
		{
			int equalsPosition = line.IndexOf('=');
			if (equalsPosition == -1)
			{
				return;
			}
			// Searches begin at startPosition + 1, so starting at the '=' skips the left-hand
			// side, while -1 scans from index 0.
			startPosition = equalsPosition;
		}
		else
		{
			startPosition = -1;
		}

		// Lines containing the keyword from or aggregate are returned unchanged before any member
		// is examined.
		if (StringUtils.IndexOfKeyword(line, "from", 0, false) > -1 || StringUtils.IndexOfKeyword(line, "aggregate", 0, false) > -1)
		{
			return;
		}

		changed = false;
		hasCurrentType = ConversionContext.Instance.CurrentTypeName.Length > 0;
		// The word set lets names absent from the line be skipped cheaply; a null set disables
		// that filter, and every name is searched.
		words = StringUtils.GetWordSet(line, methods.Count + variables.Count);

		for (int index = 0; index < methods.Count; index++)
		{
			// A method that takes parameters is considered only when the line has a '(' somewhere.
			if (methods[index].ParameterCount <= 0 || line.IndexOf('(') != -1)
			{
				string name = methods[index].Name;
				if (words == null || words.Contains(name))
				{
					// Members of the type currently being converted are left unqualified.
					if (!hasCurrentType || !(ConversionContext.Instance.CurrentTypeName == methods[index].TypeName))
					{
						// The local, parameter and loop variable lookup runs once per name, at its
						// first unqualified hit; a shadowing local stops the scan for that name.
						bool localsChecked = false;
						int position = startPosition;
						while ((position = StringUtils.IndexOfWord(line, name, position + 1, false, false)) > -1)
						{
							if (App.CancelRequested)
							{
								return;
							}

							bool isQualified;
							string qualifier;
							bool alreadyQualified;
							GetQualifier(line, position, methods[index].TypeName, out isQualified, out qualifier, out alreadyQualified);
							if (!alreadyQualified)
							{
								if (isQualified && qualifier.Length > 0 && qualifier == methods[index].Namespace)
								{
									line = line.Insert(position, methods[index].TypeName + ".");
									position += (methods[index].TypeName + ".").Length;
									changed = true;
								}
								else
								{
									if (!isQualified)
									{
										// A dot right before the name marks a member access on
										// some other expression, so this occurrence is left alone.
										if (StringUtils.MatchesEndingAt(line, position - 1, Tokens.Dot, true, false, true))
										{
											continue;
										}
										if (!localsChecked)
										{
											localsChecked = true;
											if (LocalScope.Instance.IsLocalVariable(name) || LocalScope.Instance.IsParameter(name) || LocalScope.Instance.IsLoopVariable(name))
											{
												break;
											}
										}
									}
									int afterName = position + name.Length;
									string fullTypeName, qualifiedTypeName;
									if (afterName < line.Length)
									{
										// A dot or dictionary-access token right after the name
										// means the word is the left side of a further access, so
										// it is skipped.
										if (StringUtils.MatchesStartingAt(line, afterName, Tokens.Dot, true, false, true) || StringUtils.MatchesStartingAt(line, afterName, Tokens.DictionaryAccess, true, false, true))
										{
											continue;
										}

										// When a ')' follows the name, the matching '(' is found,
										// and if the text before it ends in a declaration, this
										// occurrence is skipped.
										if (StringUtils.NextNonWhitespaceChar(line, afterName) == ')')
										{
											int closePosition = line.IndexOf(')', afterName);
											int openPosition = BracketMatcher.FindOpening(line, closePosition);
											if (openPosition > 0 && DeclarationDetector.EndsWithDeclaration(line.Substring(0, openPosition).TrimEnd()))
											{
												continue;
											}
										}
									}
									if (methods[index].Namespace.Length > 0)
									{
										fullTypeName = methods[index].Namespace + "." + methods[index].TypeName;
									}
									else
									{
										fullTypeName = methods[index].TypeName;
									}

									// No qualification is added inside the member's own fully
									// named type, such as Ns.Mod when the namespace is Ns and the
									// type is Mod.
									if (!(ConversionContext.Instance.CurrentFullTypeName == fullTypeName))
									{
										if (isQualified)
										{
											// A partial qualifier is combined with the type name,
											// for example Ns plus Mod gives Ns.Mod, before the
											// accessibility check.
											qualifiedTypeName = qualifier + "." + methods[index].TypeName;
										}
										else
										{
											qualifiedTypeName = methods[index].TypeName;
										}

										if (TypeResolver.IsAccessibleFrom(qualifiedTypeName, fullTypeName))
										{
											// A trial copy of the line, with the type prefix in
											// place, is built along with the shifted name
											// position. It is handed to MemberResolver, and the
											// real replacement happens only when that call returns
											// false.
											string candidate = StringUtils.ReplaceAt(line, position, name.Length, methods[index].TypeName + "." + name);
											int candidatePosition = position + (methods[index].TypeName + ".").Length;
											MemberSignature signature = new MemberSignature(methods[index].DataType, false, methods[index].IsProperty, methods[index].Rank > 0, methods[index].Rank, methods[index].ParameterCount, false, true);
											if (!MemberResolver.IsResolvedLocally(candidate, candidatePosition, name, methods[index].TypeName, false, methods[index].Modifiers, afterAssignment, CodeOrigin.UserCode, ScopeLevel.ClassLevel, signature, true, null, false, false))
											{
												string replacement;
												if (methods[index].ParameterCount == 0 && !methods[index].IsProperty)
												{
													bool argumentsAdded;
													// A parameterless non-property method may get an
													// argument list added here; this edits line before
													// the name at position is replaced below.
													CallFormatter.AddArgumentList(ref line, out argumentsAdded, name, position, false, false, methods[index].Rank > 0 && methods[index].ParameterCount == 0);
												}

												// A type name without a dot gets a longer prefix
												// when a short name could be ambiguous. That happens
												// inside an enclosing type, when it equals the outer
												// type name, when it collides with a local,
												// parameter or loop variable, or when it is
												// reserved. For example, type Mod and member Run
												// become App1.Mod.Run with root namespace App1, and
												// global::Mod.Run without one.
												if (methods[index].TypeName.IndexOf('.') == -1)
												{
													if (ConversionContext.Instance.EnclosingTypeName.Length > 0 || ConversionContext.Instance.GetOuterTypeName() == methods[index].TypeName || LocalScope.Instance.IsLocalVariable(methods[index].TypeName) || LocalScope.Instance.IsParameter(methods[index].TypeName) || LocalScope.Instance.IsLoopVariable(methods[index].TypeName) || NameHelper.IsReservedTypeName(methods[index].TypeName))
													{
														if (ProjectSettings.Instance.RootNamespace.Length > 0)
														{
															replacement = ProjectSettings.Instance.RootNamespace + "." + methods[index].TypeName + "." + name;
														}
														else
														{
															replacement = "global::" + methods[index].TypeName + "." + name;
														}

													}
													else
													{
														replacement = methods[index].TypeName + "." + name;
													}
												}
												else
												{
													replacement = methods[index].TypeName + "." + name;
												}
												line = StringUtils.ReplaceAt(line, position, name.Length, replacement);
												// Setting position to the end of the replacement
												// minus one makes the next search begin right after
												// the inserted text.
												position += replacement.Length - 1;
												changed = true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Variables follow the same rules as methods above, except there is no parameter-count
		// filter and no argument list is added. The trial resolution is also called with the
		// variable flag set and no signature.
		for (int index = 0; index < variables.Count; index++)
		{
			string name = variables[index].Name;
			if (words == null || words.Contains(name))
			{
				if (!hasCurrentType || !(ConversionContext.Instance.CurrentTypeName == variables[index].TypeName))
				{
					bool localsChecked = false;
					int position = startPosition;
					while ((position = StringUtils.IndexOfWord(line, name, position + 1, false, false)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}
						bool isQualified;
						string qualifier;
						bool alreadyQualified;
						GetQualifier(line, position, variables[index].TypeName, out isQualified, out qualifier, out alreadyQualified);
						if (!alreadyQualified)
						{
							if (isQualified && qualifier.Length > 0 && qualifier == variables[index].Namespace)
							{
								line = line.Insert(position, variables[index].TypeName + ".");
								position += (variables[index].TypeName + ".").Length;
								changed = true;
							}
							else
							{
								if (!isQualified)
								{
									if (StringUtils.MatchesEndingAt(line, position - 1, Tokens.Dot, true, false, true))
									{
										continue;
									}
									if (!localsChecked)
									{
										localsChecked = true;
										if (LocalScope.Instance.IsLocalVariable(name) || LocalScope.Instance.IsParameter(name) || LocalScope.Instance.IsLoopVariable(name))
										{
											break;
										}
									}
								}
								int afterName = position + name.Length;
								string fullTypeName, qualifiedTypeName;
								if (afterName < line.Length)
								{
									if (StringUtils.MatchesStartingAt(line, afterName, Tokens.Dot, true, false, true) || StringUtils.MatchesStartingAt(line, afterName, Tokens.DictionaryAccess, true, false, true))
									{
										continue;
									}

									if (StringUtils.NextNonWhitespaceChar(line, afterName) == ')')
									{
										int closePosition = line.IndexOf(')', afterName);
										int openPosition = BracketMatcher.FindOpening(line, closePosition);
										if (openPosition > 0 && DeclarationDetector.EndsWithDeclaration(line.Substring(0, openPosition).TrimEnd()))
										{
											continue;
										}
									}
								}
								if (variables[index].Namespace.Length > 0)
								{
									fullTypeName = variables[index].Namespace + "." + variables[index].TypeName;
								}
								else
								{
									fullTypeName = variables[index].TypeName;
								}

								if (!(ConversionContext.Instance.CurrentFullTypeName == fullTypeName))
								{
									if (isQualified)
									{
										qualifiedTypeName = qualifier + "." + variables[index].TypeName;
									}
									else
									{
										qualifiedTypeName = variables[index].TypeName;
									}

									if (TypeResolver.IsAccessibleFrom(qualifiedTypeName, fullTypeName))
									{
										string candidate = StringUtils.ReplaceAt(line, position, name.Length, variables[index].TypeName + "." + name);
										int candidatePosition = position + (variables[index].TypeName + ".").Length;
										if (!MemberResolver.IsResolvedLocally(candidate, candidatePosition, name, variables[index].TypeName, true, variables[index].Modifiers, afterAssignment, CodeOrigin.UserCode, ScopeLevel.ClassLevel, null, true, null, false, false))
										{
											string replacement;
											if (variables[index].TypeName.IndexOf('.') == -1)
											{
												if (ConversionContext.Instance.EnclosingTypeName.Length > 0 || ConversionContext.Instance.GetOuterTypeName() == variables[index].TypeName || LocalScope.Instance.IsLocalVariable(variables[index].TypeName) || LocalScope.Instance.IsParameter(variables[index].TypeName) || LocalScope.Instance.IsLoopVariable(variables[index].TypeName) || NameHelper.IsReservedTypeName(variables[index].TypeName))
												{
													if (ProjectSettings.Instance.RootNamespace.Length > 0)
													{
														replacement = ProjectSettings.Instance.RootNamespace + "." + variables[index].TypeName + "." + name;
													}
													else
													{
														replacement = "global::" + variables[index].TypeName + "." + name;
													}
												}
												else
												{
													replacement = variables[index].TypeName + "." + name;
												}

											}
											else
											{
												replacement = variables[index].TypeName + "." + name;
											}

											line = StringUtils.ReplaceAt(line, position, name.Length, replacement);
											position += replacement.Length - 1;
											changed = true;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		if (changed)
		{
			// Normalization runs once, after all methods and variables are done, and only when at
			// least one reference in the line was rewritten.
			NameHelper.Normalize(ref line);
		}
	}
}

}
