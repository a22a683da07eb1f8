using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
internal sealed class LocalizedStrings
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal LocalizedStrings()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            ResourceManager manager = new ResourceManager(StringTable.lf(1641058455), typeof(LocalizedStrings).Assembly);
            resourceMan = manager;
        }
        return resourceMan;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static string GetPrimaryText()
    {
        return GetResourceManager().GetString(StringTable.lf(1641058488), resourceCulture);
    }

    internal static string GetSecondaryText()
    {
        return GetResourceManager().GetString(StringTable.lf(1641058545), resourceCulture);
    }
}
