/*
 * Tracks which support classes the generated C++ needs and emits their source. Each HelperClass
 * key has one HelperClassInfo with a class name, output file name, module name and fixed text. It
 * also carries two flags: IsRequired, which lasts until a reset, and IsRequiredInCurrentFile,
 * which ClearCurrentFileFlags clears between files. Callers flag helpers with MarkRequired; then
 * either AppendHelperClasses adds each required helper's text to one code string, or
 * WriteHelperFiles writes each to its own header or module file. For several helpers the text is
 * chosen at output time from the string type and smart pointer options instead of being stored.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class HelperClassManager
{
    #region Properties

    /// <summary>
    /// Only Initialize fills this. Every lookup below checks ContainsKey first, so a key that was
    /// never added is ignored by the setters and reads as not required.
    /// </summary>
    static readonly Dictionary<HelperClass, HelperClassInfo> helpers;

    #endregion

    #region Constructors

    /// <summary>
    /// Runs on first use of the class. The HelperClassInfo constructors therefore read
    /// ConversionState.UseModules and the module file extension at that moment.
    /// </summary>
    static HelperClassManager()
    {
        helpers = new Dictionary<HelperClass, HelperClassInfo>();
        Initialize();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clears and rebuilds every entry, discarding required flags and any SetFileName overrides.
    /// Calling it again after changing the modules setting recomputes module names and file
    /// extensions. Entries built with empty text get their text at output time.
    /// </summary>
    public static void Initialize()
    {
        helpers.Clear();
        helpers.Add(HelperClass.BankersRounding, new HelperClassInfo(DotNetToCPlusHelperClasses.BankersRoundingHelperClassName, DotNetToCPlusHelperClasses.BankersRoundingHelperClassFileName, DotNetToCPlusHelperClasses.BankersRoundingHelperClassText));
        helpers.Add(HelperClass.VectorHelper, new HelperClassInfo(DotNetToCPlusHelperClasses.VectorHelperClassName, DotNetToCPlusHelperClasses.VectorHelperClassFileName, DotNetToCPlusHelperClasses.VectorHelperClassText));
        helpers.Add(HelperClass.StringHelper, new HelperClassInfo(DotNetToCPlusHelperClasses.StringHelperClassName, DotNetToCPlusHelperClasses.StringHelperClassFileName, ""));
        helpers.Add(HelperClass.StringBuilderHelper, new HelperClassInfo(DotNetToCPlusHelperClasses.StringBuilderHelperClassName, DotNetToCPlusHelperClasses.StringBuilderHelperClassFileName, ""));
        helpers.Add(HelperClass.FileSystem, new HelperClassInfo(DotNetToCPlusHelperClasses.FileSystemHelperClassName, DotNetToCPlusHelperClasses.FileSystemHelperClassFileName, ""));
        helpers.Add(HelperClass.ExceptionHelper, new HelperClassInfo("", DotNetToCPlusHelperClasses.ExceptionHelperFileName, ""));
        helpers.Add(HelperClass.FloatingPointToIntegerHelper, new HelperClassInfo(DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName, DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassFileName, DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassText));
        // MainFunction has no class name, file name or text. Its code comes from
        // CodeTemplates.MainFunctionText when it is emitted, and its header comment uses different
        // wording.
        helpers.Add(HelperClass.MainFunction, new HelperClassInfo("", "", ""));
        helpers.Add(HelperClass.DisposableInterface, new HelperClassInfo(DotNetToCPlusHelperClasses.DisposableInterfaceClassName, DotNetToCPlusHelperClasses.DisposableInterfaceFileName, DotNetToCPlusHelperClasses.DisposableInterfaceClassText));
        helpers.Add(HelperClass.EventHelper, new HelperClassInfo(EventHelper.ClassName, EventHelper.FileName, ""));
    }

    /// <summary>
    /// Replaces the stored name as given. The module name, and the module-extension rewrite done in
    /// the constructor, are not reapplied.
    /// </summary>
    internal static void SetFileName(HelperClass helperClass, string fileName)
    {
        if (helpers.ContainsKey(helperClass))
            helpers[helperClass].SetFileName(fileName);
    }

    /// <summary>
    /// Sets both the overall and the per-file flag. A class name is registered only while
    /// converting, and only when the entry has one.
    /// </summary>
    internal static void MarkRequired(HelperClass helperClass)
    {
        if (helpers.ContainsKey(helperClass))
            helpers[helperClass].MarkRequired();
    }

    internal static bool IsRequired(HelperClass helperClass)
    {
        return helpers.ContainsKey(helperClass) && helpers[helperClass].IsRequired;
    }

    /// <summary>
    /// Unlike IsRequired, this reflects only marks made since the last ClearCurrentFileFlags, Reset
    /// or ResetAll.
    /// </summary>
    internal static bool IsRequiredInCurrentFile(HelperClass helperClass)
    {
        return helpers.ContainsKey(helperClass) && helpers[helperClass].IsRequiredInCurrentFile;
    }

    /// <summary>
    /// Clears both flags on every entry but keeps file names, so a new run can start without
    /// rebuilding the table.
    /// </summary>
    public static void ResetAll()
    {
        foreach (var helper in helpers.Keys)
            helpers[helper].Reset();
    }

    /// <summary>
    /// Leaves IsRequired set, so helpers marked in earlier files still count for
    /// AppendHelperClasses, WriteHelperFiles and AnyRequired.
    /// </summary>
    internal static void ClearCurrentFileFlags()
    {
        foreach (var helper in helpers.Keys)
            helpers[helper].ClearCurrentFileFlag();
    }

    /// <summary>
    /// Each required helper gets a comment header naming the product, separated by blank lines, and
    /// then its text. Each helper is reset once appended, so a second call adds nothing unless the
    /// helper is marked again.
    /// </summary>
    public static void AppendHelperClasses(ref string code)
    {
        foreach (var helper in helpers.Keys)
            if (helpers[helper].IsRequired)
            {
                string text;
                if (helper == HelperClass.MainFunction)
                {
                    text = "\r\n\r\n" + CommentSyntax.LinePrefix + " Main function added by " + App.ProductName + ":";
                }
                else
                {
                    text = "\r\n\r\n" + CommentSyntax.LinePrefix + " Helper class added by " + App.ProductName + ":";
                }
                if (helper == HelperClass.ExceptionHelper)
                    text += "\r\n\r\n" + ExceptionHelperSource.Text;
                else if (helper == HelperClass.StringHelper)
                {
                    // The string, string builder and file system helpers each pick one of five
                    // texts by StringType. For any other StringType value, only the header comment
                    // is appended for that helper.
                    if (Options.Instance.StringType == StringType.StdWString)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForWideStringOption;
                    else if (Options.Instance.StringType == StringType.StdString)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForNarrowStringOption;
                    else if (Options.Instance.StringType == StringType.StdU8String)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForU8StringOption;
                    else if (Options.Instance.StringType == StringType.StdU16String)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForU16StringOption;
                    else if (Options.Instance.StringType == StringType.StdU32String)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForU32StringOption;
                }
                else if (helper == HelperClass.StringBuilderHelper)
                {
                    // Without smart pointers, the smart-pointer text is passed through
                    // CodeTemplates.RemoveSmartPointers, so one source text serves both settings.
                    if (Options.Instance.UseSmartPointers)
                    {
                        if (Options.Instance.StringType == StringType.StdWString)
                            text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion;
                        else if (Options.Instance.StringType == StringType.StdString)
                            text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion;
                        else if (Options.Instance.StringType == StringType.StdU8String)
                            text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion;
                        else if (Options.Instance.StringType == StringType.StdU16String)
                            text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion;
                        else if (Options.Instance.StringType == StringType.StdU32String)
                            text += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion;
                    }
                    else
                    {
                        if (Options.Instance.StringType == StringType.StdWString)
                            text += "\r\n\r\n" + CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion);
                        else if (Options.Instance.StringType == StringType.StdString)
                            text += "\r\n\r\n" + CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion);
                        else if (Options.Instance.StringType == StringType.StdU8String)
                            text += "\r\n\r\n" + CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion);
                        else if (Options.Instance.StringType == StringType.StdU16String)
                            text += "\r\n\r\n" + CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion);
                        else if (Options.Instance.StringType == StringType.StdU32String)
                            text += "\r\n\r\n" + CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion);
                    }
                }
                else if (helper == HelperClass.FileSystem)
                {
                    if (Options.Instance.StringType == StringType.StdWString)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForWideStringOption;
                    else if (Options.Instance.StringType == StringType.StdString)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForNarrowStringOption;
                    else if (Options.Instance.StringType == StringType.StdU8String)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU8StringOption;
                    else if (Options.Instance.StringType == StringType.StdU16String)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU16StringOption;
                    else if (Options.Instance.StringType == StringType.StdU32String)
                        text += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU32StringOption;
                }
                else if (helper == HelperClass.DisposableInterface)
                    text += "\r\n\r\n" + DotNetToCPlusHelperClasses.DisposableInterfaceClassText;
                else if (helper == HelperClass.MainFunction)
                    text += "\r\n\r\n" + CodeTemplates.MainFunctionText;
                else if (helper == HelperClass.EventHelper)
                    text += "\r\n\r\n" + EventHelper.ClassText;
                else
                    text += "\r\n\r\n" + helpers[helper].Text;
                // With modules on, the whole text, header comment included, is wrapped using the
                // module name computed when the entry was built. That name is not set if modules
                // were off at construction.
                if (ConversionState.UseModules)
                    text = CodeTemplates.WrapInModule(text, helpers[helper].ModuleName);
                code += text;
                helpers[helper].Reset();
            }
    }

    /// <summary>
    /// Writes one UTF-8 file per required helper into folder, using the same text choices as
    /// AppendHelperClasses plus a trailing CRLF. Unlike AppendHelperClasses it does not reset any
    /// flags, so a later append or write still sees the helpers as required.
    /// </summary>
    public static void WriteHelperFiles(string folder)
    {
        // Only one kind of trailing separator is trimmed, with backslash checked first, but
        // TrimEnd removes every repeat of it. A folder ending in two backslashes becomes the bare
        // folder name, and the platform separator and file name are then added.
        if (StringUtils.EndsWithCharacter(folder, '\\'))
            folder = folder.TrimEnd(new char[] { '\\' });
        else if (StringUtils.EndsWithCharacter(folder, '/'))
            folder = folder.TrimEnd(new char[] { '/' });

        foreach (var helper in helpers.Keys)
            if (helpers[helper].IsRequired)
            {
                // FileName already has the module extension when modules were on at construction,
                // unless SetFileName replaced it later.
                var path = folder + Path.DirectorySeparatorChar + helpers[helper].FileName;

                var content = "";
                if (helper == HelperClass.ExceptionHelper)
                    content = ExceptionHelperSource.Text + "\r\n";
                else if (helper == HelperClass.StringHelper)
                {
                    // For any StringType other than the five handled, content stays empty and the
                    // file receives only the header or module wrapping.
                    if (Options.Instance.StringType == StringType.StdWString)
                        content = DotNetToCPlusHelperClasses.StringHelperClassTextForWideStringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdString)
                        content = DotNetToCPlusHelperClasses.StringHelperClassTextForNarrowStringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdU8String)
                        content = DotNetToCPlusHelperClasses.StringHelperClassTextForU8StringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdU16String)
                        content = DotNetToCPlusHelperClasses.StringHelperClassTextForU16StringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdU32String)
                        content = DotNetToCPlusHelperClasses.StringHelperClassTextForU32StringOption + "\r\n";
                }
                else if (helper == HelperClass.StringBuilderHelper)
                {
                    if (Options.Instance.UseSmartPointers)
                    {
                        if (Options.Instance.StringType == StringType.StdWString)
                            content = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdString)
                            content = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdU8String)
                            content = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdU16String)
                            content = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdU32String)
                            content = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion + "\r\n";
                    }
                    else
                    {
                        if (Options.Instance.StringType == StringType.StdWString)
                            content = CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion) + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdString)
                            content = CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion) + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdU8String)
                            content = CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion) + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdU16String)
                            content = CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion) + "\r\n";
                        else if (Options.Instance.StringType == StringType.StdU32String)
                            content = CodeTemplates.RemoveSmartPointers(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion) + "\r\n";
                    }
                }
                else if (helper == HelperClass.FileSystem)
                {
                    if (Options.Instance.StringType == StringType.StdWString)
                        content = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForWideStringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdString)
                        content = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForNarrowStringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdU8String)
                        content = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU8StringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdU16String)
                        content = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU16StringOption + "\r\n";
                    else if (Options.Instance.StringType == StringType.StdU32String)
                        content = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU32StringOption + "\r\n";
                }
                else if (helper == HelperClass.DisposableInterface)
                    content = DotNetToCPlusHelperClasses.DisposableInterfaceClassText + "\r\n";
                else if (helper == HelperClass.MainFunction)
                    content = CodeTemplates.MainFunctionText + "\r\n";
                else if (helper == HelperClass.EventHelper)
                    content = EventHelper.ClassText + "\r\n";
                else
                    content = helpers[helper].Text + "\r\n";

                if (!ConversionState.UseModules)
                {
                    if (Options.Instance.UsePragmaOnce)
                        content = "#pragma once\r\n\r\n" + content;
                    else
                        content = HeaderUtils.AddIncludeGuard(content, helpers[helper].FileName);
                }

                if (ConversionState.UseModules)
                    content = CodeTemplates.WrapInModule(content, helpers[helper].ModuleName);

                // This check runs after wrapping, so the final text ends with CRLF whatever the
                // wrapper added.
                if (!StringUtils.EndsWithText(content, "\r\n"))
                    content += "\r\n";

                // Whether a byte order mark is written depends on FileUtils.WriteByteOrderMark.
                FileUtils.WriteAllText(path, content, new UTF8Encoding(FileUtils.WriteByteOrderMark));
            }
    }

    /// <summary>
    /// Becomes true as soon as one entry has IsRequired set. Per-file flags are not considered.
    /// </summary>
    internal static bool AnyRequired
    {
        get
        {
            foreach (var helper in helpers.Keys)
                if (helpers[helper].IsRequired)
                    return true;
            return false;
        }
    }

    #endregion

    #region Classes

    /// <summary>
    /// Per-helper record: the class name, module name and Text are fixed at construction, while
    /// FileName and both flags change during a run.
    /// </summary>
    sealed class HelperClassInfo
    {
        readonly string className;
        public readonly string ModuleName;
        public readonly string Text;

        public bool IsRequiredInCurrentFile { get; private set; }
        public string FileName { get; private set; }
        public bool IsRequired { get; private set; }

        public HelperClassInfo(string className, string fileName, string text)
        {
            this.className = className;
            FileName = fileName;
            Text = text;
            // With modules on, the module name is the file name without its extension, and every
            // .h in the file name becomes the configured module extension. For example, Foo.h with
            // a .ixx extension gives module Foo and file Foo.ixx.
            if (ConversionState.UseModules)
            {
                ModuleName = FileUtils.GetFileNameWithoutExtension(FileName);
                FileName = FileName.Replace(".h", Options.Instance.ModuleFileExtension);
            }
        }

        public void MarkRequired()
        {
            IsRequired = true;
            IsRequiredInCurrentFile = true;
            // Entries with an empty class name, such as the exception and main function entries,
            // register nothing.
            if (App.IsConverting && className.Length > 0)
                ClassNames.Register(className);
        }

        /// <summary>
        /// Clears both flags but keeps the file name and text, so the entry can be marked again
        /// later.
        /// </summary>
        public void Reset()
        {
            IsRequired = false;
            IsRequiredInCurrentFile = false;
        }

        public void ClearCurrentFileFlag()
        {
            IsRequiredInCurrentFile = false;
        }

        public void SetFileName(string fileName)
        {
            FileName = fileName;
        }
    }

    #endregion
}
