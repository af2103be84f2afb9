/*
 * Keeps conversion state together with the CodeConverter that converts its files. Single-file
 * conversions keep one converter built from the full paths. Folder and project conversions keep
 * none, and getConverter builds one when the cropped paths apply.
 */
using CSharpToCPlusConverter;

class ProjectConversionCtx : ProjectConversionManager
{
	/// <summary>
	/// Null during folder or project conversions.
	/// </summary>
	public CodeConverter converter { get; private set; }

	public ProjectConversionCtx(string fullHeaderPath, string fullImplementationPath, string fullCSharpPath, string relativeRootPath, string conversionStatement, bool runningStandalone, bool shouldPerformFileOperations, ConversionType conversionType, bool showMessageBoxOnError) : base(fullHeaderPath, conversionStatement, runningStandalone, shouldPerformFileOperations, showMessageBoxOnError, fullImplementationPath, fullCSharpPath, relativeRootPath, conversionType)
	{
		// Runs after the base constructor, so conversionMgrs and the path fields are already set.
		createConverter();
	}

	/// <summary>
	/// Hides the base parent with the derived type; the cast throws if the parent is some other
	/// ProjectConversionManager.
	/// </summary>
	public new ProjectConversionCtx parent { get { return ((ProjectConversionCtx)base.parent); } }

	private void createConverter()
	{
		if (conversionMgrs.isFolderConversion || conversionMgrs.isProjectConversion)
		{
			converter = null;
			return;
		}

		converter = new CodeConverter(fullHeaderPath, fullImplementationPath, fullCSharpPath);
	}

	/// <summary>
	/// Clears conversionMgrs before rebuilding, so the folder or project test in createConverter
	/// sees the cleared state.
	/// </summary>
	public void setFullPaths(string fullHeaderPath, string fullImplementationPath, string fullCSharpPath)
	{
		conversionMgrs.clear();
		this.fullHeaderPath = fullHeaderPath;
		this.fullImplementationPath = fullImplementationPath;
		this.fullCSharpPath = fullCSharpPath;
		createConverter();
	}

	public CodeConverter getConverter(string relativeRootPath, string conversionStatement)
	{
		string croppedHeaderPath = this.fullHeaderPath, croppedImplementationPath = this.fullImplementationPath, croppedCSharpPath = fullCSharpPath;
		// On success a new converter is built for the cropped paths and not cached; otherwise the
		// stored converter is returned, which may be null.
		if (MiscUtil.getCroppedPaths(conversionStatement, conversionMgrs, relativeRootPath, ref croppedHeaderPath, ref croppedImplementationPath, ref croppedCSharpPath, false))
			return new CodeConverter(croppedHeaderPath, croppedImplementationPath, croppedCSharpPath);

		return converter;
	}
}
