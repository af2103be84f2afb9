/*
 * Declares enumerations for the Mono.Cecil metadata model: hash algorithms, module kinds and
 * characteristics, target runtimes and architectures, reading modes, and several internal
 * treatment and comparison modes. Enums marked [Flags] hold bit values that combine with bitwise
 * OR, while the others take one value at a time. Where numbers are written out they are explicit
 * values, not positions.
 */
using System;

namespace Mono.Cecil
{
	public enum AssemblyHashAlgorithm : uint
	{
		None = 0,
		Reserved = 32771,
		SHA1 = 32772
	}

	internal enum CustomAttributeValueTreatment
	{
		None,
		AllowSingle,
		AllowMultiple,
		VersionAttribute,
		DeprecatedAttribute
	}

	[Flags]
	public enum EventAttributes : ushort
	{
		None = 0,
		SpecialName = 512,
		RTSpecialName = 1024
	}

	internal enum FieldDefinitionTreatment
	{
		None,
		Public
	}

	internal enum FileAttributes : uint
	{
		ContainsMetaData = 0,
		ContainsNoMetaData = 1
	}

	public enum GenericParameterType
	{
		Type,
		Method
	}

	internal enum MemberReferenceTreatment
	{
		None,
		Dispose
	}

	public enum MetadataKind
	{
		Ecma335,
		WindowsMetadata,
		ManagedWindowsMetadata
	}

	public enum MetadataScopeType
	{
		AssemblyNameReference,
		ModuleReference,
		ModuleDefinition
	}

	/// <summary>
	/// Each member is a distinct bit, so values combine freely; for example, ILOnly |
	/// StrongNameSigned gives 9.
	/// </summary>
	[Flags]
	public enum ModuleAttributes
	{
		ILOnly = 1,
		Required32Bit = 2,
		ILLibrary = 4,
		StrongNameSigned = 8,
		Preferred32Bit = 131072
	}

	[Flags]
	public enum ModuleCharacteristics
	{
		HighEntropyVA = 32,
		DynamicBase = 64,
		NoSEH = 1024,
		NXCompat = 256,
		AppContainer = 4096,
		TerminalServerAware = 32768
	}

	public enum ModuleKind
	{
		Dll,
		Console,
		Windows,
		NetModule
	}

	[Flags]
	public enum PropertyAttributes : ushort
	{
		None = 0,
		SpecialName = 512,
		RTSpecialName = 1024,
		HasDefault = 4096,
		Unused = 59903
	}

	/// <summary>
	/// Members start at 1, so the default value 0 matches neither Immediate nor Deferred.
	/// </summary>
	public enum ReadingMode
	{
		Immediate = 1,
		Deferred = 2
	}

	public enum TargetArchitecture
	{
		I386 = 332,
		AMD64 = 34404,
		IA64 = 512,
		ARM = 448,
		ARMv7 = 452,
		ARM64 = 43620
	}

	public enum TargetRuntime
	{
		Net_1_0,
		Net_1_1,
		Net_2_0,
		Net_4_0
	}

	internal enum TypeComparisonMode
	{
		Exact,
		SignatureOnly,
		SignatureOnlyLoose
	}
}
