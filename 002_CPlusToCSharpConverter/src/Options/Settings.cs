using System;
using Dorbevo;

namespace Options {
	/// <summary>
	/// Defaults: contracts and single-file globals are on, the other flags are off, and the
	/// namespace is empty.
	/// </summary>
	internal static class Settings {

		private const String ConvertContractsKey = "convert_contracts";
		public static bool ConvertContracts {
			get {
				return TorbeLio.get_bool(ConvertContractsKey, true);
			}
			set {
				TorbeLio.set_bool(ConvertContractsKey, value);
			}
		}

		private const String ConvertPublicFieldsToAutoPropertiesKey = "convert_public_fields_to_auto_properties";
		public static bool ConvertPublicFieldsToAutoProperties {
			get {
				return TorbeLio.get_bool(ConvertPublicFieldsToAutoPropertiesKey, false);
			}
			set {
				TorbeLio.set_bool(ConvertPublicFieldsToAutoPropertiesKey, value);
			}
		}

		private const String CombineNestedNamespacesKey = "combine_nested_namespaces";
		public static bool CombineNestedNamespaces {
			get {
				return TorbeLio.get_bool(CombineNestedNamespacesKey, false);
			}
			set {
				TorbeLio.set_bool(CombineNestedNamespacesKey, value);
			}
		}

		private const String KeepGlobalsInASingleFileKey = "keep_globals_in_a_single_file";
		public static bool KeepGlobalsInASingleFile {
			get {
				// Reads the older stored name as a string with "missing" as its default, so a
				// stored value of exactly "missing" is never migrated. Convert.ToBoolean throws
				// FormatException on text other than true or false.
				var old_setting = TorbeLio.get_string("keep_global_members_in_a_single_file", "missing");
				if (old_setting != "missing") {
					// The old entry is deleted before the new value is written, so the migration
					// runs at most once.
					TorbeLio.delete("keep_global_members_in_a_single_file");
					TorbeLio.set_bool(KeepGlobalsInASingleFileKey, Convert.ToBoolean(old_setting));
				}
				return TorbeLio.get_bool(KeepGlobalsInASingleFileKey, true);
			}
			set {
				TorbeLio.set_bool(KeepGlobalsInASingleFileKey, value);
			}
		}

		private const String DefaultNamespaceKey = "default_namespace";
		public static string DefaultNamespace {
			get {
				return TorbeLio.get_string(DefaultNamespaceKey, "");
			}
			set {
				TorbeLio.set_string(DefaultNamespaceKey, value);
			}
		}

	}

}
