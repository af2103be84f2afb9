/*
 * Plain data holders for source text: a function described by name, return type, parameter and
 * body strings, and blocks and fragments of text each tagged with an integer position. A block
 * also collects function items in the order they are added.
 */
using System;
using System.Collections.Generic;
using System.IO;

class FunctionInfo
{
    public string Name { get; private set; }
    public string ReturnType { get; private set; }
    public string Parameters { get; private set; }
    public string Body { get; private set; }
    public IFunctionConverter Converter { get; private set; }

    public FunctionInfo(string name, string returnType, string parameters, string body)
    {
        Name = name;
        ReturnType = returnType;
        Parameters = parameters;
        Body = body;
    }

    /// <summary>
    /// Only records the converter, without converting anything; Converter stays null until this is
    /// called, because the constructor leaves it unset.
    /// </summary>
    public void ConvertFunction(IFunctionConverter converter)
    {
        Converter = converter;
    }
}

class CodeBlock : CodeElement
{
    public int Position { get; private set; }
    public string Text { get; private set; }

    /// <summary>
    /// Starts empty so AddFunction can append immediately, but the public setter lets callers
    /// replace the whole list.
    /// </summary>
    public List<FunctionItem> Functions { get; set; } = new List<FunctionItem>();

    public CodeBlock(string text, int position)
    {
        Text = text;
        Position = position;
    }

    public void AddFunction(FunctionItem function)
    {
        Functions.Add(function);
    }
}

class CodeFragment
{
    public string Text { get; private set; }
    public int Position { get; private set; }

    public CodeFragment(string text, int position)
    {
        Text = text;
        Position = position;
    }
}
