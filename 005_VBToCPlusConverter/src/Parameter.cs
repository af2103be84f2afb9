/// <summary>
/// Holds one parameter definition and the ArgumentConversion that call sites use to convert
/// arguments passed to it. The constructor calls CreateConversion. When InferTypeFromDefault is on
/// and a default value is present, CreateConversion first adjusts the type definition and array
/// specifier to fit that default. It then builds the conversion from the adjusted values. Original
/// casts the base class's Original to Parameter.
/// </summary>
internal sealed class Parameter : CommonParameter
{
	public ArgumentConversion Conversion
	{
		get;
		private set;
	}
	public Parameter(string typeDefinition, bool isOptional, bool isParamArray, string variableName, string arraySpecifier, string defaultVal, string originalTypeDefinition, VariableScope variableScope, bool isByRef)

	: base(typeDefinition, variableName, isOptional, isParamArray, isByRef, arraySpecifier, defaultVal, originalTypeDefinition, variableScope)
	{
		CreateConversion();
	}

	public new Parameter Original
	{
		get
		{
			return (Parameter)base.Original;
		}
	}

	protected override void CreateConversion()
	{
		string defaultVal = _defaultValue;
		string typeDefinition = _typeDefinition;
		string arraySpecifier = _typeArraySpecifier;
		if (Options.OptionalParameters.InferTypeFromDefault && defaultVal.Length > 0)
		{
			DefaultValueHelper.AdjustTypeForDefaultValue(ref defaultVal, ref typeDefinition, ref arraySpecifier);
		}
		Conversion = new ArgumentConversion(typeDefinition, arraySpecifier, defaultVal);
	}
}
