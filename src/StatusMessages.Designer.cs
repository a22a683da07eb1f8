using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
internal sealed class StatusMessages
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal StatusMessages()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            ResourceManager manager = new ResourceManager(StringTable.lf(1641058988), typeof(StatusMessages).Assembly);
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

    internal static string GetMessage01()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059046), resourceCulture);
    }

    internal static string GetMessage02()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059100), resourceCulture);
    }

    internal static string GetMessage03()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059121), resourceCulture);
    }

    internal static string GetMessage04()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059108), resourceCulture);
    }

    internal static string GetMessage05()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059158), resourceCulture);
    }

    internal static string GetMessage06()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059145), resourceCulture);
    }

    internal static string GetMessage07()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059195), resourceCulture);
    }

    internal static string GetMessage08()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059217), resourceCulture);
    }

    internal static string GetMessage09()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059206), resourceCulture);
    }

    internal static string GetMessage10()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059235), resourceCulture);
    }

    internal static string GetMessage11()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059287), resourceCulture);
    }

    internal static string GetMessage12()
    {
        return GetResourceManager().GetString(StringTable.lf(1641059278), resourceCulture);
    }
}
