/*
 * Exposes the converter's C++ output options as static properties that keep no state of their own.
 * Each getter reads a setting from TorbeLio under a fixed string key and gives a default for when
 * none is stored; each setter writes the value back under the same key. The two enum options also
 * pass a table that maps stored names to enum members. The UseStdOptional and
 * ConvertObjectToStdAny setters refresh TypeMappings after storing, and the StringConversion
 * getter folds the strings_to_std.string bool into the enum key. The smart pointer helpers at the
 * end derive their answers from UseStdSmartPointers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Options
{
	internal static class CppOptions
	{
		/// <summary>
		/// Each key constant is the only link between a property and its stored value, so renaming
		/// the string makes the getter miss a value already written under the old key and fall back
		/// to its default.
		/// </summary>
		private const string GenerateMainFunctionKey = "generate_main_function_calling_original_main_method";
		/// <summary>
		/// Defaults to true when nothing is stored under the key, so only an explicit false turns
		/// this off.
		/// </summary>
		public static bool GenerateMainFunction
		{
			get
			{
				return TorbeLio.GetBool(GenerateMainFunctionKey, true);
			}
			set
			{
				TorbeLio.SetBool(GenerateMainFunctionKey, value);
			}
		}
		private const string UseMapContainsMethodKey = "use_map_contains_method";
		/// <summary>
		/// Defaults to false, unlike the option above, so this has to be switched on explicitly.
		/// </summary>
		public static bool UseMapContainsMethod
		{
			get
			{
				return TorbeLio.GetBool(UseMapContainsMethodKey, false);
			}
			set
			{
				TorbeLio.SetBool(UseMapContainsMethodKey, value);
			}
		}
		private const string AllowSimpleStringLiteralConcatenationKey = "allow_simple_string_literal_concatenation";
		public static bool AllowSimpleStringLiteralConcatenation
		{
			get
			{
				return TorbeLio.GetBool(AllowSimpleStringLiteralConcatenationKey, true);
			}
			set
			{
				TorbeLio.SetBool(AllowSimpleStringLiteralConcatenationKey, value);
			}
		}
		private const string ConvertConstraintsUsingConceptsKey = "convert_constraints_using_concepts";
		public static bool ConvertConstraintsUsingConcepts
		{
			get
			{
				return TorbeLio.GetBool(ConvertConstraintsUsingConceptsKey, false);
			}
			set
			{
				TorbeLio.SetBool(ConvertConstraintsUsingConceptsKey, value);
			}
		}
		private const string ConvertToStdFormatKey = "convert_to_std.format";
		public static bool ConvertToStdFormat
		{
			get
			{
				return TorbeLio.GetBool(ConvertToStdFormatKey, false);
			}
			set
			{
				TorbeLio.SetBool(ConvertToStdFormatKey, value);
			}
		}
		private const string FieldInitsInConstructorsKey = "field_inits_in_constructors";
		/// <summary>
		/// Maps the names that GetEnum receives to enum members; the default passed in the getter
		/// below is given by name and matches the ReadOnlyInstanceFields entry.
		/// </summary>
		private static readonly Dictionary<string, InstanceFieldInitialization> FieldInitsInConstructorsValues = new Dictionary<string, InstanceFieldInitialization>() { {"AllInstanceFields", InstanceFieldInitialization.AllInstanceFields}, {"ReadOnlyInstanceFields", InstanceFieldInitialization.ReadOnlyInstanceFields}, {"None", InstanceFieldInitialization.None} };
		public static InstanceFieldInitialization FieldInitsInConstructors
		{
			get
			{
				// The default is passed as the string "ReadOnlyInstanceFields" rather than as the
				// enum member, so it has to stay in step with a key of the table above.
				return TorbeLio.GetEnum<InstanceFieldInitialization>(FieldInitsInConstructorsKey, "ReadOnlyInstanceFields", FieldInitsInConstructorsValues);
			}
			set
			{
				// The value is written with SetEnum, and the getter reads it back through the name
				// table above, so the two must agree on member names.
				TorbeLio.SetEnum<InstanceFieldInitialization>(FieldInitsInConstructorsKey, value);
			}
		}
		private const string ConvertToStdIntTypesKey = "convert_to_stdint_types";
		public static bool ConvertToStdIntTypes
		{
			get
			{
				return TorbeLio.GetBool(ConvertToStdIntTypesKey, false);
			}
			set
			{
				TorbeLio.SetBool(ConvertToStdIntTypesKey, value);
			}
		}
		private const string ConvertToStdScopedLockKey = "convert_to_std.scoped_lock";
		public static bool ConvertToStdScopedLock
		{
			get
			{
				return TorbeLio.GetBool(ConvertToStdScopedLockKey, true);
			}
			set
			{
				TorbeLio.SetBool(ConvertToStdScopedLockKey, value);
			}
		}
		private const string UseStdOptionalKey = "use_std.optional";
		public static bool UseStdOptional
		{
			get
			{
				return TorbeLio.GetBool(UseStdOptionalKey, true);
			}
			set
			{
				TorbeLio.SetBool(UseStdOptionalKey, value);
				// Runs after the value is stored, so the refresh sees the new setting if it reads
				// this property.
				JavaToCPlusConverter.TypeMappings.RefreshOptionalMappings();
			}
		}
		private const string AllowNestedNamespaceInSingleStatementKey = "allow_nested_namespace_in_single_statement";
		public static bool AllowNestedNamespaceInSingleStatement
		{
			get
			{
				return TorbeLio.GetBool(AllowNestedNamespaceInSingleStatementKey, true);
			}
			set
			{
				TorbeLio.SetBool(AllowNestedNamespaceInSingleStatementKey, value);
			}
		}
		private const string ConvertObjectToStdAnyKey = "convert_object_to_std.any";
		public static bool ConvertObjectToStdAny
		{
			get
			{
				return TorbeLio.GetBool(ConvertObjectToStdAnyKey, true);
			}
			set
			{
				TorbeLio.SetBool(ConvertObjectToStdAnyKey, value);
				// Same order as UseStdOptional: store first, then rebuild the any mappings so they
				// follow the new value.
				JavaToCPlusConverter.TypeMappings.RefreshAnyMappings();
			}
		}
		private const string ConvertStringParamsToConstReferencesKey = "convert_string_params_to_const_references";
		public static bool ConvertStringParamsToConstReferences
		{
			get
			{
				return TorbeLio.GetBool(ConvertStringParamsToConstReferencesKey, true);
			}
			set
			{
				TorbeLio.SetBool(ConvertStringParamsToConstReferencesKey, value);
			}
		}
		private const string ConvertFundamentalTypeParamsToConstReferencesKey = "convert_fundamental_type_params_to_const_references";
		public static bool ConvertFundamentalTypeParamsToConstReferences
		{
			get
			{
				return TorbeLio.GetBool(ConvertFundamentalTypeParamsToConstReferencesKey, false);
			}
			set
			{
				TorbeLio.SetBool(ConvertFundamentalTypeParamsToConstReferencesKey, value);
			}
		}
		private const string AddExceptionHelperClassesKey = "add_exception_helper_classes";
		public static bool AddExceptionHelperClasses
		{
			get
			{
				return TorbeLio.GetBool(AddExceptionHelperClassesKey, true);
			}
			set
			{
				TorbeLio.SetBool(AddExceptionHelperClassesKey, value);
			}
		}
		private const string AddDestructorDeleteForClassMembersKey = "add_destructor_delete_for_class_members";
		public static bool AddDestructorDeleteForClassMembers
		{
			get
			{
				return TorbeLio.GetBool(AddDestructorDeleteForClassMembersKey, true);
			}
			set
			{
				TorbeLio.SetBool(AddDestructorDeleteForClassMembersKey, value);
			}
		}
		private const string AddDeleteForLocalsKey = "add_delete_for_locals";
		public static bool AddDeleteForLocals
		{
			get
			{
				return TorbeLio.GetBool(AddDeleteForLocalsKey, true);
			}
			set
			{
				TorbeLio.SetBool(AddDeleteForLocalsKey, value);
			}
		}
		private const string SimplifyStdCallsInCppFilesKey = "simplify_std_calls_in_cpp_files";
		public static bool SimplifyStdCallsInCppFiles
		{
			get
			{
				return TorbeLio.GetBool(SimplifyStdCallsInCppFilesKey, false);
			}
			set
			{
				TorbeLio.SetBool(SimplifyStdCallsInCppFilesKey, value);
			}
		}
		private const string UseSpacesInNestedGenericListsKey = "use_spaces_in_nested_generic_lists";
		public static bool UseSpacesInNestedGenericLists
		{
			get
			{
				return TorbeLio.GetBool(UseSpacesInNestedGenericListsKey, false);
			}
			set
			{
				TorbeLio.SetBool(UseSpacesInNestedGenericListsKey, value);
			}
		}
		private const string StringConversionKey = "string_conversion";
		/// <summary>
		/// Name table for the five string types that GetEnum receives; the getter's default name
		/// "StdWString" is one of its keys.
		/// </summary>
		private static readonly Dictionary<string, CPlusStringType> StringConversionValues = new Dictionary<string, CPlusStringType>() { {"StdString", CPlusStringType.StdString}, {"StdWString", CPlusStringType.StdWString}, {"StdU16String", CPlusStringType.StdU16String}, {"StdU32String", CPlusStringType.StdU32String}, {"StdU8String", CPlusStringType.StdU8String} };
		public static CPlusStringType StringConversion
		{
			get
			{
				// When the strings_to_std.string key is present, the getter converts it before the
				// normal read; without that key it goes straight to the enum lookup.
				if (TorbeLio.Contains("strings_to_std.string"))
				{
					// A stored true becomes StdString. A false, or a read that falls back to the
					// default false, becomes StdWString. Example: strings_to_std.string=true gives
					// string_conversion=StdString.
					if (TorbeLio.GetBool("strings_to_std.string", false))
					{
						TorbeLio.SetEnum<CPlusStringType>(StringConversionKey, CPlusStringType.StdString);
					}
					else
					{
						TorbeLio.SetEnum<CPlusStringType>(StringConversionKey, CPlusStringType.StdWString);
					}
					// The bool key is removed after conversion, so a later read finds no such key
					// and uses the enum value stored here.
					TorbeLio.RemoveSetting("strings_to_std.string");
				}
				// With neither key stored, this returns StdWString.
				return TorbeLio.GetEnum<CPlusStringType>(StringConversionKey, "StdWString", StringConversionValues);
			}
			set
			{
				// Writing here does not touch strings_to_std.string, so if that key is still
				// present, the next read overwrites this value.
				TorbeLio.SetEnum<CPlusStringType>(StringConversionKey, value);
			}
		}
		private const string AddIncludeStatementsForMissingTypesKey = "add_include_statements_for_missing_types";
		public static bool AddIncludeStatementsForMissingTypes
		{
			get
			{
				return TorbeLio.GetBool(AddIncludeStatementsForMissingTypesKey, false);
			}
			set
			{
				TorbeLio.SetBool(AddIncludeStatementsForMissingTypesKey, value);
			}
		}
		private const string AddIncludeStdafxKey = "add_include_stdafx";
		public static bool AddIncludeStdafx
		{
			get
			{
				return TorbeLio.GetBool(AddIncludeStdafxKey, false);
			}
			set
			{
				TorbeLio.SetBool(AddIncludeStdafxKey, value);
			}
		}
		private const string UsePragmaOnceKey = "use_pragma_once";
		public static bool UsePragmaOnce
		{
			get
			{
				return TorbeLio.GetBool(UsePragmaOnceKey, true);
			}
			set
			{
				TorbeLio.SetBool(UsePragmaOnceKey, value);
			}
		}
		private const string HeaderGuardPrefixKey = "header_guard_prefix";
		/// <summary>
		/// The getter returns the empty literal when nothing is stored; callers get a string, never
		/// null from this default.
		/// </summary>
		public static string HeaderGuardPrefix
		{
			get
			{
				return TorbeLio.GetString(HeaderGuardPrefixKey, "");
			}
			set
			{
				TorbeLio.SetString(HeaderGuardPrefixKey, value);
			}
		}
		private const string HeaderGuardSuffixKey = "header_guard_suffix";
		/// <summary>
		/// Read and stored the same way as HeaderGuardPrefix, under its own key.
		/// </summary>
		public static string HeaderGuardSuffix
		{
			get
			{
				return TorbeLio.GetString(HeaderGuardSuffixKey, "");
			}
			set
			{
				TorbeLio.SetString(HeaderGuardSuffixKey, value);
			}
		}
		private const string ConvertArraysToVectorsKey = "convert_arrays_to_vectors";
		public static bool ConvertArraysToVectors
		{
			get
			{
				return TorbeLio.GetBool(ConvertArraysToVectorsKey, true);
			}
			set
			{
				TorbeLio.SetBool(ConvertArraysToVectorsKey, value);
			}
		}
		private const string AddUsingNamespaceStdKey = "add_using_namespace_std";
		public static bool AddUsingNamespaceStd
		{
			get
			{
				return TorbeLio.GetBool(AddUsingNamespaceStdKey, false);
			}
			set
			{
				TorbeLio.SetBool(AddUsingNamespaceStdKey, value);
			}
		}
		private const string PointerCharsAfterTypeKey = "pointer_chars_after_type";
		public static bool PointerCharsAfterType
		{
			get
			{
				return TorbeLio.GetBool(PointerCharsAfterTypeKey, false);
			}
			set
			{
				TorbeLio.SetBool(PointerCharsAfterTypeKey, value);
			}
		}
		private const string KeepTemplateClassWithinHeaderFileKey = "keep_template_class_within_header_file";
		public static bool KeepTemplateClassWithinHeaderFile
		{
			get
			{
				return TorbeLio.GetBool(KeepTemplateClassWithinHeaderFileKey, true);
			}
			set
			{
				TorbeLio.SetBool(KeepTemplateClassWithinHeaderFileKey, value);
			}
		}
		private const string KeepTemplateMethodImplementationWithinHeaderFileKey = "keep_template_method_implementation_within_header_file";
		public static bool KeepTemplateMethodImplementationWithinHeaderFile
		{
			get
			{
				return TorbeLio.GetBool(KeepTemplateMethodImplementationWithinHeaderFileKey, true);
			}
			set
			{
				TorbeLio.SetBool(KeepTemplateMethodImplementationWithinHeaderFileKey, value);
			}
		}
		private const string KeepNamesForPureVirtualParametersKey = "keep_names_for_pure_virtual_parameters";
		public static bool KeepNamesForPureVirtualParameters
		{
			get
			{
				return TorbeLio.GetBool(KeepNamesForPureVirtualParametersKey, true);
			}
			set
			{
				TorbeLio.SetBool(KeepNamesForPureVirtualParametersKey, value);
			}
		}
		private const string ConvertDigitSeparatorsKey = "convert_digit_separators";
		public static bool ConvertDigitSeparators
		{
			get
			{
				return TorbeLio.GetBool(ConvertDigitSeparatorsKey, true);
			}
			set
			{
				TorbeLio.SetBool(ConvertDigitSeparatorsKey, value);
			}
		}
		private const string UseStdSmartPointersKey = "use_std_smart_pointers";
		/// <summary>
		/// Off by default; IsSmartPointer, IsSmartPointerParameter, SharedPointerType and
		/// MakeSharedFunction all depend on it.
		/// </summary>
		public static bool UseStdSmartPointers
		{
			get
			{
				return TorbeLio.GetBool(UseStdSmartPointersKey, false);
			}
			set
			{
				TorbeLio.SetBool(UseStdSmartPointersKey, value);
			}
		}
		/// <summary>
		/// Returns true only when UseStdSmartPointers is on and pointerChars is exactly "*".
		/// Example: "*&amp;" or "&amp;" gives false even with the option on.
		/// </summary>
		public static bool IsSmartPointer(string pointerChars)
		{
			if (UseStdSmartPointers && pointerChars == "*")
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Decides whether a parameter's pointer or reference marker becomes a smart pointer. It
		/// uses a wider rule than IsSmartPointer, because the "*&amp;" and "&amp;" forms count here
		/// too.
		/// </summary>
		public static bool IsSmartPointerParameter(string pointerChars, string typeName)
		{
			if (UseStdSmartPointers)
			{
				// Both "*" and "*&" qualify regardless of type. Example: pointerChars "*&" with
				// any typeName returns true.
				if (pointerChars == "*" || pointerChars == "*&")
				{
					return true;
				}
				// A plain "&" qualifies only when TypeHelper does not report typeName as a
				// fundamental type. Example: "&" with a type it reports as fundamental falls
				// through to false.
				if (pointerChars == "&" && !JavaToCPlusConverter.TypeHelper.IsFundamentalType(typeName))
				{
					return true;
				}
			}
			// Reached when the option is off or pointerChars matches none of the three forms.
			return false;
		}
		/// <summary>
		/// Yields "std::shared_ptr" only when UseStdSmartPointers is on, and an empty string
		/// otherwise, so callers must check the option rather than use this name unconditionally.
		/// </summary>
		public static string SharedPointerType
		{
			get
			{
				if (UseStdSmartPointers)
				{
					return "std::shared_ptr";
				}
				return "";
			}
		}
		/// <summary>
		/// Same switch as SharedPointerType: "std::make_shared" when smart pointers are on,
		/// otherwise an empty string.
		/// </summary>
		public static string MakeSharedFunction
		{
			get
			{
				if (UseStdSmartPointers)
				{
					return "std::make_shared";
				}
				return "";
			}
		}
	}
}
