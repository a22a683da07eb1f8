using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ResourceStrings
{
	private static ResourceManager resourceManager;
	private static CultureInfo resourceCulture;

	internal ResourceStrings()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (object.ReferenceEquals(resourceManager, null))
		{
			ResourceManager manager = new ResourceManager(StringTable.Get(1641056003), typeof(ResourceStrings).Assembly);
			resourceManager = manager;
		}
		return resourceManager;
	}

	internal static CultureInfo GetResourceCulture()
	{
		return resourceCulture;
	}

	internal static void SetResourceCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}

	internal static string GetOpenHelpText()
	{
		return GetResourceManager().GetString(StringTable.Get(1641056039), resourceCulture);
	}

	internal static string GetHelpText()
	{
		return GetResourceManager().GetString(StringTable.Get(1641056084), resourceCulture);
	}

	internal static string GetSiteText()
	{
		return GetResourceManager().GetString(StringTable.Get(1641056069), resourceCulture);
	}

	internal static string GetLicenseText()
	{
		return GetResourceManager().GetString(StringTable.Get(1641056118), resourceCulture);
	}

	internal static string GetSupportText()
	{
		return GetResourceManager().GetString(StringTable.Get(1641056111), resourceCulture);
	}
}
