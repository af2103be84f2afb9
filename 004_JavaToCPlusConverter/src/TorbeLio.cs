internal static class TorbeLio
{
	/// <summary>
	/// The whole object is written to and read from the user file by DataContractJsonSerializer,
	/// and only members marked DataMember take part. Every field starts as an empty dictionary, so
	/// a fresh instance can be serialized before anything has been loaded.
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	internal class TangibleUser
	{
		/// <summary>
		/// Backs the Load/Save family. Keys are stored exactly as callers pass them, unlike the
		/// options store, which normalizes its keys.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public System.Collections.Generic.Dictionary<string, string> SimpleSettings = new System.Collections.Generic.Dictionary<string, string>();
		/// <summary>
		/// Holds colours as HTML colour strings written by SetSnippetColor; GetSnippetColor falls
		/// back to the built-in default for items with no entry.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public System.Collections.Generic.Dictionary<SnippetColorItem, string> SnippetColorCodings = new System.Collections.Generic.Dictionary<SnippetColorItem, string>();
		/// <summary>
		/// Maps a category to its list of key/value pairs. AddHistoryItem keeps at most one pair
		/// per key and builds the value as "p1@p2@p3@date".
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> HistoryItems = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>();
		[System.Runtime.Serialization.DataMember]
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> FilesToOmit = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
		[System.Runtime.Serialization.DataMember]
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> ResolvedAssemblies = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>();
	}

	/// <summary>
	/// Replaced as a whole when the user file deserializes. If deserialization fails it keeps its
	/// current instance, which is where the salvaged values are saved and what Close later writes.
	/// </summary>
	private static TangibleUser _TangibleUser = new TangibleUser();

	public const string LegacyOptionsFileExtension = ".dat";
	/// <summary>
	/// TryLoadOptionsFile accepts only paths ending in this extension, compared after lower-casing
	/// the path.
	/// </summary>
	public const string OptionsFileExtension = ".opt";
	private const string UserFileExtension = ".usr";
	public const string _g3030 = "lastused";
	/// <summary>
	/// Appended after type names by MarkBypassConversionTypes and removed by RemoveBypassMarkers
	/// with a plain replace. Any copy of this text already in the code would be removed as well.
	/// </summary>
	private const string BypassMarker = "_tangible_bypass_conversion";

	/// <summary>
	/// Assigned once in the static constructor from ProfileFolder, so both paths are fixed for the
	/// life of the process.
	/// </summary>
	private static readonly string UserFilePath;
	private static readonly string OptionsFilePath;
	/// <summary>
	/// Keys are held in element-name form (see ToElementName). Parsing and resetting assign a new
	/// dictionary instead of clearing this one.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, string> SimpleOptions = new System.Collections.Generic.Dictionary<string, string>();
	/// <summary>
	/// Can be swapped through BypassConversionTypeNames; parsing clears and refills whichever list
	/// is current at that moment.
	/// </summary>
	private static System.Collections.Generic.List<string> BypassConversionTypes = new System.Collections.Generic.List<string>();

	/// <summary>
	/// Reading ProfileFolder creates the profile directory if it is missing. Both files must exist
	/// for anything to load; when only one exists, every store keeps its empty default. Each loader
	/// calls BackupSettingsFiles, so one startup rotates the options backups twice.
	/// </summary>
	static TorbeLio()
	{
		UserFilePath = ProfileFolder + System.IO.Path.DirectorySeparatorChar + App.ProductName.Replace('/', ' ') + UserFileExtension;
		OptionsFilePath = ProfileFolder + System.IO.Path.DirectorySeparatorChar + App.ProductName.Replace('/', ' ') + OptionsFileExtension;

		if (System.IO.File.Exists(OptionsFilePath) && System.IO.File.Exists(UserFilePath))
		{
			LoadUserFile(UserFilePath);
			LoadOptionsFile(OptionsFilePath);
		}
	}

	/// <summary>
	/// The class has an explicit static constructor, so calling this empty method forces path setup
	/// and file loading to happen at a point the caller chooses.
	/// </summary>
	public static void Initialize()
	{
	}

	#region TangibleUser
	/// <summary>
	/// Deserializes the JSON user file into _TangibleUser. If that throws, the file is copied once
	/// to a " - Legacy.usr" file and a few values are recovered by plain text search. Those values
	/// are put into the current settings, and they reach disk only when Close runs.
	/// </summary>
	private static void LoadUserFile(string path)
	{
		BackupSettingsFiles();

		string json;
		FileUtility.ReadFile(path, out json);

		try
		{
			using (var MS = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json)))
			{
				_TangibleUser = (TangibleUser) (new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(TangibleUser))).ReadObject(MS);
			}
		}
		catch (System.Exception)
		{
			// Only the file-name part is swapped, for example a product named "A/B" turns "A
			// B.usr" into "A B - Legacy.usr".
			string legacyPath = UserFilePath.Replace(App.ProductName.Replace('/', ' ') + UserFileExtension, App.ProductName.Replace('/', ' ') + " - Legacy.usr");

			// The legacy copy marks that recovery has already been tried, so later failed loads
			// skip recovery and leave _TangibleUser unchanged.
			if (!System.IO.File.Exists(legacyPath))
			{
				System.IO.File.Copy(UserFilePath, legacyPath, true);

				// Finds the first field name in the raw text, then looks in the next ten
				// characters for a run of three digits that marks where the value starts.
				string numberField = _g2519.Copyright_LorriVik_g2556();
				int index = StringHelper.IndexOf(json, numberField);

				if (index > -1)
				{
					int j = -1;

					// For example, if the field name ends at position 40, positions 40 through 49
					// are tested as the start of three consecutive digits.
					for (int i = index + numberField.Length; i < index + numberField.Length + 10; i++)
					{
						if (char.IsDigit(json[i]) && char.IsDigit(json[i + 1]) && char.IsDigit(json[i + 2]))
						{
							j = i;
							break;
						}
					}

					if (j > -1)
					{
						string base64 = "";

						// Collects at most five characters from the value start and stops at the
						// first non-digit. Only an exact five-digit run goes on, so "12345" passes
						// and "1234," does not.
						for (int i = j; i <= j + 5 - 1; i++)
						{
							if (!char.IsDigit(json[i]))
							{
								break;
							}

							base64 += json[i].ToString();
						}

						if (base64.Length == 5)
						{
							// The second field is searched only after the first gives five digits,
							// and the nesting means all three values are saved together or none of
							// them.
							string eval = _g2519._g2554();
							int index2 = StringHelper.IndexOf(json, eval);

							if (index2 > -1)
							{
								int j2 = -1;

								for (int i2 = index2 + eval.Length; i2 < index2 + eval.Length + 10; i2++)
								{
									if (char.IsDigit(json[i2]) && char.IsDigit(json[i2 + 1]) && char.IsDigit(json[i2 + 2]))
									{
										j2 = i2;
										break;
									}
								}

								if (j2 > -1)
								{
									// Takes a fixed fifteen characters from the first digit.
									// StringProcessor.ValidateRegCode must accept them before anything is stored.
									string supportKey = json.Substring(j2, 15);

									if (StringProcessor.ValidateRegCode(supportKey))
									{
										// The third field is searched only once the
										// fifteen-character value has passed validation.
										string expiryDateBase = _g2519._g2558();
										int index3 = StringHelper.IndexOf(json, expiryDateBase);

										if (index3 > -1)
										{
											int j3 = -1;

											for (int i3 = index3 + expiryDateBase.Length; i3 < index3 + expiryDateBase.Length + 10; i3++)
											{
												if (char.IsDigit(json[i3]) && char.IsDigit(json[i3 + 1]) && char.IsDigit(json[i3 + 2]))
												{
													j3 = i3;
													break;
												}
											}

											if (j3 > -1)
											{
												// Takes the first digit and up to nineteen more,
												// stopping at a non-digit. A run of twenty digits
												// exceeds the long range, so TryParse rejects it and
												// nothing from this chain is saved.
												string expiry = json[j3].ToString();

												for (int i4 = j3 + 1; i4 < j3 + 20; i4++)
												{
													if (!char.IsDigit(json[i4]))
													{
														break;
													}

													expiry += json[i4].ToString();
												}

												long expiryDate;

												if (long.TryParse(expiry, out expiryDate))
												{
													// The five-digit text, the validated key and the
													// parsed number are stored together in
													// SimpleSettings under key names supplied by the
													// helper methods.
													Save(_g2519._g2555(), base64);
													Save(_g2519._g2553(), supportKey);
													Save(_g2519._g2557(), expiryDate);
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// Independent of the chain above. Here one digit is enough to mark the value
				// start, the fixed fifteen characters from it must pass ValidateRegCode, and the
				// value is saved under the same name that was searched for.
				string keyName = _g2519._g2565();
				int keyIndex = StringHelper.IndexOf(json, keyName);

				if (keyIndex > -1)
				{
					int j2 = -1;

					for (int i2 = keyIndex + keyName.Length; i2 < keyIndex + keyName.Length + 10; i2++)
					{
						if (char.IsDigit(json[i2]))
						{
							j2 = i2;
							break;
						}
					}

					if (j2 > -1)
					{
						string key2 = json.Substring(j2, 15);

						if (StringProcessor.ValidateRegCode(key2))
						{
							Save(keyName, key2);
						}
					}
				}

				// A boolean counts only if "true" or "false" begins within ten characters after
				// the name. For example, in `"Include UTF8 BOM": true` the value starts three
				// characters after the name and is kept, while a "true" further away is ignored.
				const string includeUtf8Bom = "Include UTF8 BOM";
				int utf8index = StringHelper.IndexOf(json, includeUtf8Bom);

				if (utf8index > -1)
				{
					int foundTrue = StringHelper.IndexOf(json, "true", utf8index + includeUtf8Bom.Length);

					if (foundTrue > -1 && foundTrue < utf8index + includeUtf8Bom.Length + 10) // 10 allows for boolean indenting
					{
						Save(includeUtf8Bom, true);
					}
					else
					{
						int foundFalse = StringHelper.IndexOf(json, "false", utf8index + includeUtf8Bom.Length);

						if (foundFalse > -1 && foundFalse < utf8index + includeUtf8Bom.Length + 10) // 10 allows for boolean indenting
						{
							Save(includeUtf8Bom, false);
						}
					}
				}

				// Only a nearby "true" is carried over here, so false or a missing value leaves
				// the setting absent and Load returns the caller's default.
				const string defaultFileEncoding = "Default File Encoding Initialized";
				int encodingIndex = StringHelper.IndexOf(json, defaultFileEncoding);

				if (encodingIndex > -1)
				{
					int foundTrue = StringHelper.IndexOf(json, "true", encodingIndex + defaultFileEncoding.Length);

					if (foundTrue > -1 && foundTrue < encodingIndex + defaultFileEncoding.Length + 10) // 10 allows for boolean indenting
					{
						Save(defaultFileEncoding, true);
					}
				}

				// Reads an integer the same way: the first digit within ten characters, then up to
				// twenty digits in all. For example, `"Input File Encoding Default": 42` saves 42,
				// while text too long for int fails TryParse and is skipped.
				const string targetFileEncodingDefault = "Input File Encoding Default";
				int targetEncodingIndex = StringHelper.IndexOf(json, targetFileEncodingDefault);

				if (targetEncodingIndex > -1)
				{
					int j = -1;

					for (int i = targetEncodingIndex + targetFileEncodingDefault.Length; i < targetEncodingIndex + targetFileEncodingDefault.Length + 10; i++)
					{
						if (char.IsDigit(json[i]))
						{
							j = i;
							break;
						}
					}

					if (j > -1)
					{
						string myEnum = json[j].ToString();

						for (int i = j + 1; i < j + 20; i++)
						{
							if (!char.IsDigit(json[i]))
							{
								break;
							}

							myEnum += json[i].ToString();
						}

						int encodingID;

						if (int.TryParse(myEnum, out encodingID))
						{
							SaveInt(targetFileEncodingDefault, encodingID);
						}
					}
				}

				// The two header and module settings are carried over only when App.ToCPlus is set.
				if (App.ToCPlus)
				{
					const string outputHeaderFilesOnly = "Output Header Files Only";
					int headerIndex = StringHelper.IndexOf(json, outputHeaderFilesOnly);

					if (headerIndex > -1)
					{
						int foundTrue = StringHelper.IndexOf(json, "true", headerIndex + outputHeaderFilesOnly.Length);

						if (foundTrue > -1 && foundTrue < headerIndex + outputHeaderFilesOnly.Length + 10) // 10 allows for boolean indenting
						{
							Save(outputHeaderFilesOnly, true);
						}
					}

					const string outputModuleInterfaceUnits = "Output module interface units";
					int moduleIndex = StringHelper.IndexOf(json, outputModuleInterfaceUnits);
					if (moduleIndex > -1)
					{
						int foundTrue = StringHelper.IndexOf(json, "true", moduleIndex + outputModuleInterfaceUnits.Length);

						if (foundTrue > -1 && foundTrue < moduleIndex + outputModuleInterfaceUnits.Length + 10) // 10 allows for boolean indenting
						{
							Save(outputModuleInterfaceUnits, true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Serializes the whole _TangibleUser object and writes it as UTF-8 to the user file. Values
	/// passed to Save, AddHistoryItem or SetSnippetColor stay in memory until this runs.
	/// </summary>
	public static void Close()
	{
		using (var MS = new System.IO.MemoryStream())
		{
			(new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(TangibleUser))).WriteObject(MS, _TangibleUser);
			var json = MS.ToArray();
			string output = System.Text.Encoding.UTF8.GetString(json, 0, json.Length);
			FileUtility.WriteFile(UserFilePath, output, System.Text.Encoding.UTF8);
		}
	}
	#endregion
	#region Options
	/// <summary>
	/// The checks short-circuit in order: file exists, extension matches, then load. A file with
	/// the right extension can still be rejected inside LoadOptionsFile when it has no
	/// "&lt;options&gt;" tag.
	/// </summary>
	public static bool TryLoadOptionsFile(string path)
	{
		return System.IO.File.Exists(path) && (StringHelper.EndsWithText(path.ToLower(), OptionsFileExtension) && LoadOptionsFile(path));
	}

	#region Save
	/// <summary>
	/// An empty path from the dialog writes nothing. LastUsed is updated only after the file has
	/// been written, and unlike Save this method does not catch write errors.
	/// </summary>
	public static void ExportOptions()
	{
		const string optionType = ".opt";
		string save = UI.SelectSaveFile("Save " + App.ProductName + " Options", "", "", OptionsFolder.LastUsed, App.ProductName.Replace('/', ' ') + optionType, UI.MainForm);

		if (save.Length > 0)
		{
			WriteOptionsFile(save, OptionsXml);
			OptionsFolder.LastUsed = System.IO.Path.GetDirectoryName(save);
		}
	}

	/// <summary>
	/// Writes the current options to the profile options file and reports a failure in an error box
	/// instead of throwing.
	/// </summary>
	public static void Save()
	{
		try
		{
			WriteOptionsFile(OptionsFilePath, OptionsXml);
		}
		catch (System.Exception ex)
		{
			UI.ShowError(App.ProductName + " could not save the options file. Error: " + ex.Message + ".");
		}
	}

	private static void WriteOptionsFile(string path, string contents)
	{
		FileUtility.WriteFile(path, contents, System.Text.Encoding.UTF8);
	}

	/// <summary>
	/// The sections are joined with CRLF inside one root element. Each parser finds its own section
	/// by tag, so the order here does not affect reading.
	/// </summary>
	private static string OptionsXml
	{
		get
		{
			return "<options>" + SimpleOptionsXml + "\r\n" + BypassConversionXml + "\r\n" + StackAllocationTypesXml + "\r\n" + StringReplacementsXml + "\r\n" + TypeReplacementsXml + "\r\n</options>";
		}
	}

	/// <summary>
	/// Sorting the keys makes the output the same for the same settings, whatever order they were
	/// added in.
	/// </summary>
	private static string SimpleOptionsXml
	{
		get
		{
			var sb = new System.Text.StringBuilder();

			sb.Append("\r\n  <simple_options>");

			System.Collections.Generic.List<string> keys = System.Linq.Enumerable.ToList(SimpleOptions.Keys);
				keys.Sort();
				foreach (string option in keys)
				{
					// The element name is a lower-cased, punctuation-free form of the key, for
					// example "C++ Mode" becomes "cplusplus_mode". Keys are stored in that form
					// (SetString), so they survive a save and reload. Values are written as they
					// are, without escaping.
					string name = ToElementName(option);
					sb.Append("\r\n    <" + name + ">" + SimpleOptions[option] + "</" + name + ">");
				}

			sb.Append("\r\n  </simple_options>");

			return sb.ToString();
		}
	}

	private static string GetElementValue(string text, string element, int start, int end)
	{
		int startTag = StringHelper.IndexOf(text, "<" + element + ">", start);
			if (startTag > -1 && startTag < end)
			{
				int endTag = StringHelper.IndexOf(text, "</" + element + ">", startTag);
				if (endTag == -1)
				{
					return "";
				}
				int startPos = startTag + ("<" + element + ">").Length;
				return text.Substring(startPos, endTag - startPos);
			}
			else
			{
				return "";
			}
	}
	#endregion

	#region Restore to Default
	/// <summary>
	/// The current options must be written to a chosen file first; cancelling the dialog leaves
	/// everything unchanged. After the backup rotation, every option collection is emptied and Save
	/// writes the empty set to the profile file. The user settings in _TangibleUser are left
	/// untouched.
	/// </summary>
	public static void BackupAndResetOptions()
	{
		const string optionType = ".opt";

		string save = UI.SelectSaveFile("Save Existing " + App.ProductName + " Options", "", "", OptionsFolder.LastUsed, App.ProductName.Replace('/', ' ') + optionType, UI.MainForm);

		if (save.Length == 0)
		{
			UI.ShowInformation(UI.MainForm, "You must save your existing options before restoring the default settings.");
			return;
		}

		WriteOptionsFile(save, OptionsXml);

		OptionsFolder.LastUsed = System.IO.Path.GetDirectoryName(save);

		BackupSettingsFiles();

		SimpleOptions = new System.Collections.Generic.Dictionary<string, string>();

		BypassConversionTypes.Clear();

		StringReplacements.Clear();
		StackAllocationTypes.Clear();
		TypeReplacements.Clear();
		MemberReplacements.Clear();
		Save();
	}
	#endregion

	#region Import
	public static void ImportOptions()
	{
		const string optionType = ".opt";

		// LastUsed is updated as soon as a file is chosen, even if the overwrite is then declined.
		string import = UI.SelectFile("Import from " + App.ProductName + " Options File", "", optionType, OptionsFolder.LastUsed, App.ProductName.Replace('/', ' ') + optionType, UI.MainForm);

		if (import.Length > 0)
		{
			OptionsFolder.LastUsed = System.IO.Path.GetDirectoryName(import);

			if (UI.Confirm(UI.MainForm, "The existing options will be overwritten - continue?", true))
			{
				// The result is not checked, because a rejected file already shows its own error
				// and leaves the options as they were.
				LoadOptionsFile(import);
			}
		}
	}

	/// <summary>
	/// Backs up the files first, even when the chosen file is then rejected. An empty path returns
	/// false without reading anything. Content with no "&lt;options&gt;" tag shows an error and
	/// changes nothing. Otherwise simple options are always rebuilt, while each other collection is
	/// cleared only when its own section is present and closed, so missing sections keep their
	/// current entries.
	/// </summary>
	private static bool LoadOptionsFile(string path)
	{
		BackupSettingsFiles();

		if (path.Length > 0)
		{
			string contents;
			FileUtility.ReadFile(path, out contents);

			if (StringHelper.IndexOf(contents, "<options>") == -1)
			{
				UI.ShowError("The file selected is not in the format expected for " + App.ProductName + " options.");
				return false;
			}

			ParseSimpleOptions(contents);

			ParseBypassConversionTypes(contents);

			ParseStringReplacements(contents);
			ParseStackAllocationTypes(contents);
			ParseTypeReplacements(contents);

			return true;
		}

		return false;
	}
	#endregion
	#endregion

	/// <summary>
	/// Walks every '&lt;' between the section's opening and closing tags. The name runs up to the
	/// next '&gt;', and the value runs to the matching closing tag, which must also fall inside the
	/// section. For "&lt;a&gt;1&lt;/a&gt;" this stores a = "1" and restarts the scan inside
	/// "&lt;/a&gt;". A tag with no matching close is stepped past one character at a time, and the
	/// first value wins when a name appears twice.
	/// </summary>
	private static void ParseSimpleOptions(string contents)
	{
		SimpleOptions = new System.Collections.Generic.Dictionary<string, string>();

		int simpleIndex = StringHelper.IndexOf(contents, "<simple_options>");
		if (simpleIndex > -1)
		{
			int simpleEnd = StringHelper.IndexOf(contents, "</simple_options", simpleIndex);
			if (simpleEnd > -1)
			{
				int index = simpleIndex;
				while ((index = contents.IndexOf('<', index + 1)) > -1 && index < simpleEnd)
				{
					int right = contents.IndexOf('>', index);
						string _option = contents.Substring(index + 1, right - index - 1).Trim();

						int closing = StringHelper.IndexOf(contents, "</" + _option + ">", right);
					if (closing > -1 && closing < simpleEnd)
					{
						string value;
						// An empty element such as "<a></a>" has its closing tag directly after
						// '>', which gives an empty value.
						if (closing == right + 1)
						{
							value = "";
						}
						else
						{
							value = contents.Substring(right + 1, closing - right - 1);
						}

						if (!SimpleOptions.ContainsKey(_option))
						{
							SimpleOptions.Add(_option, value);
						}
						index = closing + _option.Length;
					}
				}
			}
		}
	}
	/// <summary>
	/// Items not listed here get an empty Color value.
	/// </summary>
	public static System.Drawing.Color GetDefaultSnippetColor(SnippetColorItem item)
	{
		switch (item)
		{
			case SnippetColorItem.KeywordItems:
				return System.Drawing.Color.Blue;
			case SnippetColorItem.TypeItems:
				return System.Drawing.Color.Teal;
			case SnippetColorItem.CommentItems:
				return System.Drawing.Color.Green;
			case SnippetColorItem.PreprocessorTermItems:
				return System.Drawing.Color.Gray;
			case SnippetColorItem.StringLiteralItems:
				return System.Drawing.Color.DarkRed;
			case SnippetColorItem.IncludeFilesOrModuleNames:
				return System.Drawing.Color.DarkRed;
			default:
				return new System.Drawing.Color();
		}
	}
	/// <summary>
	/// Items without an entry already fall back to the default in GetSnippetColor, so only existing
	/// entries are rewritten, using the known colour name such as "Blue".
	/// </summary>
	public static void ResetSnippetColor(SnippetColorItem item)
	{
		if (_TangibleUser.SnippetColorCodings.ContainsKey(item))
		{
			_TangibleUser.SnippetColorCodings[item] = GetDefaultSnippetColor(item).Name;
		}
	}
	public static System.Drawing.Color GetSnippetColor(SnippetColorItem item)
	{
		if (_TangibleUser.SnippetColorCodings.ContainsKey(item))
		{
			// Stored by name, or as "#RRGGBB" for a colour without a known name.
			return System.Drawing.ColorTranslator.FromHtml(_TangibleUser.SnippetColorCodings[item]);
		}

		return GetDefaultSnippetColor(item);
	}

	/// <summary>
	/// ColorTranslator.ToHtml gives a known colour's name or "#RRGGBB" otherwise, which is the form
	/// GetSnippetColor reads back through FromHtml.
	/// </summary>
	public static void SetSnippetColor(SnippetColorItem item, System.Drawing.Color color)
	{
		if (_TangibleUser.SnippetColorCodings.ContainsKey(item))
		{
			_TangibleUser.SnippetColorCodings[item] = System.Drawing.ColorTranslator.ToHtml(color);
		}
		else
		{
			_TangibleUser.SnippetColorCodings.Add(item, System.Drawing.ColorTranslator.ToHtml(color));
		}
	}

	/// <summary>
	/// For example, "C# Option's A::B" becomes "csharp_options_a.b". Different display keys can map
	/// to the same element name and so share one entry.
	/// </summary>
	private static string ToElementName(string option)
	{
		return option.ToLower().Replace(' ', '_').Replace('-', '_').Replace("+", "plus").Replace("#", "sharp").Replace("'", "").Replace("::", ".");
	}

	#region GetString
	/// <summary>
	/// Because the key is normalized, callers can use the display form or the element form and
	/// reach the same entry.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static string GetString(string key, string defaultValue)
	{
		string value;
		if (SimpleOptions.TryGetValue(ToElementName(key), out value))
		{
			return value;
		}
		return defaultValue;
	}

	/// <summary>
	/// Convert.ToBoolean accepts only "true" or "false" in any letter case and throws
	/// FormatException on other stored text.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static bool GetBool(string key, bool defaultValue)
	{
		return System.Convert.ToBoolean(GetString(key, defaultValue ? "true" : "false"));
	}

	/// <summary>
	/// int.Parse throws on stored text that is not a number, because the default is used only when
	/// the key is absent.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static int GetInt(string key, int defaultValue)
	{
		return int.Parse(GetString(key, defaultValue.ToString()));
	}

	/// <summary>
	/// Stored text is looked up in enumToValue. Unknown text, or any exception, falls back to
	/// enumToValue[defaultValue], so defaultValue must be a key of that dictionary. A value written
	/// by SetEnum is stored as the member name, so that name must be a key for it to read back.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static T GetEnum<T>(string key, string defaultValue, System.Collections.Generic.Dictionary<string, T> enumToValue) where T: struct
	{
		try
		{
			string stored = GetString(key, defaultValue);
				T value;
				if (enumToValue.TryGetValue(stored, out value))
				{
					return value;
				}
				return enumToValue[defaultValue];
		}
		catch
		{
			return enumToValue[defaultValue];
		}
	}
	#endregion
	#region SetString
	/// <summary>
	/// The key is normalized before lookup, so the stored key matches the element name that
	/// SimpleOptionsXml writes and ParseSimpleOptions reads back.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static void SetString(string key, string value)
	{
		key = ToElementName(key);
		if (SimpleOptions.ContainsKey(key))
		{
			SimpleOptions[key] = value;
		}
		else
		{
			SimpleOptions.Add(key, value);
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static void SetBool(string key, bool value)
	{
		if (value)
		{
			SetString(key, "true");
		}
		else
		{
			SetString(key, "false");
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	/// <summary>
	/// Enum.IsDefined filters out values that have no member, such as a cast integer, and those are
	/// ignored without a message.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static void SetEnum<T>(string key, T value)
	{
		if (System.Enum.IsDefined(typeof(T), value))
		{
			SetString(key, value.ToString());
		}
	}
	#endregion

	[System.Diagnostics.DebuggerHidden]
	public static void RemoveSetting(string key)
	{
		if (SimpleOptions.ContainsKey(ToElementName(key)))
		{
			SimpleOptions.Remove(ToElementName(key));
		}
	}

	/// <summary>
	/// Normalizes the key in the same way as GetString and SetString.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static bool Contains(string key)
	{
		return SimpleOptions.ContainsKey(ToElementName(key));
	}

	#region GetString
	/// <summary>
	/// Reads from the user file's settings using the raw key, with no normalization.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static string Load(string key, string defaultValue)
	{
		string value;
		if (_TangibleUser.SimpleSettings.TryGetValue(key, out value))
		{
			return value;
		}
		return defaultValue;
	}

	/// <summary>
	/// Convert.ToBoolean throws on stored text other than "true" or "false".
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static bool Load(string key, bool defaultValue)
	{
		if (defaultValue)
		{
			return System.Convert.ToBoolean(Load(key, "true"));
		}
		return System.Convert.ToBoolean(Load(key, "false"));
	}

	[System.Diagnostics.DebuggerHidden]
	public static int LoadInt(string key, int defaultValue)
	{
		return int.Parse(Load(key, defaultValue.ToString()));
	}

	[System.Diagnostics.DebuggerHidden]
	public static long Load(string key, long defaultValue)
	{
		return long.Parse(Load(key, defaultValue.ToString()));
	}

	/// <summary>
	/// SaveFloat and this method both use the current culture's number format, so a value reads
	/// back only under a culture that matches the one it was written with.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static float LoadFloat(string key, float defaultValue)
	{
		return System.Convert.ToSingle(Load(key, defaultValue.ToString()));
	}

	/// <summary>
	/// Enum.TryParse accepts member names and also numeric text, and a parse failure or any
	/// exception returns defaultValue.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static T LoadEnum<T>(string key, T defaultValue)
	where T: struct
	{
		try
		{
			T enumValue;
			if (System.Enum.TryParse(Load(key, defaultValue.ToString()), out enumValue))
			{
			return enumValue;
			}
			return defaultValue;
		}
		catch
		{
			return defaultValue;
		}
	}
	#endregion
	#region SetString
	/// <summary>
	/// Overwrites or adds the entry in memory, and the change reaches disk only when Close writes
	/// the user file.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static void Save(string key, string value)
	{
		if (_TangibleUser.SimpleSettings.ContainsKey(key))
		{
			_TangibleUser.SimpleSettings[key] = value;
		}
		else
		{
			_TangibleUser.SimpleSettings.Add(key, value);
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static void Save(string key, bool value)
	{
		if (value)
		{
			Save(key, "true");
		}
		else
		{
			Save(key, "false");
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static void SaveInt(string key, int value)
	{
		Save(key, value.ToString());
	}

	[System.Diagnostics.DebuggerHidden]
	public static void Save(string key, long value)
	{
		Save(key, value.ToString());
	}

	[System.Diagnostics.DebuggerHidden]
	public static void SaveFloat(string key, float value)
	{
		Save(key, value.ToString());
	}

	/// <summary>
	/// Values with no defined member are ignored; defined ones are stored as their member name,
	/// which LoadEnum parses back.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static void SaveEnum<T>(string key, T value)
	{
		if (System.Enum.IsDefined(typeof(T), value))
		{
			Save(key, value.ToString());
		}
	}
	#endregion

	[System.Diagnostics.DebuggerHidden]
	public static void Remove(string key)
	{
		if (_TangibleUser.SimpleSettings.ContainsKey(key))
		{
			_TangibleUser.SimpleSettings.Remove(key);
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static System.Collections.Generic.List<string> _g3089(string key)
	{
		return null;
	}

	[System.Diagnostics.DebuggerHidden]
	public static void _g3090(string key, System.Collections.Generic.List<string> values)
	{
	}

	#region HistoryItems
	public static void Copyright_LorriVik_g3091(string category, string key, string value)
	{
	}

	public static string _g3092(string category, string key)
	{
		return "";
	}

	/// <summary>
	/// The value records the three positions and today's short date, for example 3, 10 and 0 become
	/// "3@10@0@" followed by the date. An earlier pair with the same key is removed first, so each
	/// key appears once and the newest entry sits at the end of the list.
	/// </summary>
	public static void AddHistoryItem(string category, string key, int position1, int position2, int position3)
	{
		string charPositions = position1.ToString() + "@" + position2.ToString() + "@" + position3.ToString() + "@" + System.DateTime.Now.ToShortDateString();
		if (!_TangibleUser.HistoryItems.ContainsKey(category))
		{
			_TangibleUser.HistoryItems.Add(category, new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>());
		}
		else
		{
			System.Collections.Generic.KeyValuePair<string, string> kvp;
			if (FindHistoryItem(key, _TangibleUser.HistoryItems[category], out kvp))
			{
				_TangibleUser.HistoryItems[category].Remove(kvp);
			}
		}
		var newItem = new System.Collections.Generic.KeyValuePair<string, string>(key, charPositions);
		_TangibleUser.HistoryItems[category].Add(newItem);
	}

	public static void RemoveHistory(string category)
	{
		if (_TangibleUser.HistoryItems.ContainsKey(category))
		{
			_TangibleUser.HistoryItems.Remove(category);
		}
	}

	public static void ClearHistory()
	{
		_TangibleUser.HistoryItems.Clear();
	}

	/// <summary>
	/// Returns the live dictionary, so changes made by callers are what Close writes.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> ConversionHistory
	{
		get
		{
			return _TangibleUser.HistoryItems;
		}
	}
	#endregion

	#region StringReplacements
	/// <summary>
	/// Reads each &lt;replacement&gt; block inside the section, with every field lookup bounded by
	/// that block's closing tag. A boolean is true only for the exact text "true", and a missing
	/// field gives "" or false.
	/// </summary>
	private static void ParseStringReplacements(string contents)
	{
		int stringIndex = StringHelper.IndexOf(contents, "<string_replacements>");
		if (stringIndex > -1)
		{
			int stringEnd = StringHelper.IndexOf(contents, "</string_replacements", stringIndex);
			if (stringEnd > -1)
			{
				StringReplacements.Clear();

				int index = stringIndex;
				while ((index = StringHelper.IndexOf(contents, "<replacement>", index + 1)) > -1 && index < stringEnd)
				{
					int closing = StringHelper.IndexOf(contents, "</replacement>", index);
					if (closing == -1)
					{
						break;
					}

					string find = GetElementValue(contents, "find", index, closing);
					string replace = GetElementValue(contents, "replace", index, closing);

					bool active = GetElementValue(contents, "active", index, closing) == "true";
					bool regex = GetElementValue(contents, "regex", index, closing) == "true";
					bool matchCase = GetElementValue(contents, "match_case", index, closing) == "true";
					bool matchInStringLiterals = GetElementValue(contents, "match_in_string_literals", index, closing) == "true";
					bool matchWholeWord = GetElementValue(contents, "match_whole_word", index, closing) == "true";
					bool postConversion = GetElementValue(contents, "post_conversion", index, closing) == "true";

					// The sixth constructor argument is always false, and the match_in_comments
					// element is not read back.
					StringReplacements.Add(new StringReplacements.StringReplacement(find, replace, active, postConversion, matchCase, false, matchInStringLiterals, matchWholeWord, regex));

					index = closing;
				}
			}
		}
	}

	/// <summary>
	/// Entries are separated by a blank line, and match_in_comments is always written as false.
	/// Values are written without escaping, while GetElementValue reads up to the next closing tag,
	/// so a value must not contain that closing tag if it is to read back intact.
	/// </summary>
	private static string StringReplacementsXml
	{
		get
		{
			var sb = new System.Text.StringBuilder();

			sb.Append("\r\n  <string_replacements>");

			bool first = true;
				foreach (StringReplacements.StringReplacement replacement in StringReplacements.Replacements)
				{
					if (!first)
					{
						sb.Append("\r\n");
					}
					else
					{
						first = false;
					}

					sb.Append("\r\n    <replacement>");
					sb.Append("\r\n      <find>" + replacement.searchValue + "</find>");
					sb.Append("\r\n      <replace>" + replacement.replacementValue + "</replace>");
					sb.Append("\r\n      <active>" + (replacement.isActive ? "true" : "false") + "</active>");
					sb.Append("\r\n      <regex>" + (replacement.isRegularExpression ? "true" : "false") + "</regex>");
					sb.Append("\r\n      <match_case>" + (replacement.matchCase ? "true" : "false") + "</match_case>");
					sb.Append("\r\n      <match_in_string_literals>" + (replacement.replaceInsideQuotes ? "true" : "false") + "</match_in_string_literals>");
					sb.Append("\r\n      <match_in_comments>false</match_in_comments>");
					sb.Append("\r\n      <match_whole_word>" + (replacement.useWordBoundaries ? "true" : "false") + "</match_whole_word>");
					sb.Append("\r\n      <post_conversion>" + (replacement.approxMatch ? "true" : "false") + "</post_conversion>");
					sb.Append("\r\n    </replacement>");
				}

			sb.Append("\r\n  </string_replacements>");

			return sb.ToString();
		}
	}
	#endregion

	/// <summary>
	/// This section and the type replacements and bypass sections all use a "&lt;type&gt;" tag, so
	/// each loop stops at its own section's closing position. Fields are read by name, so their
	/// order in the file does not matter.
	/// </summary>
	private static void ParseStackAllocationTypes(string contents)
	{
		int stackIndex = StringHelper.IndexOf(contents, "<stack_allocation_types>");
		if (stackIndex > -1)
		{
			int stackEnd = StringHelper.IndexOf(contents, "</stack_allocation_types", stackIndex);
			if (stackEnd > -1)
			{
				StackAllocationTypes.Clear();

				int index = stackIndex;
				while ((index = StringHelper.IndexOf(contents, "<type>", index + 1)) > -1 && index < stackEnd)
				{
					int closing = StringHelper.IndexOf(contents, "</type>", index);
					if (closing == -1)
					{
						break;
					}

					string fullyQualifiedType = GetElementValue(contents, "fully_qualified_type", index, closing);
					bool valueParamsConst = GetElementValue(contents, "value_parameters_are_const", index, closing) == "true";
					bool paramsAlwaysRef = GetElementValue(contents, "parameters_are_always_reference", index, closing) == "true";
					bool variablesRefIfPoss = GetElementValue(contents, "variables_are_reference_if_possible", index, closing) == "true";

					// The flags are passed in a different order from the one the writer emits them
					// in, and are matched by element name.
					StackAllocationTypes.Add(fullyQualifiedType, valueParamsConst, paramsAlwaysRef, variablesRefIfPoss);

					index = closing;
				}
			}
		}
	}

	private static string StackAllocationTypesXml
	{
		get
		{
			var sb = new System.Text.StringBuilder();

			sb.Append("\r\n  <stack_allocation_types>");

			bool first = true;
				foreach (StackAllocationType stackType in StackAllocationTypes.Types)
				{
					if (!first)
					{
						sb.Append("\r\n");
					}
					else
					{
						first = false;
					}

					sb.Append("\r\n    <type>");
					sb.Append("\r\n      <fully_qualified_type>" + stackType.FullyQualifiedType + "</fully_qualified_type>");
					sb.Append("\r\n      <variables_are_reference_if_possible>" + (stackType.VariablesAreReferenceIfPossible ? "true" : "false") + "</variables_are_reference_if_possible>");
					sb.Append("\r\n      <parameters_are_always_reference>" + (stackType.ParametersAreAlwaysReference ? "true" : "false") + "</parameters_are_always_reference>");
					sb.Append("\r\n      <value_parameters_are_const>" + (stackType.ValueParametersAreConst ? "true" : "false") + "</value_parameters_are_const>");
					sb.Append("\r\n    </type>");
				}

			sb.Append("\r\n  </stack_allocation_types>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// For each &lt;type&gt; block the type pair is registered first, then every &lt;member&gt;
	/// before that block's closing tag is added under the original type name. The numeric fields go
	/// through OptionValueParser.ParseIntOrZero.
	/// </summary>
	private static void ParseTypeReplacements(string contents)
	{
		int typeIndex = StringHelper.IndexOf(contents, "<type_replacements>");
		if (typeIndex > -1)
		{
			int typeEnd = StringHelper.IndexOf(contents, "</type_replacements", typeIndex);
			if (typeEnd > -1)
			{
				TypeReplacements.Clear();
				MemberReplacements.Clear();

				int index = typeIndex;
				while ((index = StringHelper.IndexOf(contents, "<type>", index + 1)) > -1 && index < typeEnd)
				{
					int typeClosing = StringHelper.IndexOf(contents, "</type>", index);
					if (typeClosing == -1)
					{
						break;
					}

					string originalType = GetElementValue(contents, "original_type", index, typeClosing);
					string typeReplacement = GetElementValue(contents, "replacement_type", index, typeClosing);

					// Both names are passed by reference, so TrimNames may rewrite them before they
					// are registered and used as the member key.
					TypeReplacements.TrimNames(ref originalType, ref typeReplacement);

					TypeReplacements.Add(originalType, typeReplacement);

					int memberIndex = index;
					while ((memberIndex = StringHelper.IndexOf(contents, "<member>", memberIndex + 1)) > -1 && memberIndex < typeClosing)
					{
						int memberClosing = StringHelper.IndexOf(contents, "</member>", memberIndex);
						if (memberClosing == -1)
						{
							break;
						}

						string name = GetElementValue(contents, "original_name", memberIndex, memberClosing);
						bool instance = GetElementValue(contents, "original_instance", memberIndex, memberClosing) == "true";
						bool method = GetElementValue(contents, "original_method", memberIndex, memberClosing) == "true";
						bool constructor = GetElementValue(contents, "original_constructor", memberIndex, memberClosing) == "true";
						int argumentCount = OptionValueParser.ParseIntOrZero(GetElementValue(contents, "original_argument_count", memberIndex, memberClosing));

						bool commentOriginal = GetElementValue(contents, "include_commented_original_statement", memberIndex, memberClosing) == "true";
						int becomingInstanceNumber = OptionValueParser.ParseIntOrZero(GetElementValue(contents, "argument_becoming_instance", memberIndex, memberClosing));
						string memberReplacement = GetElementValue(contents, "replacement_name", memberIndex, memberClosing);
						bool instanceReplacement = GetElementValue(contents, "replacement_instance", memberIndex, memberClosing) == "true";
						bool methodReplacement = GetElementValue(contents, "replacement_method", memberIndex, memberClosing) == "true";
						bool constructorReplacement = GetElementValue(contents, "replacement_constructor", memberIndex, memberClosing) == "true";
						string replacementClass = GetElementValue(contents, "replacement_class", memberIndex, memberClosing);
						string replacementArgumentList = GetElementValue(contents, "replacement_argument_list", memberIndex, memberClosing);

						MemberReplacements.Add(originalType, new MemberReplacementRule(name, instance, method, constructor, argumentCount, memberReplacement, instanceReplacement, methodReplacement, constructorReplacement, replacementClass, becomingInstanceNumber, commentOriginal, replacementArgumentList));

						memberIndex = memberClosing;
					}

					index = typeClosing;
				}
			}
		}
	}

	/// <summary>
	/// Every type gets a &lt;members&gt; element, which stays empty when no member rules are stored
	/// under its original name.
	/// </summary>
	private static string TypeReplacementsXml
	{
		get
		{
			var sb = new System.Text.StringBuilder();

			sb.Append("\r\n  <type_replacements>");

			bool firstType = true;
				foreach (string originalType in TypeReplacements.OriginalTypes)
				{
					if (!firstType)
					{
						sb.Append("\r\n");
					}
					else
					{
						firstType = false;
					}

					sb.Append("\r\n    <type>");
					sb.Append("\r\n      <original_type>" + originalType + "</original_type>");
					sb.Append("\r\n      <replacement_type>" + TypeReplacements.GetReplacementType(originalType) + "</replacement_type>");
					sb.Append("\r\n      <members>");

					System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.List<MemberReplacementRule>> memberReplacements = MemberReplacements.ByOriginalType;
					if (memberReplacements.ContainsKey(originalType))
					{
						bool firstMember = true;
							foreach (MemberReplacementRule member in memberReplacements[originalType])
							{
								if (!firstMember)
								{
									sb.Append("\r\n");
								}
								else
								{
									firstMember = false;
								}

								sb.Append("\r\n        <member>");
								sb.Append("\r\n          <original_name>" + member.OriginalName + "</original_name>");
								sb.Append("\r\n          <original_instance>" + (member.OriginalIsInstance ? "true" : "false") + "</original_instance>");
								sb.Append("\r\n          <original_method>" + (member.OriginalIsMethod ? "true" : "false") + "</original_method>");
								sb.Append("\r\n          <original_constructor>" + (member.OriginalIsConstructor ? "true" : "false") + "</original_constructor>");
								sb.Append("\r\n          <original_argument_count>" + member.OriginalArgumentCount.ToString() + "</original_argument_count>");
								sb.Append("\r\n          <include_commented_original_statement>" + (member.IncludeCommentedOriginal ? "true" : "false") + "</include_commented_original_statement>");
								sb.Append("\r\n          <argument_becoming_instance>" + member.ArgumentBecomingInstance.ToString() + "</argument_becoming_instance>");
								sb.Append("\r\n          <replacement_name>" + member.ReplacementName + "</replacement_name>");
								sb.Append("\r\n          <replacement_instance>" + (member.ReplacementIsInstance ? "true" : "false") + "</replacement_instance>");
								sb.Append("\r\n          <replacement_method>" + (member.ReplacementIsMethod ? "true" : "false") + "</replacement_method>");
								sb.Append("\r\n          <replacement_constructor>" + (member.ReplacementIsConstructor ? "true" : "false") + "</replacement_constructor>");
								sb.Append("\r\n          <replacement_class>" + member.ReplacementClass + "</replacement_class>");
								sb.Append("\r\n          <replacement_argument_list>" + member.ReplacementArgumentList + "</replacement_argument_list>");
								sb.Append("\r\n        </member>");
							}
					}

					sb.Append("\r\n      </members>");
					sb.Append("\r\n    </type>");
				}

			sb.Append("\r\n  </type_replacements>");

			return sb.ToString();
		}
	}

	public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _g3107(string name)
	{
		return null;
	}

	public static System.Collections.Generic.List<string> ConversionGroups
	{
		get
		{
			return null;
		}
	}

	public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>.KeyCollection _g3109
	{
		get
		{
			return null;
		}
	}

	public static void _g3110(string key, string value)
	{
	}

	public static void Copyright_LorriVik_g3111(string key)
	{
	}

	public static bool _g3112(string key)
	{
		return false;
	}

	public static void _g3113(string key, string value)
	{
	}

	public static bool _g3114(string key, string value)
	{
		return false;
	}

	public static void _g3115(string key)
	{
	}

	public static void Copyright_LorriVik_g3116(string key, string name, string value)
	{
	}

	#region BypassConversion
	/// <summary>
	/// The setter replaces the list object itself, and later parsing clears and fills whichever
	/// list is current.
	/// </summary>
	public static System.Collections.Generic.List<string> BypassConversionTypeNames
	{
		get
		{
			return BypassConversionTypes;
		}
		set
		{
			BypassConversionTypes = value;
		}
	}

	private static string BypassConversionXml
	{
		get
		{
			var sb = new System.Text.StringBuilder();

			sb.Append("\r\n  <bypass_conversion_types>");

			foreach (string type in BypassConversionTypes)
			{
				sb.Append("\r\n    <type>" + type + "</type>");
			}

			sb.Append("\r\n  </bypass_conversion_types>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Collects each &lt;type&gt; text in file order and keeps duplicates. The search resumes one
	/// character after the last opening tag, which also reaches the next entry.
	/// </summary>
	private static void ParseBypassConversionTypes(string contents)
	{
		int bypassIndex = StringHelper.IndexOf(contents, "<bypass_conversion_types>");
		if (bypassIndex > -1)
		{
			int bypassEnd = StringHelper.IndexOf(contents, "</bypass_conversion_types", bypassIndex);
			if (bypassEnd > -1)
			{
				BypassConversionTypes.Clear();

				int index = bypassIndex;
				while ((index = StringHelper.IndexOf(contents, "<type>", index + 1)) > -1 && index < bypassEnd)
				{
					int closing = StringHelper.IndexOf(contents, "</type>", index);
					if (closing == -1)
					{
						break;
					}

					string type = GetElementValue(contents, "type", index, closing);

					BypassConversionTypes.Add(type);
				}
			}
		}
	}

	/// <summary>
	/// Appends the marker after every match of each bypass type, and also after its name without
	/// the namespace, for example "A.B.Foo" is marked both as "A.B.Foo" and as "Foo". RemoveBypassMarkers strips
	/// all markers afterwards.
	/// </summary>
	public static void MarkBypassConversionTypes(ref string code)
	{
		foreach (string type in BypassConversionTypes)
		{
			int index = -1;
			// The marker is inserted after the match, so searching from one past the match start
			// does not find the same occurrence again.
			while ((index = CodeText.IndexOfText(code, type, index + 1, true)) > -1)
			{
					code = code.Insert(index + type.Length, BypassMarker);
			}

			int period = type.LastIndexOf('.');
			if (period > -1)
			{
				string noNamespace = type.Substring(period + 1);
				int index3 = -1;
				while ((index3 = CodeText.IndexOfText(code, noNamespace, index3 + 1, true)) > -1)
				{
						code = code.Insert(index3 + noNamespace.Length, BypassMarker);
				}
			}
		}
	}

	/// <summary>
	/// Removes every occurrence of the marker in a single plain replace.
	/// </summary>
	public static void RemoveBypassMarkers(ref string code)
	{
		code = code.Replace(BypassMarker, "");
	}
	#endregion

	public static System.Collections.Generic.List<string> _g3123
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static void Copyright_LorriVik_g3126()
	{
	}

	public static System.Collections.Generic.List<string> _g3127
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static System.Collections.Generic.List<string> _g3130
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> _g3133
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> Copyright_LorriVik_g3136
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static System.Collections.Generic.List<string> _g3139
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static System.Collections.Generic.List<string> _g3142
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static bool _g3145(string name)
	{
		return false;
	}

	public static System.Collections.Generic.List<string> Copyright_LorriVik_g3146
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static bool _g3149(string name)
	{
		return false;
	}

	public static System.Collections.Generic.List<string> _g3150
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public static bool _g3153(string name)
	{
		return false;
	}

	/// <summary>
	/// Returns the first pair whose key is equal by ordinal comparison, and a default pair with
	/// false when no pair matches.
	/// </summary>
	private static bool FindHistoryItem(string key, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> items, out System.Collections.Generic.KeyValuePair<string, string> found)
	{
		foreach (System.Collections.Generic.KeyValuePair<string, string> kvp in items)
		{
			if (kvp.Key == key)
			{
				found = kvp;
				return true;
			}
		}
		found = new System.Collections.Generic.KeyValuePair<string, string>();
		return false;
	}

	/// <summary>
	/// The user file has a single " - Bak.usr" copy that is overwritten each time. The options file
	/// rotates through five slots, " - Bak.opt" and " - Bak2.opt" to " - Bak5.opt". It copies into
	/// the first missing slot and then deletes the slot after it, so a gap remains where the next
	/// backup will go.
	/// </summary>
	private static void BackupSettingsFiles()
	{
		if (System.IO.File.Exists(UserFilePath))
		{
			string originalBackup = UserFilePath.Replace(App.ProductName.Replace('/', ' ') + UserFileExtension, App.ProductName.Replace('/', ' ') + " - Bak.usr");

			System.IO.File.Copy(UserFilePath, originalBackup, true);
		}

		if (System.IO.File.Exists(OptionsFilePath))
		{
			int filled = -1;

			// For example, if slots 1, 2 and 4 exist, the copy goes to slot 3 and slot 4 is
			// deleted afterwards.
			for (int i = 1; i <= 5; i++)
			{
				string backup = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OptionsFileExtension, App.ProductName.Replace('/', ' ') + " - Bak" + (i == 1 ? "" : i.ToString()) + OptionsFileExtension);

				if (!System.IO.File.Exists(backup))
				{
					System.IO.File.Copy(OptionsFilePath, backup, true);
					filled = i;
					break;
				}
			}

			// When all five slots exist and none is free, slot 1 is overwritten and slot 2 becomes
			// the next gap.
			if (filled == -1)
			{
				string originalBackup = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OptionsFileExtension, App.ProductName.Replace('/', ' ') + " - Bak.opt");

				System.IO.File.Copy(OptionsFilePath, originalBackup, true);

				filled = 1;
			}

			int overwrite;
			// Filling slot 5 wraps around, so slot 1 is deleted next.
			if (filled == 5)
			{
				overwrite = 1;
			}
			else
			{
				overwrite = filled + 1;
			}

			string toDelete = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OptionsFileExtension, App.ProductName.Replace('/', ' ') + " - Bak" + (overwrite == 1 ? "" : overwrite.ToString()) + OptionsFileExtension);
			if (System.IO.File.Exists(toDelete))
			{
				System.IO.File.Delete(toDelete);
			}
		}
	}

	/// <summary>
	/// Builds "&lt;folder&gt;\&lt;company&gt; Inc\&lt;product&gt;" under the roaming application
	/// data folder. If that throws or is empty, it tries the local application data folder, and
	/// then the common application data folder. The folder is recomputed and created if missing on
	/// every access.
	/// </summary>
	public static string ProfileFolder
	{
		get
		{
			string profileName = System.IO.Path.DirectorySeparatorChar + App.CompanyName + " Inc" + System.IO.Path.DirectorySeparatorChar + App.ProductName;
			string profileFolder = "";
			bool badAppDataPath = false;

			try
			{
				profileFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + profileName;
					if (string.IsNullOrEmpty(profileFolder))
					{
					badAppDataPath = true;
					}
			}
			catch
			{
				badAppDataPath = true;
			}

			if (badAppDataPath)
			{
				bool badCommonPath = false;

				try
				{
					profileFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + profileName;
						if (string.IsNullOrEmpty(profileFolder))
						{
					badCommonPath = true;
						}
				}
				catch
				{
					badCommonPath = true;
				}

				if (badCommonPath)
				{
					try
					{
						profileFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + profileName;
					}
					catch
					{
					}
				}
			}

			if (!System.IO.Directory.Exists(profileFolder))
			{
				System.IO.Directory.CreateDirectory(profileFolder);
			}

			return profileFolder;
		}
	}
}
