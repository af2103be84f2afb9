/*
 * Declares the contracts that Mono.Cecil's metadata model and its services build on. Most provider
 * interfaces extend IMetadataTokenProvider, so an object that supplies constants, custom
 * attributes, generic parameters, marshal info, a scope or security declarations also carries a
 * settable MetadataToken. Several interfaces pair a Has… flag with the collection or value it
 * describes. Resolvers turn references into definitions, importers bring foreign references into a
 * module, and the two provider interfaces hand out an importer for a given ModuleDefinition.
 */
using System;
using System.Reflection;
using Mono.Collections.Generic;

namespace Mono.Cecil
{
	/// <summary>
	/// Returns the AssemblyDefinition for the requested reference and receives the sender as its
	/// first argument.
	/// </summary>
	public delegate AssemblyDefinition AssemblyResolveEventHandler(object sender, AssemblyNameReference reference);

	/// <summary>
	/// Both overloads map an assembly name reference to a definition, and the second also takes
	/// ReaderParameters. Because the interface extends IDisposable, callers can dispose a resolver
	/// once they are done with it.
	/// </summary>
	public interface IAssemblyResolver : IDisposable
	{
		AssemblyDefinition Resolve(AssemblyNameReference name);
		AssemblyDefinition Resolve(AssemblyNameReference name, ReaderParameters parameters);
	}

	public interface IMetadataTokenProvider
	{
		MetadataToken MetadataToken { get; set; }
	}

	/// <summary>
	/// HasConstant and Constant are both settable, so a provider can gain or lose its constant
	/// after creation.
	/// </summary>
	public interface IConstantProvider : IMetadataTokenProvider
	{
		bool HasConstant { get; set; }
		object Constant { get; set; }
	}

	public interface ICustomAttribute
	{
		TypeReference AttributeType { get; }
		bool HasFields { get; }
		bool HasProperties { get; }
		bool HasConstructorArguments { get; }
		Collection<CustomAttributeNamedArgument> Fields { get; }
		Collection<CustomAttributeNamedArgument> Properties { get; }
		Collection<CustomAttributeArgument> ConstructorArguments { get; }
	}

	public interface ICustomAttributeProvider : IMetadataTokenProvider
	{
		Collection<CustomAttribute> CustomAttributes { get; }
		bool HasCustomAttributes { get; }
	}

	/// <summary>
	/// Unlike IGenericParameterProvider, this interface is internal and get-only. It exposes a
	/// type-level and a method-level generic parameter provider, plus whether the context is a
	/// definition.
	/// </summary>
	internal interface IGenericContext
	{
		bool IsDefinition { get; }
		IGenericParameterProvider Type { get; }
		IGenericParameterProvider Method { get; }
	}

	public interface IGenericInstance : IMetadataTokenProvider
	{
		bool HasGenericArguments { get; }
		Collection<TypeReference> GenericArguments { get; }
	}

	public interface IGenericParameterProvider : IMetadataTokenProvider
	{
		bool HasGenericParameters { get; }
		bool IsDefinition { get; }
		ModuleDefinition Module { get; }
		Collection<GenericParameter> GenericParameters { get; }
		GenericParameterType GenericParameterType { get; }
	}

	public interface IMarshalInfoProvider : IMetadataTokenProvider
	{
		bool HasMarshalInfo { get; }
		MarshalInfo MarshalInfo { get; set; }
	}

	/// <summary>
	/// Imports Cecil references into a module; every overload except the assembly one also takes an
	/// IGenericParameterProvider as context.
	/// </summary>
	public interface IMetadataImporter
	{
		AssemblyNameReference ImportReference(AssemblyNameReference reference);
		TypeReference ImportReference(TypeReference type, IGenericParameterProvider context);
		FieldReference ImportReference(FieldReference field, IGenericParameterProvider context);
		MethodReference ImportReference(MethodReference method, IGenericParameterProvider context);
	}

	public interface IMetadataImporterProvider
	{
		IMetadataImporter GetMetadataImporter(ModuleDefinition module);
	}

	/// <summary>
	/// Maps each reference kind (type, field and method) to its definition.
	/// </summary>
	public interface IMetadataResolver
	{
		TypeDefinition Resolve(TypeReference type);
		FieldDefinition Resolve(FieldReference field);
		MethodDefinition Resolve(MethodReference method);
	}

	public interface IMetadataScope : IMetadataTokenProvider
	{
		MetadataScopeType MetadataScopeType { get; }
		string Name { get; set; }
	}

	public interface IModifierType
	{
		TypeReference ModifierType { get; }
		TypeReference ElementType { get; }
	}

	/// <summary>
	/// Mirrors IMetadataImporter but accepts System.Reflection objects (AssemblyName, Type,
	/// FieldInfo and MethodBase) instead of Cecil references.
	/// </summary>
	public interface IReflectionImporter
	{
		AssemblyNameReference ImportReference(AssemblyName reference);
		TypeReference ImportReference(Type type, IGenericParameterProvider context);
		FieldReference ImportReference(FieldInfo field, IGenericParameterProvider context);
		MethodReference ImportReference(MethodBase method, IGenericParameterProvider context);
	}

	public interface IReflectionImporterProvider
	{
		IReflectionImporter GetReflectionImporter(ModuleDefinition module);
	}

	public interface ISecurityDeclarationProvider : IMetadataTokenProvider
	{
		bool HasSecurityDeclarations { get; }
		Collection<SecurityDeclaration> SecurityDeclarations { get; }
	}
}
