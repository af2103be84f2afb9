/*
 * Tracks, for one loop being emitted, whether it needs a continue label and an exit label, and
 * which numbers those labels carry. RequireContinueLabel and RequireExitLabel draw numbers from a
 * counter that the caller owns and passes by ref, so labels stay distinct across loops that share
 * that counter. AppendContinueLabel and AppendExitLabel later write the label lines, but only when
 * the loop type passed in equals LoopType. The Require calls must run before the matching Append
 * call, or the label is not written.
 */
using System;

internal sealed class LoopLabelInfo
{
    private bool  _exitLabelNeeded = false;
    private bool  _continueLabelNeeded = false;

    public LoopLabelInfo(_g3862 loopType)
    {
        LoopType = loopType;
    }

    public LoopLabelInfo(_g3862 loopType, string  continueCode) : this(loopType)
    {
        _continueCode = continueCode;
    }

    public LoopLabelInfo(_g3862 loopType, bool isNested) : this(loopType)
    {
        IsNested = isNested;
    }

    public void SetCondition(bool value)
    {
        ConditionSet = true;
        ConditionValue = value;
    }

    public LoopLabelInfo Clone
    {
        get
        {
            return (LoopLabelInfo ) MemberwiseClone();
        }
    }

    public void RequireContinueLabel(ref int tempVar_nameNumber)
    {
        _continueLabelNeeded = true;
        // A loop keeps its first number. Example: with the counter at 3, the first call sets
        // ContinueLabelNumber to 4 and the counter to 4, and later calls change neither.
        if (ContinueLabelNumber == 0)
        {
            tempVar_nameNumber++;
            ContinueLabelNumber = tempVar_nameNumber;
        }
    }

    public void RequireExitLabel(ref int tempVar_nameNumber)
    {
        _exitLabelNeeded = true;
        if (ExitLabelNumber == 0)
        {
            tempVar_nameNumber++;
            ExitLabelNumber = tempVar_nameNumber;
        }
    }

    public void AppendContinueLabel(string line, System.Text.StringBuilder sb, _g3862 loopType)
    {
        if (LoopType == loopType)
        {
            if (_continueCode != null && _continueCode.Length > 0)
            {
                // Continue code that _g1006 matches against a newline is appended as is; otherwise
                // it goes on a new line after VBTextHelper._g3968(line) and one tab.
                if (_g1000.Copyright_LorriVik_g1006(_continueCode, Environment.NewLine))
                {
                    sb.Append(_continueCode);
                }
                else
                {
                    sb.Append(Environment.NewLine + VBTextHelper._g3968(line) + "\t" + _continueCode);
                }
            }

            // The label line gets the same prefix plus a tab, giving ContinueLabel4: for number 4.
            if (_continueLabelNeeded)
            {
                sb.Append(Environment.NewLine + VBTextHelper._g3968(line) + "\t" + "ContinueLabel"
                                + ContinueLabelNumber + ":");
            }
        }

    }

    public void AppendExitLabel(string line, System.Text.StringBuilder sb, _g3862 loopType)
    {
        // Unlike the continue label, the exit label gets no extra tab after the _g3968(line)
        // prefix.
        if (LoopType == loopType && _exitLabelNeeded)
        {
            sb.Append(Environment.NewLine + VBTextHelper._g3968(line) + "ExitLabel" +
                ExitLabelNumber + ":");
        }
    }

    public readonly _g3862 LoopType;
    public readonly bool IsNested;
    public int ExitLabelNumber { get; private set; } = 0;
    public int ContinueLabelNumber { get; private set; } = 0;
    public bool ConditionSet { get; private set; } = false;
    public bool ConditionValue { get; private set; } = false;

    private readonly string _continueCode = "";
}
