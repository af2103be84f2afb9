/*
 * Scans source lines one by one and counts code-filter tags and opening-brace lines against a
 * running budget, MaxToCheck. A stack of booleans records whether the current conditional block is
 * active. Tags and braces are counted only when the stack is empty or its top is true. Conditional
 * directive lines reach DetectOnlyReverseLines, which pushes and pops that stack.
 */
using System;
using System.Collections.Generic;

class PreprocessorDirectiveProcessor
{
    readonly bool forVB;
    readonly bool reverseOnly;
    int numberDefines;
    Stack<bool> defines = new Stack<bool>();

    public PreprocessorDirectiveProcessor()
    {
        reverseOnly = true;
    }

    public PreprocessorDirectiveProcessor(int maxToCheck) : this()
    {
        MaxToCheck = maxToCheck;
    }

    public int MaxToCheck { get; private set; }

    public bool DetectCodeFiltering(string line, out bool maxReached)
    {
        maxReached = false;

        if (line.Length == 0)
            return false;

        if (defines.Count == 0  ||  defines.Peek())
        {
            if (CodeFilterTags.IsTag(line))
            {
                // Each tag uses one unit and each brace line gives one back; maxReached becomes
                // true once the budget reaches zero. Example: starting at 2, the second tag sets
                // it.
                MaxToCheck--;
                if (MaxToCheck <= 0)
                    maxReached = true;

                return true;
            }

            if (line == "{"  ||  (line.Trim().StartsWith("{")  &&  !line.Trim().StartsWith(App.CommentToken)))
            {
                MaxToCheck++;
                return true;
            }
        }

        DetectOnlyReverseLines(line);

        return false;
    }

    private void DetectOnlyReverseLines(string line)
    {
        if (reverseOnly)
            return;

        if (line.Length == 0)
            return;

        if ((forVB  &&  line.Trim().StartsWith("#If"))  ||  (!forVB  &&  line.Trim().StartsWith("#if")))
        {
            numberDefines++;
            // A nested block is active only when its parent block is active.
            defines.Push(defines.Count == 0  ||  defines.Peek());
        }
        else if ((forVB  &&  line.Trim().StartsWith("#Else"))  ||  (!forVB  &&  (line.Trim().StartsWith("#elif")  ||  line.Trim().StartsWith("#else"))))
        {
            if (defines.Count > 0)
                defines.Pop();
            defines.Push(false);
        }
        else if ((forVB  &&  line.Trim().StartsWith("#End If"))  ||  (!forVB  &&  line.Trim().StartsWith("#endif")))
        {
            if (numberDefines > 0)
                numberDefines--;

            if (defines.Count > 0)
                defines.Pop();
        }
    }
}
