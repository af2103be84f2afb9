/*
 * Exposes the converter's options as static properties that read and write a bool or string
 * through TorbeLio under a fixed key per option. Each getter passes its own fallback value, so
 * contracts and single-file globals default to on, while auto-properties and namespace combining
 * default to off.
 */
using System;

namespace Options {
	internal static class Settings {

		private const String ConvertContractsKey = "convert_contracts";
		public static bool ConvertContracts {
			get {
				return TorbeLio.GetBool(ConvertContractsKey, true);
			}
			set {
				TorbeLio.SetBool(ConvertContractsKey, value);
			}
		}

		private const String ConvertPublicFieldsToAutoPropertiesKey = "convert_public_fields_to_auto_properties";
		public static bool ConvertPublicFieldsToAutoProperties {
			get {
				return TorbeLio.GetBool(ConvertPublicFieldsToAutoPropertiesKey, false);
			}
			set {
				TorbeLio.SetBool(ConvertPublicFieldsToAutoPropertiesKey, value);
			}
		}

		private const String CombineNestedNamespacesKey = "combine_nested_namespaces";
		public static bool CombineNestedNamespaces {
			get {
				return TorbeLio.GetBool(CombineNestedNamespacesKey, false);
			}
			set {
				TorbeLio.SetBool(CombineNestedNamespacesKey, value);
			}
		}

		private const String KeepGlobalsInASingleFileKey = "keep_globals_in_a_single_file";
		public static bool KeepGlobalsInASingleFile {
			get {
				// The "missing" fallback detects a value stored under the older key name. If one
				// is found, it is moved to the new key and removed from the old one before the new
				// key is read, so for example an old "true" becomes the stored bool true.
				// Convert.ToBoolean throws FormatException for text other than "True" or "False",
				// ignoring case and surrounding whitespace.
				var old_setting = TorbeLio.GetString("keep_global_members_in_a_single_file", "missing");
				if (old_setting != "missing") {
					TorbeLio.Remove("keep_global_members_in_a_single_file");
					TorbeLio.SetBool(KeepGlobalsInASingleFileKey, Convert.ToBoolean(old_setting));
				}
				return TorbeLio.GetBool(KeepGlobalsInASingleFileKey, true);
			}
			set {
				TorbeLio.SetBool(KeepGlobalsInASingleFileKey, value);
			}
		}

		private const String DefaultNamespaceKey = "default_namespace";
		public static string DefaultNamespace {
			get {
				return TorbeLio.GetString(DefaultNamespaceKey, "");
			}
			set {
				TorbeLio.SetString(DefaultNamespaceKey, value);
			}
		}

	}

}
