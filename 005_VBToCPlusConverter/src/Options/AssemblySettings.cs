/*
 * Exposes assembly-related options as static properties, each pairing a private string key
 * constant with calls to TorbeLio. The two bool properties forward to GetBool and SetBool, passing
 * false as the second GetBool argument. The AssemblySource property reads through GetEnum with a
 * member name string and the AssemblySourceValues map, and writes through SetEnum.
 */
using System.Collections.Generic;

namespace Options
{
    public static class AssemblySettings
    {
        private const string ConvertAssemblyInfoAttributesToFieldsKey = "convert_assemblyinfo_attributes_to_fields";
        public static bool ConvertAssemblyInfoAttributesToFields {
            get => TorbeLio.GetBool(ConvertAssemblyInfoAttributesToFieldsKey, false);
            set => TorbeLio.SetBool(ConvertAssemblyInfoAttributesToFieldsKey, value);
        }

        /// <summary>
        /// Each key string is distinct; sharing one between two properties would make them read and
        /// write the same stored value.
        /// </summary>
        private const string BypassAssemblyResolutionDialogsKey = "bypass_assembly_resolution_dialogs";
        public static bool BypassAssemblyResolutionDialogs {
            get => TorbeLio.GetBool(BypassAssemblyResolutionDialogsKey, false);
            set => TorbeLio.SetBool(BypassAssemblyResolutionDialogsKey, value);
        }

        private const string AssemblySourceForSnippetAndFolderConversionKey = "assembly_source_for_snippet_and_folder_conversion";
        public static AssemblySource AssemblySourceForSnippetAndFolderConversion {
            // The "DotNetFramework" argument must be one of the AssemblySourceValues keys so it
            // names a mapped member.
            get => TorbeLio.GetEnum(AssemblySourceForSnippetAndFolderConversionKey, "DotNetFramework", AssemblySourceValues);
            set => TorbeLio.SetEnum(AssemblySourceForSnippetAndFolderConversionKey, value);
        }
        /// <summary>
        /// Maps each AssemblySource member name to its value; a member added to the enum needs an
        /// entry here to be mapped.
        /// </summary>
        private static readonly Dictionary<string, AssemblySource> AssemblySourceValues = new Dictionary<string, AssemblySource>
        {
            { "DotNetFramework", AssemblySource.DotNetFramework },
            { "DotNetCore", AssemblySource.DotNetCore },
        };
    }
}
