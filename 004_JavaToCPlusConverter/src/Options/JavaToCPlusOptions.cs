/*
 * Exposes Java-to-C++ conversion settings as static properties stored in TorbeLio under fixed
 * string keys. Each getter passes TorbeLio its key and a default value, and each setter writes the
 * new value straight back. The class therefore holds no state of its own beyond the key constants
 * and the name-to-value map used by ThrowsConversion.
 */
using System.Collections.Generic;

namespace Options
{
	internal static class JavaToCPlusOptions
	{
		private const string ConvertCloseableCloseToDestructorKey = "convert_closeable_close_to_destructor";
		private const string ThrowsConversionKey = "throws_conversion";
		private const string FunctionalInterfacesToFunctionPointersKey = "functional_interfaces_to_function_pointers";
		private const string UseStdOptionalForWrapperTypesKey = "use_std.optional_for_wrapper_types";

		public static bool ConvertCloseableCloseToDestructor { get { return TorbeLio.GetBool(ConvertCloseableCloseToDestructorKey, false); } set { TorbeLio.SetBool(ConvertCloseableCloseToDestructorKey, value); } }
		public static ThrowsClauseConversion ThrowsConversion { get { return TorbeLio.GetEnum<ThrowsClauseConversion>(ThrowsConversionKey, "RemoveClause", ThrowsConversionValues); } set { TorbeLio.SetEnum<ThrowsClauseConversion>(ThrowsConversionKey, value); } }
		public static bool FunctionalInterfacesToFunctionPointers { get { return TorbeLio.GetBool(FunctionalInterfacesToFunctionPointersKey, true); } set { TorbeLio.SetBool(FunctionalInterfacesToFunctionPointersKey, value); } }
		public static bool UseStdOptionalForWrapperTypes { get { return TorbeLio.GetBool(UseStdOptionalForWrapperTypesKey, true); } set { TorbeLio.SetBool(UseStdOptionalForWrapperTypesKey, value); } }

		/// <summary>
		/// Keys spell the ThrowsClauseConversion member names exactly, so the "RemoveClause"
		/// default passed by ThrowsConversion resolves through this map; a new enum member needs an
		/// entry here too.
		/// </summary>
		private static readonly Dictionary<string, ThrowsClauseConversion> ThrowsConversionValues = new Dictionary<string, ThrowsClauseConversion>()
		{
			{ "LegacyThrow", ThrowsClauseConversion.LegacyThrow },
			{ "NoExcept", ThrowsClauseConversion.NoExcept },
			{ "RemoveClause", ThrowsClauseConversion.RemoveClause }
		};
	}
}
