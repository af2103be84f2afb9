namespace Options
{
	internal static class Instance
	{
		private const string UseFunctionalInterfacesKey = "use_functional_interfaces";
		/// <summary>
		/// Whether the Java helper interfaces are written with the @FunctionalInterface annotation.
		/// </summary>
		public static bool UseFunctionalInterfaces
		{
			get
			{
				return TorbeLio.GetBool(UseFunctionalInterfacesKey, true);
			}
			set
			{
				TorbeLio.SetBool(UseFunctionalInterfacesKey, value);
			}
		}
	}
}
