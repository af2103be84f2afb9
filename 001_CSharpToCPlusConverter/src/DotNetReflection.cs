/*
 * Finds and loads .NET class-library assemblies through Mono.Cecil, either from classic framework
 * GAC folders or from the newest version folder of each shared .NET Core runtime folder, as chosen
 * by UsingDotNetFramework and UsingDotNet. Loaded AssemblyDefinitions, type-name parts, base-type
 * details and params-array flags go into static caches kept in separate framework and core
 * dictionaries, so an entry made under one setting is not seen under the other. Name helpers strip
 * generic backtick suffixes and array suffixes from Cecil full names, and inheritance walkers
 * gather members, interfaces and indexer names from a type and its resolvable base types.
 * Project-file text is scanned for Reference, COMReference and ProjectReference items. Each item
 * either goes into a set of platform assemblies in use or becomes a ProcessedFileInfo, found in
 * build output or a remembered folder, or left unresolved. The static constructor fills the GAC
 * fields that all later lookups read.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using Mono.Collections.Generic;

/*
' This class is used to use .NET assemblies in reflection.
*/
	internal static class DotNetReflection
	{
		/// <summary>
		/// Key under which TorbeLio stores the last folder used to resolve assemblies; only
		/// _destinationAssembliesLocation reads and writes it.
		/// </summary>
		private const string LastAssemblyResolutionFolderSetting = "Last Assembly Resolution Folder";

		/// <summary>
		/// Runs once, before any static member is first used, so the GAC root, the chosen GAC
		/// version and the mscorlib path are fixed for the rest of the process. If ProgramFiles is
		/// unset, the null concatenates as an empty string and the shared path becomes just
		/// "\dotnet\shared".
		/// </summary>
		static DotNetReflection()
		{
			DetermineUseOfFrameworkAssemblies();

			_netCoreAppUsersDotnetPath = Environment.GetEnvironmentVariable("ProgramFiles") + @"\dotnet\shared";
		}

		public static string _mscorlib => "mscorlib";
		public static string _corLib => "System.Private.CoreLib";

		/// <summary>
		/// A new list is built on every read, so a caller may change it without touching other
		/// callers. The extra VB compatibility library is included only while App._convertingFromVB
		/// is set at the moment of the read.
		/// </summary>
		public static List<string> _microsoftLibraries
		{
			get
			{
				List<string> libraries = new List<string>() { _mscorlib, "System", "PresentationCore", "PresentationFramework", "System.Configuration", "System.Core", "System.Data", "System.Data.DataSetExtensions", "System.Drawing", "System.EnterpriseServices", "System.Linq", "System.Numerics", "System.Web", "System.Web.Mobile", "System.Web.Mvc", "System.Web.Services", "System.Windows.Forms", "System.Windows.Presentation", "System.Xml", "WindowsBase" };
				if (App._convertingFromVB)
				{
					libraries.Add("Microsoft.VisualBasic.Compatibility");
				}
				return libraries;
			}
		}

		/// <summary>
		/// Core counterpart of _microsoftLibraries, also rebuilt on every read; it begins with
		/// System.Private.CoreLib where the framework list begins with mscorlib.
		/// </summary>
		public static List<string> _dotNetCoreInteroperableAssemblies => new List<string>() { _corLib, "PresentationCore", "PresentationFramework", "System.Configuration", "System.Data.Common", "System.Data.DataSetExtensions", "System.Drawing", "System.Linq.Expressions", "System.Linq.Parallel", "System.Net.Http", "System.Private.Xml", "System.Runtime", "System.Web", "System.Windows.Forms", "System.Windows.Presentation", "System.Xml", "WindowsBase" };

		/// <summary>
		/// Full path of mscorlib.dll; GetConversionLibraryDetails derives the framework folder from
		/// it. Stays empty when no candidate file is found, and then no framework folder is
		/// offered.
		/// </summary>
		private static string _mscorlibLocation = "";
		/// <summary>
		/// Root folder that holds the GAC_* subfolders and is searched first. While it is empty,
		/// UsingGACFolder skips it.
		/// </summary>
		private static string _alwaysUseGACPath = "";
		/// <summary>
		/// Fallback root under SystemRoot. It is searched after _alwaysUseGACPath, and only when
		/// the two paths differ, so the same root is never scanned twice.
		/// </summary>
		private static readonly string _lastResortGACPath = Environment.GetEnvironmentVariable("SystemRoot") + @"\assembly";
		/// <summary>
		/// Search order matters: TryToGetLocationAndAssemblyName stops at the first hit, so an
		/// assembly in GAC_MSIL is chosen before a bitness-specific or plain GAC copy.
		/// </summary>
		private static readonly string[] GacFolders = new string[] {"GAC_MSIL", "GAC_64", "GAC_32", "GAC"};
		/// <summary>
		/// Version text cut from the folder name of the loaded System assembly. It picks one
		/// subfolder when a library has several version folders in the GAC; an empty value means
		/// the first subfolder is taken.
		/// </summary>
		private static string _selectedGACGoodVersion = "";
		/// <summary>
		/// Bitness filter for GAC lookups: when true, GAC_64 is skipped; when false, GAC_32 is
		/// skipped. GAC_MSIL and GAC are always searched.
		/// </summary>
		private static bool UsingGAC_32 = false;

		/// <summary>
		/// Keyed by AssemblyDefinition.FullName, the display name with version, culture and key
		/// token. Lookups match a key either exactly or when it contains the short name followed by
		/// a comma.
		/// </summary>
		private static readonly Dictionary<string, AssemblyDefinition> _assembliesFramework = new Dictionary<string, AssemblyDefinition>();
		private static readonly Dictionary<string, AssemblyDefinition> _assembliesCore = new Dictionary<string, AssemblyDefinition>();
		/// <summary>
		/// Results of GetTypeNameParts, keyed by the TypeReference object; the _Core twin below is
		/// used when UsingDotNet holds.
		/// </summary>
		private static readonly Dictionary<TypeReference, DotNetTypeNameParts> _typeRefToTypeNameParts = new Dictionary<TypeReference, DotNetTypeNameParts>();
		private static readonly Dictionary<TypeReference, DotNetTypeNameParts> _typeRefToTypeNameParts_Core = new Dictionary<TypeReference, DotNetTypeNameParts>();
		/// <summary>
		/// Results of GetBaseTypeDetails per TypeReference, split by framework in the same way as
		/// the name-part caches.
		/// </summary>
		private static readonly Dictionary<TypeReference, SimpleTypeDetailsClass> _typeRefsToReadersFramework = new Dictionary<TypeReference, SimpleTypeDetailsClass>();
		private static readonly Dictionary<TypeReference, SimpleTypeDetailsClass> _typeRefsToReadersCore = new Dictionary<TypeReference, SimpleTypeDetailsClass>();
		/// <summary>
		/// Remembers for each ParameterDefinition whether HasParamArrayAttribute found the
		/// attribute, so its custom attributes are scanned only once per framework.
		/// </summary>
		private static readonly Dictionary<ParameterDefinition, bool> _knownParamArrayParameters = new Dictionary<ParameterDefinition, bool>();
		private static readonly Dictionary<ParameterDefinition, bool> _knownParamArrayParameters_Core = new Dictionary<ParameterDefinition, bool>();

		/// <summary>
		/// A runtime major version above 4 is treated as .NET Core: fixed paths under SystemRoot
		/// are used. Otherwise the paths are taken from the assemblies already loaded into the
		/// current AppDomain.
		/// </summary>
		private static void DetermineUseOfFrameworkAssemblies()
		{
			if (Environment.Version.Major > 4) // .NET Core
			{
				string windir = Environment.GetEnvironmentVariable("SystemRoot"); // "C:\Windows";

				// The 64-bit framework folder is tried before the 32-bit one. If neither file
				// exists, _mscorlibLocation stays empty.
				string mscorlibPath = windir + @"\Microsoft.NET\Framework64\v4.0.30319\mscorlib.dll";
				if (File.Exists(mscorlibPath))
				{
					_mscorlibLocation = mscorlibPath;
				}
				else
				{
					mscorlibPath = windir + @"\Microsoft.NET\Framework\v4.0.30319\mscorlib.dll";
					if (File.Exists(mscorlibPath))
					{
						_mscorlibLocation = mscorlibPath;
					}
				}

				// On .NET Core nothing is learned from loaded assemblies, so the GAC root, the
				// 64-bit filter and the version are set to fixed values.
				UsingGAC_32 = false;
				_selectedGACGoodVersion = "4.0.0.0";
				_alwaysUseGACPath = windir + @"\Microsoft.Net\assembly";
			}
			else
			{
				// The System assembly might've been loaded from the GAC or from the last folder used to resolve an assembly not loaded from the GAC,
				// we need to find the mscorlib.dll assembly location in order to get the needed GAC folder location:
				foreach (System.Reflection.Assembly loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					// Tooling assemblies are skipped so that their locations cannot decide
					// mscorlib's location or the GAC root.
					if ( ! IsWorkingVisualStudioAssembly(loadedAssembly.FullName))
					{
						string assemblyName = loadedAssembly.GetName().Name;
						if (assemblyName == _mscorlib)
						{
							_mscorlibLocation = loadedAssembly.Location;
						}
						else if (assemblyName == "System")
						{
							string assemblyLocation = loadedAssembly.Location;

							// The text before the separator-wrapped "System" folder is the GAC_*
							// folder. A System assembly loaded from outside any GAC has no such
							// segment and changes nothing.
							int gacFolderPathStart = StringFunctions.IndexOf(assemblyLocation, Path.DirectorySeparatorChar + @"System" + Path.DirectorySeparatorChar);
							if (gacFolderPathStart > -1)
							{
								string gacFolderLocation = assemblyLocation.Substring(0, gacFolderPathStart);

								// The first GacFolders entry that the prefix ends with sets the
								// root and stops the loop. Example: prefix
								// "C:\Windows\Microsoft.NET\assembly\GAC_MSIL" matches GAC_MSIL
								// and leaves _alwaysUseGACPath as
								// "C:\Windows\Microsoft.NET\assembly".
								foreach (string gac in GacFolders)
								{
									if (StringFunctions.EndsWith(gacFolderLocation, Path.DirectorySeparatorChar + gac))
									{
										_alwaysUseGACPath = gacFolderLocation.Substring(0, gacFolderLocation.Length - (Path.DirectorySeparatorChar + gac).Length);
										if (gac == "GAC_32")
										{
											UsingGAC_32 = true;
										}
										break;
									}
								}

								// Note: The GAC folder name may have no "_" or may have "__" if it represents a neutral assembly, but this doesn't matter, we just need the folder name.

								string systemVersionFolder = assemblyLocation.Substring(gacFolderPathStart);
								int doubleUnderscorePosition = StringFunctions.IndexOf(systemVersionFolder, "__");
								if (doubleUnderscorePosition > -1)
								{
									int singleUnderscorePosition = StringFunctions.IndexOf(systemVersionFolder, "_");
									if (singleUnderscorePosition > -1 && singleUnderscorePosition < doubleUnderscorePosition) // only in case folder along the path has multiple underscores
									{
										_selectedGACGoodVersion = systemVersionFolder.Substring(singleUnderscorePosition + 1, doubleUnderscorePosition - singleUnderscorePosition - 1);

										// e.g. "4.0.0.0"
									}

									// e.g. "C:\Windows\Microsoft.NET\assembly\GAC_32", "System_4.0.0.0_b77a5c561934e089", "mscorlib.dll"
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The name is normalized through ref, so the caller keeps the normalized form. The result
		/// is true as soon as a folder of that name exists under any GAC_* subfolder of the primary
		/// root, then the fallback root; only the folder is checked, not a DLL inside it.
		/// </summary>
		public static bool UsingGACFolder(ref string microsoftLibrary)
		{
			microsoftLibrary = FunctionalityClass.Instance.AssemblyNames.NormalizeAssemblyName(microsoftLibrary);

			if (_alwaysUseGACPath.Length > 0)
			{
				foreach (string gac in GacFolders)
				{
					if (Directory.Exists(_alwaysUseGACPath + Path.DirectorySeparatorChar + gac + Path.DirectorySeparatorChar + microsoftLibrary))
					{
						return true;
					}
				}
			}
			if (_lastResortGACPath != _alwaysUseGACPath)
			{
				foreach (string gac in GacFolders)
				{
					if (Directory.Exists(_lastResortGACPath + Path.DirectorySeparatorChar + gac + Path.DirectorySeparatorChar + microsoftLibrary))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A set FrameworkOverride wins over Options. This property and UsingDotNetFramework can
		/// both be false when the selected framework is neither value, and then all framework-split
		/// caches are bypassed.
		/// </summary>
		public static bool UsingDotNet
		{
			get
			{
				if (FrameworkOverride.Instance.IsSet)
				{
					return FrameworkOverride.Instance.UsingDotNet;
				}
				return Options.Instance.selectedSourceFramework == SourceFramework.DotNetCore;
			}
		}

		public static bool UsingDotNetFramework
		{
			get
			{
				if (FrameworkOverride.Instance.IsSet)
				{
					return FrameworkOverride.Instance.UsingDotNetFramework;
				}
				return Options.Instance.selectedSourceFramework == SourceFramework.DotNetFramework;
			}
		}

		/// <summary>
		/// Gives the resolver its extra search folders, and says whether only the framework
		/// assembly directory may be used. Core returns every shared runtime version folder with no
		/// restriction; the framework returns mscorlib's folder with the restriction; any other
		/// setting returns null with the restriction.
		/// </summary>
		public static void GetConversionLibraryDetails(bool onlyOutputMessages, out List<string> additionalAssemblyResolutionFolders, out bool shouldFrameworkAssemblyDirectoryOnlyBeUsedForResolvingAssemblies)
		{
			if (UsingDotNet)
			{
				shouldFrameworkAssemblyDirectoryOnlyBeUsedForResolvingAssemblies = false;
				additionalAssemblyResolutionFolders = _dotNetFoldersHavingDlls;
			}
			else if (UsingDotNetFramework)
			{
				shouldFrameworkAssemblyDirectoryOnlyBeUsedForResolvingAssemblies = true;
				if (_mscorlibLocation.Length > 0)
				{
					string mscorlibLocationFolder = System.IO.Path.GetDirectoryName(_mscorlibLocation);
					// In output-only mode the Facades subfolder next to mscorlib is also offered,
					// so façade assemblies can be resolved there.
					if (onlyOutputMessages)
						additionalAssemblyResolutionFolders = new List<string>() { mscorlibLocationFolder, System.IO.Path.Combine(mscorlibLocationFolder, "Facades") };
					else
						additionalAssemblyResolutionFolders = new List<string>() { mscorlibLocationFolder };
				}
				else
				{
					// Null here means mscorlib was never located; callers have to expect a null
					// list.
					additionalAssemblyResolutionFolders = null;
				}
			}
			else
			{
				shouldFrameworkAssemblyDirectoryOnlyBeUsedForResolvingAssemblies = true;
				additionalAssemblyResolutionFolders = null;
			}
		}

		/// <summary>
		/// Recomputed on every read by listing directories, and Directory.GetDirectories throws if
		/// the shared folder does not exist. Each runtime folder gives its newest version folder.
		/// Microsoft.NETCore.App or Microsoft.NET.App is moved to the front: for subfolders
		/// AspNetCore.App then NETCore.App, the result starts with NETCore.App's folder. If both
		/// runtime names occur, the one listed later ends up first.
		/// </summary>
		private static List<string> _dotNetFoldersHavingDlls
		{
			get
			{
				List<string> lastFolders = new List<string>();
				foreach (string subFolder in Directory.GetDirectories(_netCoreAppUsersDotnetPath))
				{
					string latestVersionFolder = GetLatestVersionFolder(subFolder);
					if (latestVersionFolder.Length > 0)
					{
						if (lastFolders.Count > 0 && StringFunctions.EndsWith(subFolder, "Microsoft.NETCore.App")) // ensure Microsoft.NETCore.App (if available) is the first folder in the list
						{
							lastFolders.Insert(0, latestVersionFolder);
						}
						else if (lastFolders.Count > 0 && StringFunctions.EndsWith(subFolder, "Microsoft.NET.App")) // ensure Microsoft.NET.App (if available) is the first folder in the list
						{
							lastFolders.Insert(0, latestVersionFolder);
						}
						else
						{
							lastFolders.Add(latestVersionFolder);
						}
					}
				}

				return lastFolders;
			}
		}

		/// <summary>
		/// The name is normalized through ref. The result is true only when a same-named DLL exists
		/// in a shared runtime folder and Cecil can read it as a managed assembly.
		/// </summary>
		public static bool IsDotNetCoreLibrary(ref string assembly)
		{
			assembly = FunctionalityClass.Instance.AssemblyNames.NormalizeAssemblyName(assembly);

			string location = GetDotNetCoreLibraryLocation(assembly);
			return location.Length > 0 && ! AssemblyIsUnmanaged(location);
		}

		/// <summary>
		/// Returns the path in the first folder of _dotNetFoldersHavingDlls that holds
		/// "&lt;assembly&gt;.dll", so the runtime folder moved to the front wins; an empty string
		/// means not found.
		/// </summary>
		private static string GetDotNetCoreLibraryLocation(string assembly)
		{
			foreach (string folder in _dotNetFoldersHavingDlls)
			{
				string assemblyLocation = folder + @"\" + assembly + ".dll";
				if (File.Exists(assemblyLocation))
				{
					return assemblyLocation;
				}
			}
			return "";
		}

		public static string _netCoreAppUsersDotnetPath
		{
			get;
			private set;
		}

		/// <summary>
		/// The first subfolder becomes the initial choice even if it is a preview. A later folder
		/// replaces it only if it is not a preview and its version, with any "-preview" tail cut
		/// off, compares greater. Example: 6.0.1, 7.0.0-preview.1, 6.0.12 in that order gives
		/// 6.0.12. Returns "" when there are no subfolders.
		/// </summary>
		private static string GetLatestVersionFolder(string dotNetLibraryVersionFolder)
		{
			string latestVersionFolder = "";
			string latestVersion = "";
			foreach (string subFolder in System.IO.Directory.GetDirectories(dotNetLibraryVersionFolder))
			{
				// Only backslash-separated paths are handled; a subfolder path without one is
				// ignored.
				int lastBackSlash = subFolder.LastIndexOf('\\');
				if (lastBackSlash > -1)
				{
					string subFolderVersion = subFolder.Substring(lastBackSlash + 1);
					int previewPosition = StringFunctions.IndexOf(subFolderVersion, "-preview");
					bool isPreview = previewPosition > -1;
					if (isPreview)
					{
						subFolderVersion = subFolderVersion.Substring(0, previewPosition);
					}

					if (latestVersionFolder.Length == 0)
					{
						latestVersionFolder = subFolder;
						latestVersion = subFolderVersion;
					}
					else if (!isPreview && DotNetLibraryVersionGreaterThan(subFolderVersion, latestVersion))
					{
						latestVersionFolder = subFolder;
						latestVersion = subFolderVersion;
					}
				}
			}

			return latestVersionFolder;
		}

		/// <summary>
		/// Compares dot-separated parts from the left as integers and recurses on the rest while
		/// parts are equal. Example: "6.0.12" against "6.0.1" recurses to "0.12" and "0.1", then to
		/// "12" and "1", and 12 &gt; 1 gives true. Numeric comparison ranks "10.0" above "9.1". A
		/// part that does not parse as an integer gives false.
		/// </summary>
		private static bool DotNetLibraryVersionGreaterThan(string version1, string version2)
		{
			int dot1 = version1.IndexOf('.');
			if (dot1 > -1)
			{
				int version1Number;
				if (int.TryParse(version1.Substring(0, dot1), out version1Number))
				{
					int dot2 = version2.IndexOf('.');
					if (dot2 > -1)
					{
						int version2Number;
						if (int.TryParse(version2.Substring(0, dot2), out version2Number))
						{
							if (version1Number > version2Number)
							{
								return true;
							}
							else if (version1Number == version2Number)
							{
								return DotNetLibraryVersionGreaterThan(version1.Substring(dot1 + 1), version2.Substring(dot2 + 1));
							}
						}
					}
					else
					{
						int version2Number;
						if (int.TryParse(version2, out version2Number))
						{
							if (version1Number > version2Number)
							{
								return true;
							}
							else if (version1Number == version2Number)
							{
								return true;
							}
						}
					}
				}
			}
			else
			{
				int version1Number;
				if (int.TryParse(version1, out version1Number))
				{
					int dot2 = version2.IndexOf('.');
					if (dot2 > -1)
					{
						int version2Number;
						if (int.TryParse(version2.Substring(0, dot2), out version2Number))
						{
							if (version1Number > version2Number)
							{
								return true;
							}
						}
					}
					else
					{
						int version2Number;
						if (int.TryParse(version2, out version2Number))
						{
							if (version1Number > version2Number)
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// C# static classes are emitted as abstract sealed classes, so this flag combination marks
		/// them in metadata.
		/// </summary>
		public static bool IsStaticClass(TypeDefinition type)
		{
			return type.IsClass && type.IsSealed && type.IsAbstract;
		}
		
		/// <summary>
		/// Checks by name and generic arity in three stages: the given base-type name, then each
		/// class up the base chain until System.Object, then every interface, inherited ones
		/// included. Interfaces count generic arguments when they are instances and generic
		/// parameters when they are definitions, so IEnumerable&lt;int&gt; counts 1.
		/// </summary>
		public static bool HasCorrectNameForInterface(TypeDefinition type, string baseTypeName, int baseTypeParameterCount, string interfaceName, int interfaceParameterCount)
        {
			if (baseTypeName == interfaceName && baseTypeParameterCount == interfaceParameterCount)
			{
				return true;
			}

			TypeDefinition td = type;
			if (td.BaseType != null && td.BaseType.FullName != "System.Object")
			{
				// Resolve can throw when a base type's assembly cannot be found. The exception
				// only ends the base-chain walk; the interface stage still runs.
				try
				{
					TypeDefinition baseType = td.BaseType.Resolve();
					while (baseType != null)
					{
						string baseTypeNameOnly;
						string baseTypeFullName;
						GetTypeNameParts(baseType, out baseTypeNameOnly, out baseTypeFullName);
						// An empty full name ends the walk, since nothing further can be compared.
						if (baseTypeFullName.Length <= 0)
						{
							break;
						}

						int parameterCount;
						if (baseType.HasGenericParameters)
						{
							parameterCount = baseType.GenericParameters.Count;
						}
						else
						{
							parameterCount = 0;
						}
						if (baseTypeFullName == interfaceName && parameterCount == interfaceParameterCount)
						{
							return true;
						}

						td = baseType;
						if (td.BaseType != null && td.BaseType.FullName != "System.Object")
						{
							baseType = td.BaseType.Resolve();
						}
						else
						{
							break;
						}
					}
				}
				catch (Exception)
				{
				}
			}

			List<InterfaceImplementation> interfaces = GetAllInterfacesIncludingInheritance(type);
			if (interfaces != null)
			{
			    foreach (InterfaceImplementation interfaceImplementation in interfaces)
			    {
					string typeNameOnly;
					string typeFullName;
					GetTypeNameParts(interfaceImplementation.InterfaceType, out typeNameOnly, out typeFullName);
					if (typeFullName.Length > 0)
					{
						int parameterCount;
						if (interfaceImplementation.InterfaceType.IsGenericInstance)
                        {
							parameterCount = (interfaceImplementation.InterfaceType as GenericInstanceType).GenericArguments.Count;
						}
						else if (interfaceImplementation.InterfaceType.HasGenericParameters)
						{
							parameterCount = interfaceImplementation.InterfaceType.GenericParameters.Count;
						}
						else
						{
							parameterCount = 0;
						}
						if (typeFullName == interfaceName && parameterCount == interfaceParameterCount)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Looks for the attribute by full name on the type only. Any exception while reading
		/// attributes gives false.
		/// </summary>
		public static bool HasExtensionAttribute(TypeDefinition type)
		{
			try
			{
				if (type.HasCustomAttributes)
				{
					foreach (CustomAttribute attribute in type.CustomAttributes)
					{
						if (attribute.AttributeType.FullName == "System.Runtime.CompilerServices.ExtensionAttribute")
						{
							return true;
						}
					}
				}
			}
			catch
			{
			}

			return false;
		}

		public static bool HasExtensionAttribute(MethodDefinition method)
		{
			try
			{
				if (method.HasCustomAttributes)
				{
					foreach (CustomAttribute attribute in method.CustomAttributes)
					{
						if (attribute.AttributeType.FullName == "System.Runtime.CompilerServices.ExtensionAttribute")
						{
							return true;
						}
					}
				}
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// Answers come from the framework-specific cache when present; otherwise the attributes
		/// are scanned and the answer is stored. A failure while reading attributes falls through
		/// and is stored as false.
		/// </summary>
		public static bool HasParamArrayAttribute(ParameterDefinition parameter)
		{
			try
			{
				bool result;
				// && binds tighter than ||, so each cache is consulted only under its own
				// framework setting.
				if (UsingDotNetFramework && _knownParamArrayParameters.TryGetValue(parameter, out result) || UsingDotNet && _knownParamArrayParameters_Core.TryGetValue(parameter, out result))
				{
					return result;
				}
				if (parameter.HasCustomAttributes)
				{
					foreach (CustomAttribute attribute in parameter.CustomAttributes)
					{
						if (attribute.AttributeType.FullName == "System.ParamArrayAttribute")
						{
							if (UsingDotNetFramework)
							{
								_knownParamArrayParameters.Add(parameter, true);
							}
							else if (UsingDotNet)
							{
								_knownParamArrayParameters_Core.Add(parameter, true);
							}
							return true;
						}
					}
				}
			}
			catch
			{
			}

			if (UsingDotNetFramework)
			{
				_knownParamArrayParameters.Add(parameter, false);
			}
			else if (UsingDotNet)
			{
				_knownParamArrayParameters_Core.Add(parameter, false);
			}
			return false;
		}

		/// <summary>
		/// Reads and writes go straight to the TorbeLio setting on every access, so the value
		/// persists beyond this process and is never cached here.
		/// </summary>
		public static string _destinationAssembliesLocation
		{
			get
			{
				return TorbeLio.GetSetting(LastAssemblyResolutionFolderSetting, "");
			}
			set
			{
				TorbeLio.SetSetting(LastAssemblyResolutionFolderSetting, value);
			}
		}

		/// <summary>
		/// Flags tooling and build assemblies, and this program's own, by substring; the product
		/// name has '/' replaced by a space before matching. The last test uses string.Contains,
		/// which is ordinal and case-sensitive.
		/// </summary>
		public static bool IsWorkingVisualStudioAssembly(string assemblyFullName)
		{
			if (StringFunctions.Contains(assemblyFullName, "Microsoft.VisualStudio") || 
				StringFunctions.Contains(assemblyFullName, "vshost") ||
				StringFunctions.Contains(assemblyFullName, "Microsoft.Build") ||
				StringFunctions.Contains(assemblyFullName, App.ProductName.Replace('/', ' '))
                || assemblyFullName.Contains("CSharp"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Exact-key lookup in the cache of the current framework. The keys are stored as
		/// AssemblyDefinition.FullName, so only a full display name finds an entry here. Returns
		/// null when the setting is neither framework.
		/// </summary>
		public static AssemblyDefinition TryToGetAlreadyLoadedMicrosoftAssembly(string assemblyLocation)
		{
			if (UsingDotNetFramework)
			{
				if (_assembliesFramework.ContainsKey(assemblyLocation))
				{
					return _assembliesFramework[assemblyLocation];
				}
			}
			else if (UsingDotNet && _assembliesCore.ContainsKey(assemblyLocation))
			{
				return _assembliesCore[assemblyLocation];
			}
			return null;
		}

		/// <summary>
		/// Walks GacFolders in order, skipping the bitness excluded by UsingGAC_32, and tries the
		/// primary root then the fallback root for each. It returns at the first "&lt;version
		/// folder&gt;\&lt;assembly&gt;.dll" that exists. Example: with UsingGAC_32 false the order
		/// is GAC_MSIL, GAC_64, GAC.
		/// </summary>
		private static bool TryToGetLocationAndAssemblyName(string assembly, out string location)
		{
			location = "";

			bool found = false;

			for (int g = 0; g < GacFolders.Length; g++)
			{
				if ( ! (UsingGAC_32 && GacFolders[g] == "GAC_64") && ! (! UsingGAC_32 && GacFolders[g] == "GAC_32"))
				{
					List<string> gacFoldersToSearch;
					if (_lastResortGACPath != _alwaysUseGACPath)
					{
						gacFoldersToSearch = new List<string> { _alwaysUseGACPath, _lastResortGACPath };
					}
					else
					{
						gacFoldersToSearch = new List<string> { _alwaysUseGACPath };
					}

					foreach (string gacFolder in gacFoldersToSearch)
					{
						string libraryFolder = gacFolder + Path.DirectorySeparatorChar + GacFolders[g] + Path.DirectorySeparatorChar + assembly;
						if (Directory.Exists(libraryFolder))
						{
							// Example content of libraryFolder:
							// @"C:\Windows\Microsoft.NET\assembly\GAC_32\mscorlib\v4.0_2.0.0.0__b77a5c561934e089"
							// @"C:\Windows\Microsoft.NET\assembly\GAC_32\mscorlib\v4.0_4.0.0.0__b77a5c561934e089"

							// Example folder name of folders within libraryFolder:
							// v4.0_1.0.5000.0__b77a5c561934e089
							// v4.0_2.0.0.0__b77a5c561934e089
							// v4.0_2.0.5.0__b77a5c561934e089
							// v4.0_4.0.0.0__b77a5c561934e089

							string[] libraryVersionSubFolders = System.IO.Directory.GetDirectories(libraryFolder);

							if (libraryVersionSubFolders != null && libraryVersionSubFolders.Length >= 1)
							{
								string libraryVersionSubFolder = "";
								if (libraryVersionSubFolders.Length > 1 && _selectedGACGoodVersion.Length > 0) // there may be multiple versions of the same library in the GAC, so take the one that matches "_selectedGACGoodVersion"
								{
									foreach (string subFolder in libraryVersionSubFolders) // example subFolder: "v4.0_2.0.0.0__b77a5c561934e089"
									{
										if (assembly == "Microsoft.VisualBasic.Compatibility")
                                        {
											if (_selectedGACGoodVersion == "4.0.0.0" && subFolder.Contains("10.0.0.0")) // specific version used for Microsoft.VisualBasic.Compatibility
											{
												libraryVersionSubFolder = subFolder;
												break;
											}
											else
                                            {
												continue;
                                            }
                                        }

										if (subFolder.Contains(_selectedGACGoodVersion))
										{
											libraryVersionSubFolder = subFolder;
											break;
										}
									}
								}
								// Without a version match, or with only one folder, the first
								// folder in the order Directory.GetDirectories returns is used.
								if (libraryVersionSubFolder.Length == 0)
								{
									libraryVersionSubFolder = libraryVersionSubFolders[0];
								}

								string assemblyLocation = libraryVersionSubFolder + Path.DirectorySeparatorChar + assembly + ".dll";
								// A missing DLL in the chosen version folder does not end the
								// search; the next root and then the next GAC_* folder are tried.
								if (File.Exists(assemblyLocation))
								{
									location = assemblyLocation;
									found = true;
									break;
								}
							}
						}
					}
					if (found)
					{
						break;
					}
				}
			}

			return found;
		}

		/// <summary>
		/// Core lookup only checks the shared runtime folders, in the order given by
		/// _dotNetFoldersHavingDlls.
		/// </summary>
		private static bool TryToGetLocationAndAssemblyName_Core(string assembly, out string location)
		{
			location = GetDotNetCoreLibraryLocation(assembly);
			return location.Length > 0;
		}

		/// <summary>
		/// Any failure to read with Cecil counts as unmanaged, including a missing or locked file.
		/// The whole assembly is read on each call, and the result is not cached.
		/// </summary>
		public static bool AssemblyIsUnmanaged(string location)
		{
			try
			{
				AssemblyDefinition.ReadAssembly(location);
				return false;
			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// True for a DLL that is present in a shared runtime folder but that Cecil cannot read as
		/// a managed assembly.
		/// </summary>
		public static bool IsAssemblyWithoutMetadataInDotNetCore(string assembly)
		{
			string location = GetDotNetCoreLibraryLocation(assembly);
			return location.Length > 0 && AssemblyIsUnmanaged(location);
		}

		/// <summary>
		/// Empty names and tooling assemblies give null. The cache is then searched: asking for
		/// "System.Xml" matches the key "System.Xml, Version=..., ...". Otherwise the file is
		/// located for the current framework, read, and cached under its FullName.
		/// isMicrosoftAssembly tells the caller the file was found in platform folders even when
		/// the result is null.
		/// </summary>
		public static AssemblyDefinition TryToLoadMicrosoftAssembly(string assembly, out bool isMicrosoftAssembly)
		{
			isMicrosoftAssembly = false;

			if (assembly.Length == 0)
			{
				return null;
			}

			if (IsWorkingVisualStudioAssembly(assembly))
			{
				return null;
			}

			if (UsingDotNetFramework)
			{
				foreach (var knownAssembly in _assembliesFramework.Keys)
				{
					if (knownAssembly == assembly || StringFunctions.Contains(knownAssembly, assembly + "," ))
					{
						return _assembliesFramework[knownAssembly];
					}
				}
			}
			else if (UsingDotNet)
			{
				foreach (var knownAssembly in _assembliesCore.Keys)
				{
					if (knownAssembly == assembly || StringFunctions.Contains(knownAssembly, assembly + ","))
					{
						return _assembliesCore[knownAssembly];
					}
				}
			}

			AssemblyDefinition assemblyDefinition = null;

			try
			{
				string location;
				if (UsingDotNetFramework)
				{
					if (TryToGetLocationAndAssemblyName(assembly, out location))
					{
						// The flag is set as soon as a location is found, before reading, so it
						// stays true even if ReadAssembly throws.
						isMicrosoftAssembly = true;
						assemblyDefinition = AssemblyDefinition.ReadAssembly(location);
						if (assemblyDefinition != null && !_assembliesFramework.ContainsKey(assemblyDefinition.FullName))
						{
							_assembliesFramework.Add(assemblyDefinition.FullName, assemblyDefinition);
						}
					}
				}
				else if (UsingDotNet)
				{
					if (TryToGetLocationAndAssemblyName_Core(assembly, out location))
					{
						isMicrosoftAssembly = true;
						assemblyDefinition = AssemblyDefinition.ReadAssembly(location);
						if (assemblyDefinition != null && !_assembliesCore.ContainsKey(assemblyDefinition.FullName))
						{
							_assembliesCore.Add(assemblyDefinition.FullName, assemblyDefinition);
						}
					}
				}
			}
			catch (Exception e) // It's expected that some assemblies might fail to resolve here.
			{
				MessageReporter.ShowAssemblySourceAssemblyResolutionException("Assembly reading failed for system assembly " + assembly + " with exception: " + e.Message);
			}

			return assemblyDefinition;
		}

		/// <summary>
		/// Takes either a full display name, looked up in the GAC after binding policy is applied,
		/// or a file path that is read directly. A short name not already in the cache matches
		/// neither form and returns null. Each successful read is cached under its FullName for the
		/// current framework.
		/// </summary>
		public static AssemblyDefinition TryToLoadMicrosoftAssembly(string assembly)
		{
			if (assembly.Length == 0)
			{
				return null;
			}

			if (IsWorkingVisualStudioAssembly(assembly))
			{
				return null;
			}

			if (UsingDotNetFramework)
			{
				foreach (var knownAssembly in _assembliesFramework.Keys) 
				{
					if (knownAssembly == assembly || StringFunctions.Contains(knownAssembly, assembly + ",")) 
					{
						return _assembliesFramework [knownAssembly];
					}
				}
			}
			else if (UsingDotNet)
			{
				foreach (var knownAssembly in _assembliesCore.Keys)
				{
					if (knownAssembly == assembly || StringFunctions.Contains(knownAssembly, assembly + ","))
					{
						return _assembliesCore [knownAssembly];
					}
				}
			}

			AssemblyDefinition assemblyDefinition = null;

			try
			{
				if (IsNamedAssembly(assembly))
				{
					try
					{
						// ApplyPolicy may change the requested version. Only the short name is
						// then passed to the GAC search, which is used here under either framework
						// setting.
						assembly = AppDomain.CurrentDomain.ApplyPolicy(assembly);
						string location;
						if (TryToGetLocationAndAssemblyName(GetAssemblyNameOnly(assembly), out location))
						{
							assemblyDefinition = AssemblyDefinition.ReadAssembly(location);
							if (assemblyDefinition != null)
							{
								if (UsingDotNetFramework)
								{
									if (!_assembliesFramework.ContainsKey(assemblyDefinition.FullName))
									{
										_assembliesFramework.Add(assemblyDefinition.FullName, assemblyDefinition);
									}
								}
								else if (UsingDotNet && ! _assembliesCore.ContainsKey(assemblyDefinition.FullName))
								{
									_assembliesCore.Add(assemblyDefinition.FullName, assemblyDefinition);
								}
							}
						}
					}
					catch
					{
					}
				}
				else if (assembly.Contains("\\") || assembly.IndexOf('/') > -1)
				{
					if (File.Exists(assembly))
					{
						assemblyDefinition = AssemblyDefinition.ReadAssembly(assembly);
						if (assemblyDefinition != null)
						{
							if (UsingDotNetFramework)
							{
								if (!_assembliesFramework.ContainsKey(assemblyDefinition.FullName))
								{
									_assembliesFramework.Add(assemblyDefinition.FullName, assemblyDefinition);
								}
							}
							else if (UsingDotNet && !_assembliesCore.ContainsKey(assemblyDefinition.FullName))
							{
								_assembliesCore.Add(assemblyDefinition.FullName, assemblyDefinition);
							}
						}
					}
				}
			}
			catch (Exception e) // It's expected that some assemblies might fail to resolve here.
			{
				// In output-only mode the failure is dropped without a message box.
				if ( ! Options.Instance.OutputMessagesOnly)
				{
					MessageReporter.ShowMessageBox("Assembly loading failed for " + assembly + " with exception: " + e.Message);
				}
			}

			return assemblyDefinition;
		}

		/// <summary>
		/// Heuristic: a string that has all three display-name keys is treated as a full assembly
		/// name.
		/// </summary>
		public static bool IsNamedAssembly(string assembly)
		{
			return assembly.Contains("Version") && assembly.Contains("Culture") && assembly.Contains("PublicKeyToken");
		}

		public static string GetAssemblyNameOnly(string assembly)
		{
			int comma = assembly.IndexOf(',');
			if (comma > -1)
			{
				return assembly.Substring(0, comma).TrimEnd();
			}
			return assembly;
		}

		/// <summary>
		/// Drops generic backtick arity and type arguments and joins nested parts with dots.
		/// Example: "System.Collections.Generic.List`1&lt;System.Int32&gt;" gives
		/// "System.Collections.Generic.List"; "Dictionary`2/Enumerator" gives
		/// "Dictionary.Enumerator". Null yields "".
		/// </summary>
		public static string GetTypeName(string name)
		{
			// Example names VB: 
			// Nullable(Of Integer)
			// Nullable(Of Integer())
			// Nullable(Of Integer(,))

			if (name == null)
			{
				return "";
			}

			// Cecil separates nested types with '/', so it is turned into a dot before parsing.
			name = name.Replace('/', '.');

			// Handle backtick annotations...

			if (name.IndexOf('`') > -1)
			{
				string restOfName = name;
				string typeName = "";
				int i;
				while ((i = restOfName.IndexOf('`')) > -1)
				{
					if (typeName.Length > 0)
					{
						typeName += ".";
					}
					typeName += restOfName.Substring(0, i);
					int leftBrace = restOfName.IndexOf('<', i);
					int dot = restOfName.IndexOf('.', i);
					// No dot after the backtick, or type arguments starting before the next dot,
					// means the name ends at the backtick.
					if (dot == -1 || (leftBrace != -1 && dot >= leftBrace))
					{
						return typeName;
					}
					else if ( dot < leftBrace)
					{
						typeName = typeName + "." + restOfName.Substring(dot + 1, leftBrace - dot - 1);
						typeName = RemoveGenericSuffixes(typeName);
						return typeName;
					}
					// No '<' at all: the loop continues with the nested part after the dot.
					restOfName = restOfName.Substring(dot + 1);
				}
				typeName = typeName + "." + restOfName;
				return typeName;
			}
			return name;
		}

		/// <summary>
		/// Only classes qualify. The direct base type's short name must be MulticastDelegate, or
		/// the caller's baseTypeFullName must equal "Delegate" exactly.
		/// </summary>
		public static bool IsDelegateType(TypeDefinition type, string baseTypeFullName)
		{
			if (type.IsClass)
			{
				string baseName;
				string baseFullName;
				GetBaseTypeName(type, out baseName, out baseFullName);
				return baseName == "MulticastDelegate" || baseTypeFullName == "Delegate";
			}

			return false;
		}

		/// <summary>
		/// An interface whose full name starts with an underscore yields the name without that
		/// character, plus a form placed in the namespace with its last segment dropped. Example:
		/// "_Foo" in "A.B" gives "Foo" and "A.Foo". A namespace without a dot gives an empty
		/// namespaced form.
		/// </summary>
		public static bool IsInterfaceWithoutAccessibility(TypeDefinition type, string typeFullName, string typeNamespace, out string nameWithoutI, out string namespacedNameWithoutI)
		{
			if (type.IsInterface && StringFunctions.StartsWith(typeFullName, '_'))
			{
				nameWithoutI = typeFullName.Substring(1);
				int i = typeNamespace.LastIndexOf('.');
				if (i > -1)
				{
					namespacedNameWithoutI = typeNamespace.Substring(0, i) + "." + nameWithoutI;
				}
				else
				{
					namespacedNameWithoutI = "";
				}
				return true;
			}

			nameWithoutI = "";
			namespacedNameWithoutI = "";
			return false;
		}

		/// <summary>
		/// Each pass removes the backtick and its digits up to the next '&lt;' or dot, or cuts the
		/// string at the backtick if neither follows. Example: "List`1&lt;T&gt;" becomes
		/// "List&lt;T&gt;", and "Dictionary`2.Enumerator" becomes "Dictionary.Enumerator".
		/// </summary>
		private static string RemoveGenericSuffixes(string name)
		{
			// In case we have multiple generic parameters, we need to remove their backtick suffixes as well,
			// e.g. "System.Collections.Generic.Dictionary`2.Enumerator" => "System.Collections.Generic.Dictionary.Enumerator"

			name = name.Replace('/', '.');

			int backtickPosition;
			while ((backtickPosition = name.IndexOf('`')) > -1)
			{
				int leftBrace = name.IndexOf('<', backtickPosition + 1);
				if (leftBrace > -1)
				{
					int dot = name.IndexOf('.', backtickPosition + 1);
					if (dot == -1 || (dot > leftBrace))
					{
						name = name.Remove(backtickPosition, leftBrace - backtickPosition);
					}
					else if (dot < leftBrace)
					{
						name = name.Remove(backtickPosition, dot - backtickPosition);
					}
				}
				else
				{
					int dot = name.IndexOf('.', backtickPosition + 1);
					if (dot > -1)
					{
						name = name.Remove(backtickPosition, dot - backtickPosition); // remove the "`" and the characters following it until we get to the dot - or to the end of the word if there's no dot after it
					}
					else
					{
						name = name.Substring(0, backtickPosition);
					}
				}
			}
			return name;
		}

		/// <summary>
		/// Splits a type reference's full name into base name, generic part and array part, and
		/// caches the split per framework. Example:
		/// "System.Collections.Generic.List`1&lt;System.Int32&gt;[]" gives array "[]", name
		/// "System.Collections.Generic.List" and generic part "&lt;System.Int32&gt;". Non-generic
		/// names keep the whole trimmed name with an empty generic part.
		/// </summary>
		public static void GetBaseTypeDetails(TypeReference type, out string baseTypeName, out string baseTypeGenericParts, out string baseTypeArrayParts)
		{
			baseTypeGenericParts = "";
			baseTypeArrayParts = "";

			SimpleTypeDetailsClass typeDetails;
			if (UsingDotNetFramework && _typeRefsToReadersFramework.TryGetValue(type, out typeDetails) || UsingDotNet && _typeRefsToReadersCore.TryGetValue(type, out typeDetails))
			{
				baseTypeName = typeDetails.typeName;
				baseTypeGenericParts = typeDetails.genericParts;
				baseTypeArrayParts = typeDetails.arrayParts;
				return;
			}

			// Get the base name...

			string baseTypeFullName = type.FullName;

			baseTypeFullName = baseTypeFullName.Replace('/', '.');

			// A trailing '&' marks a by-reference type in Cecil names; it is removed so ref and
			// non-ref forms split the same way.
			baseTypeFullName = baseTypeFullName.TrimEnd(new char[] { '&' });

			// remove array suffix

			if (baseTypeFullName[baseTypeFullName.Length - 1] == ']')
			{
                // Only names ending in ']' are checked. The suffix start comes from
                // MiscellaneousFunctionsClass.GetArraySuffixStart, and -1 leaves the name as it
                // is.
                int i = MiscellaneousFunctionsClass.GetArraySuffixStart(baseTypeFullName, baseTypeFullName.Length - 1);
                if (i > -1)
				{
					baseTypeArrayParts = baseTypeFullName.Substring(i);
					baseTypeFullName = baseTypeFullName.Substring(0, i).TrimEnd();
				}
			}

			// Handle backtick annotations...

			if (baseTypeFullName.IndexOf('`') > -1)
			{
				baseTypeName = GetTypeName(baseTypeFullName);

				int leftBrace = baseTypeFullName.IndexOf('<');
				if (leftBrace > -1)
				{
					baseTypeGenericParts = baseTypeFullName.Substring(leftBrace);

					baseTypeGenericParts = RemoveGenericSuffixes(baseTypeGenericParts);

				}
				else if (type.IsGenericInstance)
                {
					GenericInstanceType genericInstance = type as GenericInstanceType;

					baseTypeGenericParts = "<";
					foreach (var genericArg in genericInstance.GenericArguments)
					{
						if (baseTypeGenericParts.Length > 1)
							baseTypeGenericParts = baseTypeGenericParts + ", ";

						baseTypeGenericParts = baseTypeGenericParts + genericArg.Name;
					}
					baseTypeGenericParts = baseTypeGenericParts + ">";
				}
				else if (type.HasGenericParameters)
                {
					baseTypeGenericParts = "<";
					foreach (var genericParameter in type.GenericParameters)
					{
						if (baseTypeGenericParts.Length > 1)
							baseTypeGenericParts = baseTypeGenericParts + ", ";

						baseTypeGenericParts = baseTypeGenericParts + genericParameter.Name;
					}
					baseTypeGenericParts = baseTypeGenericParts + ">";
                }
			}
			else
			{
				baseTypeName = baseTypeFullName;
			}

			// Save for future lookups...
			if (UsingDotNetFramework)
			{
				_typeRefsToReadersFramework.Add(type, new SimpleTypeDetailsClass(baseTypeName, baseTypeGenericParts, baseTypeArrayParts));
			}
			else if (UsingDotNet)
			{
				_typeRefsToReadersCore.Add(type, new SimpleTypeDetailsClass(baseTypeName, baseTypeGenericParts, baseTypeArrayParts));
			}

			baseTypeName = baseTypeName.TrimEnd(new char[] { '&' });
		}

		// HELPER CLASSES:

		private class DotNetTypeNameParts
		{
			/// <summary>
			/// Cached pair from GetTypeNameParts: the short name and the dotted full name, both set
			/// only in the constructor.
			/// </summary>
			public string nameOnly { get; private set; }
			public string fullName { get; private set; }

			public DotNetTypeNameParts(string nameOnly, string fullName)
			{
				this.nameOnly = nameOnly;
				this.fullName = fullName;
			}
		}
		
		/// <summary>
		/// Renders a parameter's default as source text. Strings and chars are wrapped in quotes
		/// without escaping, Missing and DateTime depend on the target language, and booleans are
		/// lowercased. Other constants use ToString, so 5 gives "5". Any exception, or a null
		/// Constant, gives App.NoDefaultValue.
		/// </summary>
		public static string GetParameterDefaultValue(ParameterDefinition parameter)
		{
			try
			{
				if (parameter.Constant == null)
				{
					return App.NoDefaultValue;
				}

				string parameterTypeName;
				if (parameter.ParameterType.HasGenericParameters)
				{
					// For generic parameter types, GetTypeName strips the backtick and type
					// arguments before the name is compared with the special cases below.
					parameterTypeName = GetTypeName(parameter.ParameterType.ToString().Replace('/', '.')).TrimEnd(new char[] { '&' });
				}
				else
				{
					parameterTypeName = parameter.ParameterType.ToString().Replace('/', '.').TrimEnd(new char[] { '&' });
				}
				if (parameterTypeName == "System.String" || parameterTypeName == "System.Char")
				{
					return "\"" + parameter.Constant.ToString() + "\"";
				}

				if (parameter.Constant.ToString() == "System.Reflection.Missing")
				{
					// For the C# and C++ targets a Missing default is rendered as no default at
					// all.
					if (App._convertingToCS || App._convertingToCPP)
					{
						return App.NoDefaultValue;
					}
					return "System.Reflection.Missing.Value";
				}

				if (!App._converter && parameterTypeName == "System.DateTime")
				{
					if (App._convertingToCS || App._convertingToCPP)
					{
						return "\"" + parameter.Constant.ToString() + "\"";
					}
					return "System.DateTime.Parse(\"" + parameter.Constant.ToString() + "\")";
				}

				string parameterValue = parameter.Constant.ToString();
				if (parameterValue == "True")
				{
					parameterValue = "true";
				}
				else if (parameterValue == "False")
				{
					parameterValue = "false";
				}
				return parameterValue;
			}
			catch
			{
			}

			return App.NoDefaultValue;
		}
		
		/// <summary>
		/// Does nothing unless console output is on. An exception from any entry prints one generic
		/// line and skips the remaining entries.
		/// </summary>
		public static void OutputAssemblyResolutionFailures(List<ProcessedFileInfo> unresolvedAssemblies)
		{
			if (MessageReporter.OutputToConsole)
			{
				try
				{
					foreach (ProcessedFileInfo fileInfo in unresolvedAssemblies)
					{
						fileInfo.WriteResolutionFailureToConsole();
					}
				}
				catch
				{
					Console.WriteLine("Error displaying assembly resolution failure messages to console.");
				}
			}
		}
        #region Property
        /// <summary>
        /// Both flags report which accessors exist. The getter is returned when present, otherwise
        /// the setter, which is null for a property with neither.
        /// </summary>
        public static MethodDefinition GetGetOrSetMethodOfProperty(PropertyDefinition property, out bool hasGet, out bool hasSet)
		{
			hasGet = false;
			hasSet = false;

			MethodDefinition getMethod = property.GetMethod;
			if (getMethod != null)
			{
				hasGet = true;
			}

			MethodDefinition setMethod = property.SetMethod;
			if (setMethod != null)
			{
				hasSet = true;
			}

			if (hasGet)
			{
				return getMethod;
			}
			else
			{
				return setMethod;
			}
		}
		#endregion

		/// <summary>
		/// Finds a generic parameter's index in the type's own parameter list by matching FullName;
		/// non-generic-parameter types and misses give -1.
		/// </summary>
		public static int GetGenericParameterPosition(TypeReference type, TypeDefinition typeDefinition)
		{
			if (type.IsGenericParameter)
			{
				foreach (GenericParameter genericParameter in typeDefinition.GenericParameters)
				{
					if (genericParameter.FullName == type.FullName)
					{
						return genericParameter.Position;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Same search over a method's generic parameters; -1 when not found or when the type is
		/// not a generic parameter.
		/// </summary>
		public static int GetGenericParameterPosition(TypeReference type, MethodDefinition methodDefinition)
		{
			if (type.IsGenericParameter)
			{
				foreach (GenericParameter genericParameter in methodDefinition.GenericParameters)
				{
					if (genericParameter.FullName == type.FullName)
					{
						return genericParameter.Position;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// The cache of the current framework is checked first. Generic types pass through
		/// GetTypeName: "List`1" gives "List", and
		/// "System.Collections.Generic.List`1&lt;System.Int32&gt;" gives
		/// "System.Collections.Generic.List". Nested separators in the full name become dots, e.g.
		/// "Outer/Inner" to "Outer.Inner".
		/// </summary>
		public static void GetTypeNameParts(TypeReference type, out string typeNameOnly, out string typeFullName)
		{
			DotNetTypeNameParts typeNameParts;
			if (UsingDotNetFramework && _typeRefToTypeNameParts.TryGetValue(type, out typeNameParts) || UsingDotNet && _typeRefToTypeNameParts_Core.TryGetValue(type, out typeNameParts))
			{
				typeNameOnly = typeNameParts.nameOnly;
				typeFullName = typeNameParts.fullName;
				return;
			}

			if (type.IsGenericInstance || type.HasGenericParameters)
			{
				typeNameOnly = GetTypeName(type.Name);
			}
			else
			{
				typeNameOnly = type.Name;
			}

			if (type.IsGenericInstance || type.HasGenericParameters)
			{
				typeFullName = GetTypeName(type.FullName);
			}
			else
			{
				typeFullName = type.FullName;
			}
			typeFullName = typeFullName.Replace('/', '.');

			// Save for future lookups...
			if (UsingDotNetFramework)
			{
				_typeRefToTypeNameParts.Add(type, new DotNetTypeNameParts(typeNameOnly, typeFullName));
			}
			else if (UsingDotNet)
			{
				_typeRefToTypeNameParts_Core.Add(type, new DotNetTypeNameParts(typeNameOnly, typeFullName));
			}
		}
		
		/// <summary>
		/// A type without a base type, such as System.Object or an interface, yields two empty
		/// strings.
		/// </summary>
		private static void GetBaseTypeName(TypeDefinition type, out string typeNameOnly, out string typeFullName)
		{
			TypeReference baseType = type.BaseType;
			if (baseType != null)
			{
				GetTypeNameParts(baseType, out typeNameOnly, out typeFullName);
			}
			else
			{
				typeNameOnly = "";
				typeFullName = "";
			}
		}

		/// <summary>
		/// Checks direct and inherited interfaces by metadata name only, so any generic instance
		/// named IEnumerable`1 matches whatever its namespace.
		/// </summary>
		public static bool ImplementsGenericIEnumerable(TypeDefinition type)
		{
			foreach (InterfaceImplementation interfaceImplementation in GetAllInterfacesIncludingInheritance(type))
			{
				if (interfaceImplementation.InterfaceType.IsGenericInstance && interfaceImplementation.InterfaceType.Name == "IEnumerable`1")
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same check as ImplementsGenericIEnumerable, for generic instances named IQueryable`1.
		/// </summary>
		public static bool ImplementsGenericIQueryable(TypeDefinition type)
		{
			foreach (InterfaceImplementation interfaceImplementation in GetAllInterfacesIncludingInheritance(type))
			{
				if (interfaceImplementation.InterfaceType.IsGenericInstance && interfaceImplementation.InterfaceType.Name == "IQueryable`1")
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Example: a C# out int parameter gives isOut true and isByRef false, while ref int gives
		/// isOut false and isByRef true. A parameter with IsIn or marshalling info is never
		/// reported as out.
		/// </summary>
		public static void GetOutOrByRefDetails(ParameterDefinition parameter, out bool isByRef, out bool isOut)
		{
			// Note: Mono.Cecil reports both "ref" and "out" parameters as by-reference types, so the IsOut and IsIn properties are checked.

			if (parameter.IsOut && ! parameter.IsIn && ! parameter.HasFieldMarshal)
			{
				isOut = true;
				isByRef = false;
			}
			else
			{
				isOut = false;
				isByRef = parameter.ParameterType.IsByReference;
			}
		}

		/// <summary>
		/// Pass 0 searches the type's generic parameters and pass 1 the method's; the first match
		/// returns true and leaves every other output at -1. The branch taken decides which output
		/// is set. Example: a plain parameter type "T" with no generic part, at index 1 of the
		/// type's parameters, sets matchedTypeDefinitionPosition to 1.
		/// </summary>
		public static bool TryToMatchGenericParameter(ParameterDefinition parameter, string typeNameOnly, string baseTypeGenericParts, string baseTypeArrayParts, Collection<GenericParameter> typeDefinitionGenericParameters, Collection<GenericParameter> methodDefinitionGenericParameters, out int matchedTypeDefinitionPosition, out int matchedMethodDefinitionPosition, out int matchedOutTypeDefinitionPosition, out int matchedOutMethodDefinitionPosition)
		{
			matchedTypeDefinitionPosition = -1;
			matchedMethodDefinitionPosition = -1;
			matchedOutTypeDefinitionPosition = -1;
			matchedOutMethodDefinitionPosition = -1;

			for (int i = 0; i < 2; i++)
			{
				Collection<GenericParameter> genericParameters;
				if (i == 0)
				{
					genericParameters = typeDefinitionGenericParameters;
				}
				else
				{
					genericParameters = methodDefinitionGenericParameters;
				}
				if (genericParameters != null)
				{
					for (int j = 0; j < genericParameters.Count; j++)
					{
						// A bare generic parameter is matched by name only when the split found no
						// generic part.
						if (parameter.ParameterType.IsGenericParameter && baseTypeGenericParts.Length == 0 && typeNameOnly == genericParameters[j].Name)
						{
							if (i == 0)
							{
								matchedTypeDefinitionPosition = j;
							}
							else
							{
								matchedOutTypeDefinitionPosition = j;
							}
							return true;
						}
						else if (parameter.ParameterType.ContainsGenericParameter)
						{
							if (baseTypeGenericParts.Length > 0)
							{
								// For constructed types, the generic part is compared by name
								// after array suffixes and trailing ',', '[' and ']' are removed.
								if (TypeNameFunctions.RemoveArraySuffixes(baseTypeGenericParts).TrimEnd(new char[] {',', '[', ']'}) == genericParameters[j].Name)
								{
									if (i == 0)
									{
										matchedMethodDefinitionPosition = j;
									}
									else
									{
										matchedOutMethodDefinitionPosition = j;
									}
									return true;
								}
							}
							else if (baseTypeArrayParts.Length > 0)
							{
								if (typeNameOnly == genericParameters[j].Name)
								{
									if (i == 0)
									{
										matchedTypeDefinitionPosition = j;
									}
									else
									{
										matchedOutTypeDefinitionPosition = j;
									}
									return true;
								}
							}
							else
							{
                                // For a by-ref or out generic parameter such as T&, only a name
                                // match is needed.
                                GetOutOrByRefDetails(parameter, out bool isByRef, out bool isOut);
                                if ((isByRef || isOut) && typeNameOnly == genericParameters[j].Name)
								{
									if (i == 0)
									{
										matchedTypeDefinitionPosition = j;
									}
									else
									{
										matchedOutTypeDefinitionPosition = j;
									}
									return true;
								}
							}
						}
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// The type's own properties come first, then those of each resolvable base up to but not
		/// including System.Object. Entries are not de-duplicated, so an override appears once per
		/// declaring class. A base that fails to resolve silently ends the walk.
		/// </summary>
		public static List<PropertyDefinition> GetAllProperties(this TypeDefinition type)
		{
			List<PropertyDefinition> allProperties = new List<PropertyDefinition>((from property in type.Properties.Cast<PropertyDefinition>() select property));

			if (type.BaseType != null && type.BaseType.FullName != "System.Object")
			{
				try
				{
					TypeDefinition baseType = type.BaseType.Resolve();
					if (baseType != null)
					{
						allProperties.AddRange(GetAllProperties(baseType));
					}
				}
				catch (Exception)
				{
				}
			}

			return allProperties;
		}

		/// <summary>
		/// Same base-chain walk as GetAllProperties, for methods, constructors and accessors
		/// included.
		/// </summary>
		public static List<MethodDefinition> GetAllMethods(this TypeDefinition type)
		{
			List<MethodDefinition> allMethods = new List<MethodDefinition>((from method in type.Methods.Cast<MethodDefinition>() select method));

			if (type.BaseType != null && type.BaseType.FullName != "System.Object")
			{
				try
				{
					TypeDefinition baseType = type.BaseType.Resolve();
					if (baseType != null)
					{
						allMethods.AddRange(GetAllMethods(baseType));
					}
				}
				catch (Exception)
				{
				}
			}

			return allMethods;
		}

		/// <summary>
		/// Same base-chain walk, for fields, private base fields included.
		/// </summary>
		public static List<FieldDefinition> GetAllFields(this TypeDefinition type)
		{
			List<FieldDefinition> allFields = new List<FieldDefinition>((from field in type.Fields.Cast<FieldDefinition>() select field));

			if (type.BaseType != null && type.BaseType.FullName != "System.Object")
			{
				try
				{
					TypeDefinition baseType = type.BaseType.Resolve();
					if (baseType != null)
					{
						allFields.AddRange(GetAllFields(baseType));
					}
				}
				catch (Exception)
				{
				}
			}

			return allFields;
		}

		/// <summary>
		/// Same base-chain walk, for events.
		/// </summary>
		public static List<EventDefinition> GetAllEvents(this TypeDefinition type)
		{
			List<EventDefinition> allEvents = new List<EventDefinition>((from eventDefinition in type.Events.Cast<EventDefinition>() select eventDefinition));

			if (type.BaseType != null && type.BaseType.FullName != "System.Object")
			{
				try
				{
					TypeDefinition baseType = type.BaseType.Resolve();
					if (baseType != null)
					{
						allEvents.AddRange(GetAllEvents(baseType));
					}
				}
				catch (Exception)
				{
				}
			}

			return allEvents;
		}

		/// <summary>
		/// Only interfaces declared directly on this type; inherited ones are not included.
		/// </summary>
		public static List<InterfaceImplementation> GetAllInterfaces(this TypeDefinition typeDefinition)
		{
			return new List<InterfaceImplementation>((from subInterface in typeDefinition.Interfaces.Cast<InterfaceImplementation>() select subInterface));
		}

		/// <summary>
		/// The type's own interfaces come first. Interfaces from the base chain are added only if
		/// no entry already has the same Cecil type full name, so an interface also declared by a
		/// base appears once. A resolve failure keeps what has been gathered so far.
		/// </summary>
		public static List<InterfaceImplementation> GetAllInterfacesIncludingInheritance(this TypeDefinition type)
		{
			List<InterfaceImplementation> interfaces = new List<InterfaceImplementation>((from interfaceImplementation in type.Interfaces.Cast<InterfaceImplementation>() select interfaceImplementation));

			if (type.BaseType != null && type.BaseType.FullName != "System.Object")
			{
				try
				{
					TypeDefinition baseType = type.BaseType.Resolve();
					if (baseType != null)
					{
						foreach (InterfaceImplementation item in GetAllInterfacesIncludingInheritance(baseType))
						{
							bool alreadyAdded = false;
							foreach (InterfaceImplementation interfaceImplementation in interfaces)
							{
								if (Mono.Cecil.Mixin.TypeFullName(interfaceImplementation.InterfaceType) == Mono.Cecil.Mixin.TypeFullName(item.InterfaceType))
								{
									alreadyAdded = true;
									break;
								}
							}
							if ( ! alreadyAdded)
							{
								interfaces.Add(item);
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}

			return interfaces;
		}

		/// <summary>
		/// Collects constructor arguments of the first DefaultMemberAttribute on the type, then
		/// appends its base types' names recursively. A base name equal to one of the type's own is
		/// appended again. Any exception returns the names found so far.
		/// </summary>
		public static List<String> GetDefaultMemberAttributeIndexerNames(TypeDefinition type)
		{
			List<String> indexerNamesList = new List<string>();
			try
			{
				if (type.HasCustomAttributes)
				{
					foreach (CustomAttribute ca in type.CustomAttributes)
					{
						if (ca.AttributeType.FullName == "System.Reflection.DefaultMemberAttribute")
						{
							foreach (CustomAttributeArgument arg in ca.ConstructorArguments)
							{
								string argValueString = arg.Value.ToString();
								if (!indexerNamesList.Contains(argValueString))
								{
									indexerNamesList.Add(argValueString);
								}
							}
							break;
						}
					}
				}
				if (type.BaseType != null && type.BaseType.FullName != "System.Object")
				{
					try
					{
						TypeDefinition baseType = type.BaseType.Resolve();
						if (baseType != null)
						{
							List<String> indexerNamesFromBaseType = GetDefaultMemberAttributeIndexerNames(baseType);
							if (indexerNamesFromBaseType.Count > 0)
							{
								indexerNamesList.AddRange(indexerNamesFromBaseType);
							}
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			return indexerNamesList;
		}

		/// <summary>
		/// Follows DeclaringType up to the top-level type; a type that is not nested returns
		/// itself.
		/// </summary>
		public static TypeDefinition GetOutermostType(this TypeDefinition type)
		{
			TypeDefinition outerMostType = type;
			while (outerMostType.DeclaringType != null)
			{
				outerMostType = outerMostType.DeclaringType;
			}
			return outerMostType;
		}

		/// <summary>
		/// Collects top-level types not marked NotPublic and their nested types down to two levels
		/// that are neither NotPublic nor NestedPrivate; deeper nesting is not collected. If
		/// App._cancelled is set, the types gathered so far are returned.
		/// </summary>
		public static Collection<TypeDefinition> GetPublicTypesOfAssembly(this AssemblyDefinition assemblyDefinition)
		{
			Collection<TypeDefinition> publicTypes = new Collection<TypeDefinition>();

			foreach (TypeDefinition type in assemblyDefinition.MainModule.Types)
			{
				if (App._cancelled)
					return publicTypes;
				
				if ( ! type.IsNotPublic)
				{
					publicTypes.Add(type);

					foreach (TypeDefinition nested1 in type.NestedTypes)
					{
						if (App._cancelled)
							return publicTypes;

						if ( ! nested1.IsNotPublic && ! nested1.IsNestedPrivate)
						{
							publicTypes.Add(nested1);
							
							foreach (TypeDefinition nested2 in nested1.NestedTypes)
							{
								if (App._cancelled)
									return publicTypes;

								if ( ! nested2.IsNotPublic && ! nested2.IsNestedPrivate)
								{
									publicTypes.Add(nested2);
								}
							}
						}
					}
				}
			}

			return publicTypes;
		}


		/// <summary>
		/// assemblyFolder is searched as project-file text. Reference and COMReference items go to
		/// AddMicrosoftAssembly. For each ProjectReference, a name comes from its &lt;Name&gt;
		/// element or from the project file name in Include. The referenced project's
		/// &lt;AssemblyName&gt; then picks the file to look for. The set of used platform
		/// assemblies is cleared first.
		/// </summary>
		public static void AddReferencedMicrosoftAssemblies(string assemblyLocation, string assemblyFolder, List<ProcessedFileInfo> assembliesList, List<string> additionalLocations, HashSet<string> microsoftAssembliesUsed, bool filesAreNonMicrosoft)
		{
			microsoftAssembliesUsed.Clear();

			if ( ! filesAreNonMicrosoft && ! microsoftAssembliesUsed.Contains("System.Core"))
			{
				microsoftAssembliesUsed.Add("System.Core");
			}

			// Find any Microsoft-specific assemblies used from the project file...

			int assemblyPosition = -1;
			// Each search restarts one character past the previous hit, so every item is handled
			// once and the loop ends when Find returns -1.
			while ((assemblyPosition = StringFunctions.Find(assemblyFolder, "<Reference Include", assemblyPosition + 1)) > -1)
			{
				AddMicrosoftAssembly(assemblyFolder, assemblyPosition, false, assemblyLocation, additionalLocations, assembliesList, microsoftAssembliesUsed, filesAreNonMicrosoft);
			}

			int comReferencePosition = -1;
			while ((comReferencePosition = StringFunctions.Find(assemblyFolder, "<COMReference Include", comReferencePosition + 1)) > -1)
			{
				AddMicrosoftAssembly(assemblyFolder, comReferencePosition, true, assemblyLocation, additionalLocations, assembliesList, microsoftAssembliesUsed, filesAreNonMicrosoft);
			}

			// Find any project references...

			assemblyPosition = -1;
			while ((assemblyPosition = StringFunctions.Find(assemblyFolder, "<ProjectReference Include", assemblyPosition + 1)) > -1)
			{
				string otherAssemblyName = "";

				// Element form with a closing tag; the name is taken from its <Name> child.
				int itemEndPosition = StringFunctions.Find(assemblyFolder, "</ProjectReference>", assemblyPosition);
				string itemPart;
				if (itemEndPosition > -1)
				{
					itemPart = assemblyFolder.Substring(assemblyPosition, itemEndPosition - assemblyPosition);

					// Get name...

					int namePosition = StringFunctions.Find(itemPart, "<Name>", 0);
					if (namePosition > -1)
					{
						int nameEndPosition = StringFunctions.Find(itemPart, "</Name>", namePosition);
						if (nameEndPosition > -1)
						{
							int nameContentStart = namePosition + ("<Name>").Length;
							otherAssemblyName = itemPart.Substring(nameContentStart, nameEndPosition - nameContentStart);
						}
					}
				}
				else
				{
					// Self-closing form: the name is the project file name in Include, without its
					// extension.
					itemEndPosition = StringFunctions.IndexOf(assemblyFolder, "/>", assemblyPosition);
					itemPart = assemblyFolder.Substring(assemblyPosition, itemEndPosition - assemblyPosition);

					int toProjectFile = StringFunctions.Find(itemPart, ".vbproj");
					if (toProjectFile == -1)
					{
						toProjectFile = StringFunctions.Find(itemPart, ".csproj");
					}
					if (toProjectFile > -1)
					{
						// Example: Include="..\Lib\Lib.csproj" finds ".csproj", walks back to the
						// last backslash or quote before it, and gives "Lib".
						int lastSlashBeforeProjectName = itemPart.LastIndexOfAny(new char[] { '\\', '\"' }, toProjectFile);
						if (lastSlashBeforeProjectName > -1)
						{
							otherAssemblyName = itemPart.Substring(lastSlashBeforeProjectName + 1, toProjectFile - lastSlashBeforeProjectName - 1);
						}
					}
				}
				if (otherAssemblyName.Length == 0)
				{
					continue;
				}
				string otherAssemblyPath = otherAssemblyName;

				// Get the actual assembly name...

				int includeProjectPathStart = itemPart.IndexOf('\"');
				if (includeProjectPathStart > -1)
				{
					int includeProjectPathEnd = itemPart.IndexOf('\"', includeProjectPathStart + 1);
					if (includeProjectPathEnd > -1)
					{
						int includeProjectLength = includeProjectPathEnd - includeProjectPathStart - 1;
						string includeProjectPath = itemPart.Substring(includeProjectPathStart + 1, includeProjectLength);
						if (includeProjectPath.Contains(".."))
						{
							int pathEnd = includeProjectPath.LastIndexOf('\\');
							if (pathEnd == -1)
							{
								pathEnd = includeProjectPath.LastIndexOf('/');
							}
							if (pathEnd > -1)
							{
								string path = includeProjectPath.Substring(0, pathEnd);
								string fileName = includeProjectPath.Substring(pathEnd + 1);
								includeProjectPath = FileFunctions.ResolveRelativePath(assemblyLocation, path) + Path.DirectorySeparatorChar + fileName;
							}
						}
						if (File.Exists(includeProjectPath))
						{
							string fileContents;
							FileFunctions.LoadFile(includeProjectPath, out fileContents);

							// The referenced project's <AssemblyName> replaces the project name in
							// file lookups; otherAssemblyName is still the name passed with each
							// candidate and in the unresolved entry.
							int assemblyNameStart = StringFunctions.IndexOf(fileContents, "<AssemblyName>");
							if (assemblyNameStart > -1)
							{
								int assemblyNameEnd = StringFunctions.IndexOf(fileContents, "</AssemblyName", assemblyNameStart);
								if (assemblyNameEnd > -1)
								{
									int assemblyNameContentBegin = assemblyNameStart + ("<AssemblyName>").Length;
									otherAssemblyPath = fileContents.Substring(assemblyNameContentBegin, assemblyNameEnd - assemblyNameContentBegin).Trim();
								}
							}
						}
					}
				}

				// Fallback order: newest .dll, then newest .exe, in the project's build output;
				// then both in the remembered resolution folder; then TorbeLio's last location for
				// this name; otherwise an unresolved entry.
				if ( ! AddAssemblyIfExists(assemblyLocation, otherAssemblyName, otherAssemblyPath + ".dll", assembliesList))
				{
					if ( ! AddAssemblyIfExists(assemblyLocation, otherAssemblyName, otherAssemblyPath + ".exe", assembliesList))
					{
						if (_destinationAssembliesLocation.Length > 0 && Directory.Exists(_destinationAssembliesLocation))
						{
							string dllLocation = _destinationAssembliesLocation + Path.DirectorySeparatorChar + otherAssemblyPath + ".dll";
							bool canRead;
							FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(dllLocation, otherAssemblyName, assembliesList, out canRead, false);
							if (canRead)
							{
								continue;
							}

							string exeLocation = _destinationAssembliesLocation + Path.DirectorySeparatorChar + otherAssemblyPath + ".exe";
							FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(exeLocation, otherAssemblyName, assembliesList, out canRead, false);
							if (canRead)
							{
								continue;
							}
						}

						string lastDestinationAssembliesLocation = TorbeLio.GetLastAssemblyLocation(assemblyLocation, otherAssemblyName);
						if (lastDestinationAssembliesLocation.Length > 0)
						{
							bool canRead;
							FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(lastDestinationAssembliesLocation, otherAssemblyName, assembliesList, out canRead, false);
							if (canRead)
							{
								continue;
							}
						}

						// The unresolved entry gets an empty first argument and the project name
						// second, while AddMicrosoftAssembly passes its name first and an empty
						// second.
						ProcessedFileInfo fileInfo = new ProcessedFileInfo("", otherAssemblyName, false);

						assembliesList.Add(fileInfo);
					}
				}
			}
		}

		/// <summary>
		/// Checks obj, obj\Debug, obj\Release, bin, bin\Debug and bin\Release under
		/// assemblyLocation and keeps the existing file with the latest write time. Only strictly
		/// newer files replace the choice, so on a tie the earlier folder wins. Returns true only
		/// when the message call reports the chosen file as usable; an empty assemblyLocation gives
		/// false.
		/// </summary>
		private static bool AddAssemblyIfExists(string assemblyLocation, string otherAssemblyName, string otherAssemblyPath, List<ProcessedFileInfo> assembliesList)
		{
			if (assemblyLocation.Length > 0)
			{
				string selectedLocation = "";
				string projectFolder = assemblyLocation;

				// Get DLL or EXE...

				string buildFolder = projectFolder + Path.DirectorySeparatorChar + "obj";
				if (System.IO.Directory.Exists(buildFolder))
				{
					string otherAssemblyFile = buildFolder + Path.DirectorySeparatorChar + otherAssemblyPath;
					if (LastWriteTimeSuitable(otherAssemblyFile, selectedLocation))
					{
						selectedLocation = otherAssemblyFile;
					}

					string debugFolder = projectFolder + Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar + "Debug";
					if (System.IO.Directory.Exists(debugFolder))
					{
						otherAssemblyFile = debugFolder + Path.DirectorySeparatorChar + otherAssemblyPath;
						if (LastWriteTimeSuitable(otherAssemblyFile, selectedLocation))
						{
							selectedLocation = otherAssemblyFile;
						}
					}

					string releaseFolder = projectFolder + Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar + "Release";
					if (System.IO.Directory.Exists(releaseFolder))
					{
						otherAssemblyFile = releaseFolder + Path.DirectorySeparatorChar + otherAssemblyPath;
						if (LastWriteTimeSuitable(otherAssemblyFile, selectedLocation))
						{
							selectedLocation = otherAssemblyFile;
						}
					}
				}

				buildFolder = projectFolder + Path.DirectorySeparatorChar + "bin";
				if (System.IO.Directory.Exists(buildFolder))
				{
					string otherAssemblyFile = buildFolder + Path.DirectorySeparatorChar + otherAssemblyPath;
					if (LastWriteTimeSuitable(otherAssemblyFile, selectedLocation))
					{
						selectedLocation = otherAssemblyFile;
					}

					string debugFolder = projectFolder + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + "Debug";
					if (System.IO.Directory.Exists(debugFolder))
					{
						otherAssemblyFile = debugFolder + Path.DirectorySeparatorChar + otherAssemblyPath;
						if (LastWriteTimeSuitable(otherAssemblyFile, selectedLocation))
						{
							selectedLocation = otherAssemblyFile;
						}
					}

					string releaseFolder = projectFolder + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + "Release";
					if (System.IO.Directory.Exists(releaseFolder))
					{
						otherAssemblyFile = releaseFolder + Path.DirectorySeparatorChar + otherAssemblyPath;
						if (LastWriteTimeSuitable(otherAssemblyFile, selectedLocation))
						{
							selectedLocation = otherAssemblyFile;
						}
					}
				}

				if (selectedLocation.Length > 0)
				{
					bool isMicrosoftAssembly;
					FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(selectedLocation, otherAssemblyName, assembliesList, out isMicrosoftAssembly, false);
					if (isMicrosoftAssembly)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True when the candidate exists and either nothing is chosen yet or its UTC write time is
		/// strictly later than the chosen file's. Example: bin\Debug written after obj\Debug
		/// replaces it.
		/// </summary>
		private static bool LastWriteTimeSuitable(string otherAssemblyFile, string otherAssemblyLocation)
		{
			if (File.Exists(otherAssemblyFile))
			{
				if (otherAssemblyLocation.Length == 0)
				{
					return true;
				}

				DateTime otherAssemblyFileDateTime = File.GetLastWriteTimeUtc(otherAssemblyFile);
				DateTime selectedLocationDateTime = File.GetLastWriteTimeUtc(otherAssemblyLocation);
				if (otherAssemblyFileDateTime > selectedLocationDateTime)
				{
					return true;
				}

				return false;
			}
			return false;
		}

		/// <summary>
		/// The reference value is cut to its name before any comma. A name found in a GAC folder
		/// or, under Core, in the shared runtime goes into microsoftAssembliesUsed under its
		/// normalized form. Other references are searched as files in the same fallback order as
		/// project references, with additionalLocations first. COM references look for "Interop."
		/// plus the name, e.g. "Interop.Foo.dll".
		/// </summary>
		public static void AddMicrosoftAssembly(string assemblyFolder, int assemblyPosition, bool isCOMReference, string assemblyLocation, List<string> additionalLocations, List<ProcessedFileInfo> assembliesList, HashSet<string> microsoftAssembliesUsed, bool filesAreNonMicrosoft)
		{
            string originalAssemblyName;
            if (isCOMReference)
            {
                originalAssemblyName = ProjectFileFunctions.GetReferenceValue(assemblyFolder, "<COMReference Include", assemblyPosition);
            }
            else
            {
                originalAssemblyName = ProjectFileFunctions.GetReferenceValue(assemblyFolder, "<Reference Include", assemblyPosition);
            }

			string assemblyName = GetAssemblyNameOnly(originalAssemblyName);

			// UsingGACFolder is tried first under either framework setting and normalizes
			// assemblyName through ref. When filesAreNonMicrosoft is set, both platform checks are
			// skipped and every reference is treated as a file.
			if (!filesAreNonMicrosoft && UsingGACFolder(ref assemblyName))
			{
				if ( ! microsoftAssembliesUsed.Contains(assemblyName))
				{
					microsoftAssembliesUsed.Add(assemblyName);
				}
			}
			else if (!filesAreNonMicrosoft && UsingDotNet && IsDotNetCoreLibrary(ref assemblyName))
			{
				if ( ! microsoftAssembliesUsed.Contains(assemblyName))
				{
					microsoftAssembliesUsed.Add(assemblyName);
				}
			}
			else
			{
				if (IsWorkingVisualStudioAssembly(originalAssemblyName))
                {
					return;
                }

				// Full display names that the Messages component marks as skipped are dropped
				// without any file search or unresolved entry.
				if (IsNamedAssembly(originalAssemblyName) && FunctionalityClass.Instance.Messages.IsNamedAssemblyReferenceSkipped(originalAssemblyName, isCOMReference))
				{
					return;
				}

				string assemblyNameOnly;
				if (isCOMReference)
				{
					assemblyNameOnly = "Interop." + assemblyName;
				}
				else
				{
					assemblyNameOnly = assemblyName;
				}

				bool found = false;
				// additionalLocations is enumerated directly, so it must not be null here. Each
				// folder tries .dll before .exe, and the first file reported readable ends the
				// search.
				foreach (string location in additionalLocations)
				{
					string dllLocation = location + Path.DirectorySeparatorChar + assemblyNameOnly + ".dll";
					bool canRead;
					FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(dllLocation, assemblyName, assembliesList, out canRead, isCOMReference);
					if (canRead)
					{
						found = true;
						break;
					}
					string exeLocation = location + Path.DirectorySeparatorChar + assemblyNameOnly + ".exe";
					FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(exeLocation, assemblyName, assembliesList, out canRead, isCOMReference);
					if (canRead)
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					return;
				}
				
				if (AddAssemblyIfExists(assemblyLocation, assemblyName, assemblyNameOnly + ".dll", assembliesList))
				{
					return;
				}
				if (AddAssemblyIfExists(assemblyLocation, assemblyName, assemblyNameOnly + ".exe", assembliesList))
				{
					return;
				}
				
				if (_destinationAssembliesLocation.Length > 0 && Directory.Exists(_destinationAssembliesLocation))
				{
					string dllLocation = _destinationAssembliesLocation + Path.DirectorySeparatorChar + assemblyNameOnly + ".dll";
					bool canRead;
					FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(dllLocation, assemblyName, assembliesList, out canRead, isCOMReference);
					if (canRead)
					{
						return;
					}
					
					string exeLocation = _destinationAssembliesLocation + Path.DirectorySeparatorChar + assemblyNameOnly + ".exe";
					FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(exeLocation, assemblyName, assembliesList, out canRead, isCOMReference);
					if (canRead)
					{
						return;
					}
				}

				string lastDestinationAssembliesLocation = TorbeLio.GetLastAssemblyLocation(assemblyLocation, assemblyName);
				if (lastDestinationAssembliesLocation.Length > 0)
				{
					bool canRead;
					FunctionalityClass.Instance.Messages.AddMessageForTryToAddMicrosoftAssemblyIfExistsFunction(lastDestinationAssembliesLocation, assemblyName, assembliesList, out canRead, isCOMReference);
					if (canRead)
					{
						return;
					}
				}

				// Reached only when every location failed; the reference is recorded with its name
				// so it can be reported as unresolved later.
				ProcessedFileInfo fileInfo = new ProcessedFileInfo(assemblyName, "", isCOMReference);

				assembliesList.Add(fileInfo);
			}
			
			return;
		}
	}
