/// <summary>
/// Tracks the form types found during conversion, rewrites source lines so that uses of a form type
/// name go through a shared DefaultInstance member, and emits that member's declaration. The
/// expected order is: AddForm registers each form as its files are seen, AddMember records the
/// members declared on the current form, ApplyDefaultInstance rewrites lines and marks a form as
/// used when called with record set, and WriteDefaultInstances then emits the member into the
/// form's own class. Clear empties the form table between runs, while the static-member set built
/// in the static constructor is never changed.
/// </summary>
internal static class FormDefaultInstances
{
    /// <summary>
    /// Static members of Form; an access such as "Form1.ActiveForm" is left alone because it needs
    /// no instance. The lookup is case-sensitive.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> StaticFormMembers;
    /// <summary>
    /// One FormInfo per form key; the first AddForm for a key creates the entry and later calls can
    /// only set its non-designer flag.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, FormDefaultInstances.FormInfo> Forms;

    static FormDefaultInstances()
    {
        StaticFormMembers = new System.Collections.Generic.HashSet<string>();
        Forms = new System.Collections.Generic.Dictionary<string, FormDefaultInstances.FormInfo>();

        StaticFormMembers.Add("ActiveForm");
        StaticFormMembers.Add("CheckForIllegalCrossThreadCalls");
        StaticFormMembers.Add("ControlAccessibleObject");
        StaticFormMembers.Add("ControlCollection");
        StaticFormMembers.Add("DefaultBackColor");
        StaticFormMembers.Add("DefaultFont");
        StaticFormMembers.Add("DefaultForeColor");
        StaticFormMembers.Add("DockPaddingEdges");
        StaticFormMembers.Add("DockPaddingEdgesConverter");
        StaticFormMembers.Add("Equals");
        StaticFormMembers.Add("FromChildHandle");
        StaticFormMembers.Add("FromHandle");
        StaticFormMembers.Add("IsKeyLocked");
        StaticFormMembers.Add("IsMnemonic");
        StaticFormMembers.Add("ModifierKeys");
        StaticFormMembers.Add("MouseButtons");
        StaticFormMembers.Add("MousePosition");
        StaticFormMembers.Add("ReferenceEquals");
    }

    /// <summary>
    /// Removes only the form table; StaticFormMembers is kept.
    /// </summary>
    public static void Clear()
    {
        Forms.Clear();
    }

    /// <summary>
    /// The same name is used for the generated accessor, the inserted ".DefaultInstance" suffix
    /// and, with a leading underscore, the backing field "_DefaultInstance".
    /// </summary>
    public static string DefaultInstanceName
    {
        get
        {
            return "DefaultInstance";
        }
    }

    /// <summary>
    /// For a new key the entry is created and the constructor applies the ".designer." check
    /// itself. For a known key, only a file for which _g1000._g1010 returns -1 changes anything,
    /// setting the flag; a second designer file for the same key is ignored.
    /// </summary>
    public static void AddForm(string typeName, string formKey, string fileName)
    {
        if (Forms.ContainsKey(formKey))
        {
            if (_g1000._g1010(fileName, ".designer.") == -1)
            {
                Forms[formKey].MarkNonDesignerFile();
                return;
            }
        }
        else
        {
            Forms.Add(formKey, new FormDefaultInstances.FormInfo(typeName, formKey, fileName));
        }
    }

    /// <summary>
    /// Members go to the form whose key equals _g4978._g4759._g3099 at call time; when that key is
    /// not registered, the name is dropped.
    /// </summary>
    public static void AddMember(string memberName)
    {
        string currentKey = _g4978._g4759._g3099;

        if (Forms.ContainsKey(currentKey))
        {
            Forms[currentKey].AddMember(memberName);
        }
    }

    /// <summary>
    /// Each registered form gets its turn on the same line, so one line can end up rewritten for
    /// several form types.
    /// </summary>
    public static void ApplyDefaultInstance(ref string line, bool record)
    {
        foreach (string key in Forms.Keys)
        {
            Forms[key].ApplyDefaultInstance(ref line, record);
        }
    }

    /// <summary>
    /// Each form decides by itself whether to write anything; forms that were never marked used by
    /// a recording ApplyDefaultInstance call add nothing.
    /// </summary>
    public static void WriteDefaultInstances(System.Text.StringBuilder output, string indent)
    {
        foreach (string key in Forms.Keys)
        {
            Forms[key].WriteDefaultInstance(output, indent);
        }
    }

    /// <summary>
    /// Per-form state: instanceUsed is set by the first recording rewrite, and instanceWritten
    /// stops the member from being emitted twice.
    /// </summary>
    private sealed class FormInfo
    {
        private readonly string typeName;
        private readonly string formKey;
        private bool instanceUsed;
        private bool instanceWritten;
        /// <summary>
        /// When set, the member is written while processing a file that is not a designer file,
        /// never in the designer file.
        /// </summary>
        private bool hasNonDesignerFile;

        /// <summary>
        /// Lower-cased member names declared on the form, used to tell its own members from members
        /// that need the instance.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<string> members = new System.Collections.Generic.HashSet<string>();

        public FormInfo(string typeName, string formKey, string fileName)
        {
            this.typeName = typeName;
            this.formKey = formKey;

            if (_g1000._g1010(fileName, ".designer.") == -1)
            {
                hasNonDesignerFile = true;
            }
        }

        /// <summary>
        /// Names are stored lower-cased, so "Text" and "TEXT" count as one member.
        /// </summary>
        public void AddMember(string memberName)
        {
            if (!members.Contains(memberName.ToLower()))
            {
                members.Add(memberName.ToLower());
            }
        }

        public void MarkNonDesignerFile()
        {
            hasNonDesignerFile = true;
        }

        public void MarkWritten()
        {
            instanceWritten = true;
        }

        /// <summary>
        /// Output is written only once per form, and only while the current type equals typeName
        /// and its key matches formKey. If the current file gives a non -1 ".designer." result
        /// while the form has a non-designer file, the method returns without marking written, so a
        /// later call in the other file can still emit it.
        /// </summary>
        public void WriteDefaultInstance(System.Text.StringBuilder output, string indent)
        {
            if (instanceUsed && !instanceWritten)
            {
                if (_g1000._g1010(_g4978._g4759._g945, ".designer.") > -1 && hasNonDesignerFile)
                {
                    return;
                }

                if (typeName == _g4978._g4759._g3090() && _g3515.ElvaLin_g3631(_g4978._g4759._g3090(), formKey))
                {
                    // This early return also leaves instanceWritten false, so the member can still
                    // be written on a later call.
                    if (_g5099._g4759._g4323 > 0 && !_g5099._g4759._g4325)
                    {
                        return;
                    }

                    // Every generated line gets one level beyond the given indent, and nested
                    // lines add further levels.
                    string fullIndent = indent + _g4035._g4047;
                    string fieldName = "_" + FormDefaultInstances.DefaultInstanceName;

                    output.Append("\r\n");

                    // Under App._g14 a C# property is written that creates a new form when the
                    // field is null or disposed; under App._g28 a static method with a plain null
                    // check is written.
                    if (App._g14)
                    {
                        output.Append("\r\n" + fullIndent + "private static " + typeName + " " + fieldName + ";");
                        output.Append("\r\n" + fullIndent + "public static " + typeName + " " + FormDefaultInstances.DefaultInstanceName);
                        output.Append("\r\n" + fullIndent + "{");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "get");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "{");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + _g4035._g4047 + "if (" + fieldName + " == null || " + fieldName + ".IsDisposed)");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + _g4035._g4047 + _g4035._g4047 + fieldName + " = new " + typeName + "();");
                        output.Append("\r\n");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + _g4035._g4047 + "return " + fieldName + ";");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "}");
                        output.Append("\r\n" + fullIndent + "}");
                    }
                    else if (App._g28)
                    {
                        output.Append("\r\n" + fullIndent + "private static " + typeName + " " + fieldName + ";");
                        output.Append("\r\n" + fullIndent + "public static " + typeName + " " + FormDefaultInstances.DefaultInstanceName + "()");
                        output.Append("\r\n" + fullIndent + "{");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "if (" + fieldName + " == null)");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + _g4035._g4047 + fieldName + " = new " + typeName + "();");
                        output.Append("\r\n");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "return " + fieldName + ";");
                        output.Append("\r\n" + fullIndent + "}");
                    }
                    else if (App._g27)
                    {
                        // The C++ form writes access labels without indent and keeps the instance
                        // as a static pointer checked against nullptr.
                        output.Append("\r\nprivate:");
                        output.Append("\r\n" + fullIndent + "static " + typeName + " *" + fieldName + ";");
                        output.Append("\r\npublic:");
                        output.Append("\r\n" + fullIndent + "const static " + typeName + " *" + FormDefaultInstances.DefaultInstanceName + "()");
                        output.Append("\r\n" + fullIndent + "{");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "if (" + fieldName + " == nullptr)");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + _g4035._g4047 + fieldName + " = new " + typeName + "();");
                        output.Append("\r\n");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "return " + fieldName + ";");
                        output.Append("\r\n" + fullIndent + "}");
                    }
                    else if (App._g25)
                    {
                        output.Append("\r\n" + fullIndent + fieldName + " = None");
                        output.Append("\r\n");
                        // The generated decorator line shares the method's indent, and the body uses the
                        // value through the class name so the value is stored on the class.
                        output.Append("\r\n" + fullIndent + "@staticmethod");
                        output.Append("\r\n" + fullIndent + "def " + FormDefaultInstances.DefaultInstanceName + "():");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "if " + typeName + "." + fieldName + " is None:");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + _g4035._g4047 + typeName + "." + fieldName + " = " + typeName + "()");
                        output.Append("\r\n");
                        output.Append("\r\n" + fullIndent + _g4035._g4047 + "return " + typeName + "." + fieldName);
                    }

                    // Marked once any branch ran; from then on WriteDefaultInstance does nothing
                    // for this form.
                    MarkWritten();
                    return;
                }
            }
        }

        /// <summary>
        /// Rewrites one line in place. Without record the line is still rewritten but instanceUsed
        /// is not touched, so such calls never cause the member to be emitted. Returns at once for
        /// types rejected by _g5099._g4759._g3174, and for non-recording calls rejected by _g3168.
        /// </summary>
        public void ApplyDefaultInstance(ref string line, bool record)
        {
            bool addedNow = false;

            if (_g5099._g4759._g3174(typeName))
            {
                return;
            }

            if (!record && _g5099._g4759._g3168(typeName))
            {
                return;
            }

            // The first '=' is what the "= new" check below is made against.
            int equalsPos = line.IndexOf('=');

            // When the line has an '=' not matched as "= new" and the typeName and formKey checks
            // pass, the suffix is appended at the end of the line; for "f = Form1" the result is
            // "f = Form1.DefaultInstance" under App._g14 and "f = Form1.DefaultInstance()"
            // otherwise.
            if (equalsPos > -1 && !ElvaLin_g3946.ElvaLin_g3976(line, equalsPos, "= new", false, true, true) && ElvaLin_g3946._g3977(line, -1, typeName, false, false, false) && _g3515.ElvaLin_g3631(_g2720._g2727(line, -1), formKey))
            {
                if (App._g14)
                {
                    line = line + "." + FormDefaultInstances.DefaultInstanceName;
                }
                else
                {
                    line = line + "." + FormDefaultInstances.DefaultInstanceName + "()";
                }

                if (record)
                {
                    if (!instanceUsed)
                    {
                        instanceUsed = true;
                        addedNow = true;
                    }
                }
                else
                {
                    // Without record the scan below is skipped once the line has been rewritten
                    // here.
                    return;
                }
            }

            int pos = -1;

            // Each search restarts one past the previous hit, so after an insertion the scan
            // continues behind the inserted name.
            while ((pos = ElvaLin_g3946._g3999(line, typeName, pos + 1, false, true)) > -1)
            {
                if (App._g62)
                {
                    return;
                }

                int endPos = pos + typeName.Length;
                bool needsInstance = false;

                // Member access case; for "Form1.Text = x" with typeName "Form1", pos is 0, endPos
                // is 5, the member is "Text", and the line becomes "Form1.DefaultInstance.Text =
                // x".
                if (endPos < line.Length && ElvaLin_g3946._g4015(line, endPos) == '.')
                {
                    int memberStart = endPos + 1;
                    string memberName = _g2720._g2729(line, memberStart);

                    // An access such as "Form1.Text" needs the instance unless the member is
                    // static on Form, is the default instance itself, or is declared on the form
                    // itself. When no members are known yet, every non-static member counts.
                    if (memberName.Length > 0 && !FormDefaultInstances.StaticFormMembers.Contains(memberName) && !string.Equals(memberName, FormDefaultInstances.DefaultInstanceName, System.StringComparison.OrdinalIgnoreCase) && (members.Count == 0 || !members.Contains(memberName.ToLower())))
                    {
                        needsInstance = true;
                    }
                }
                else if (pos > 0)
                {
                    // When the text before the name ends in ElvaLin_g4071.ElvaLin_g4091 or "new",
                    // the name is a type being constructed or declared, not a value, so the hit is
                    // skipped.
                    string before = line.Substring(0, pos).TrimEnd();

                    if (ElvaLin_g3946._g3977(before, -1, ElvaLin_g4071.ElvaLin_g4091, false, false, true) || ElvaLin_g3946._g3977(before, -1, "new", false, false, true))
                    {
                        continue;
                    }

                    char previous = ElvaLin_g3946._g4017(line, pos - 1);

                    // Only a name ending the line after '=' counts. The '=' found by LastIndexOf
                    // is checked for a preceding '=', so "a = Form1" is rewritten but "a == Form1"
                    // is not.
                    if (previous == '=' && endPos == line.Length)
                    {
                        int assignPos = line.LastIndexOf('=', pos - 1);

                        if (line[assignPos - 1] != '=')
                        {
                            needsInstance = true;
                        }
                    }
                    else if (previous == ',')
                    {
                        // After a comma inside round brackets, the name is an argument when the
                        // opening bracket follows a letter, digit or underscore accepted by the
                        // checks; _g4643.ElvaLin_g4646 on the text before the bracket can still
                        // cancel it.
                        if (_g432.ElvaLin_g451(line, pos, _g430.Round))
                        {
                            int openPos = _g432._g439(line, pos, _g430.Round);
                            char beforeOpen = ElvaLin_g3946._g4017(line, openPos - 1);

                            if (_g2720._g2723(beforeOpen) || char.IsDigit(beforeOpen) || beforeOpen == '_')
                            {
                                needsInstance = true;
                                if (_g4643.ElvaLin_g4646(line.Substring(0, openPos).TrimEnd()))
                                {
                                    needsInstance = false;
                                }
                            }
                        }
                    }
                    else if (previous == '(')
                    {
                        // A name right after '(' is treated as a call argument unless the call is
                        // GetType, using, or a loop header ("foreach" under App._g14, "for"
                        // otherwise).
                        int openPos = line.LastIndexOf('(', pos - 1);
                        char beforeOpen = ElvaLin_g3946._g4017(line, openPos - 1);

                        if (_g2720._g2723(beforeOpen) || char.IsDigit(beforeOpen) || beforeOpen == '_')
                        {
                            string beforeCall = line.Substring(0, openPos).TrimEnd();

                            if (!ElvaLin_g3946._g3977(beforeCall, -1, "GetType", false, false, true) && !ElvaLin_g3946._g3977(beforeCall, -1, "using", false, false, false))
                            {
                                if (App._g14)
                                {
                                    if (!ElvaLin_g3946._g3977(beforeCall, -1, "foreach", false, false, true))
                                    {
                                        needsInstance = true;
                                    }
                                }
                                else if (!ElvaLin_g3946._g3977(beforeCall, -1, "for", false, false, true))
                                {
                                    needsInstance = true;
                                }
                            }
                        }
                    }
                }

                if (needsInstance)
                {
                    // The full name ending at the type name must match formKey and give an empty
                    // result from ElvaLin_g3206 before anything is inserted.
                    string qualifiedName = _g2720._g2727(line, endPos - 1);

                    if (_g3515.ElvaLin_g3631(qualifiedName, formKey) && _g5099._g4759.ElvaLin_g3206(qualifiedName).Length == 0)
                    {
                        if (App._g14)
                        {
                            // The suffix goes directly after the type name, before any member
                            // access, so "Form1.Text" becomes "Form1.DefaultInstance.Text".
                            line = line.Insert(endPos, "." + FormDefaultInstances.DefaultInstanceName);
                        }
                        else
                        {
                            line = line.Insert(endPos, "." + FormDefaultInstances.DefaultInstanceName + "()");
                        }

                        if (record && !instanceUsed)
                        {
                            instanceUsed = true;
                            addedNow = true;
                        }
                    }
                }
            }

            // Only the call that first set instanceUsed registers the DefaultInstance declaration
            // with _g5099._g4759, so it is registered once per form however many lines are
            // rewritten.
            if (addedNow & record)
            {
                string declaration = ElvaLin_g4071._g4175 + " " + ElvaLin_g4071._g4185 + " " + ElvaLin_g4071._g4135 + " " + FormDefaultInstances.DefaultInstanceName + "() " + ElvaLin_g4071.ElvaLin_g4076 + " " + typeName;
                _g5099._g4759.ElvaLin_g5111(ElvaLin_g4071._g4175, FormDefaultInstances.DefaultInstanceName, typeName, declaration, false, false, false, false, true, false);
            }
        }
    }
}
