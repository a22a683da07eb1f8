[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
internal sealed class SetupStrings {
    
    private static System.Resources.ResourceManager resourceMan;
    
    private static System.Globalization.CultureInfo resourceCulture;
    
    internal SetupStrings() {
    }
    
    internal static System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Encrypt.Setup.Strings", typeof(SetupStrings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    internal static System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    internal static void SetCulture(System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    
    internal static string GetText01() {
        return GetResourceManager().GetString("Text01", resourceCulture);
    }
    
    internal static string GetText02() {
        return GetResourceManager().GetString("Text02", resourceCulture);
    }
    
    internal static string GetText03() {
        return GetResourceManager().GetString("Text03", resourceCulture);
    }
    
    internal static string GetText04() {
        return GetResourceManager().GetString("Text04", resourceCulture);
    }
    
    internal static string GetText05() {
        return GetResourceManager().GetString("Text05", resourceCulture);
    }
    
    internal static string GetText06() {
        return GetResourceManager().GetString("Text06", resourceCulture);
    }
    
    internal static string GetText07() {
        return GetResourceManager().GetString("Text07", resourceCulture);
    }
    
    internal static string GetText08() {
        return GetResourceManager().GetString("Text08", resourceCulture);
    }
    
    internal static string GetText09() {
        return GetResourceManager().GetString("Text09", resourceCulture);
    }
    
    internal static string GetText10() {
        return GetResourceManager().GetString("Text10", resourceCulture);
    }
    
    internal static string GetText11() {
        return GetResourceManager().GetString("Text11", resourceCulture);
    }
    
    internal static string GetText12() {
        return GetResourceManager().GetString("Text12", resourceCulture);
    }
    
    internal static string GetText13() {
        return GetResourceManager().GetString("Text13", resourceCulture);
    }
    
    internal static string GetAboutMessage() {
        return GetResourceManager().GetString("AboutMessage", resourceCulture);
    }
    
    internal static string GetText15() {
        return GetResourceManager().GetString("Text15", resourceCulture);
    }
    
    internal static string GetText16() {
        return GetResourceManager().GetString("Text16", resourceCulture);
    }
    
    internal static string GetText17() {
        return GetResourceManager().GetString("Text17", resourceCulture);
    }
    
    internal static string GetText18() {
        return GetResourceManager().GetString("Text18", resourceCulture);
    }
    
    internal static string GetText19() {
        return GetResourceManager().GetString("Text19", resourceCulture);
    }
    
    internal static string GetText20() {
        return GetResourceManager().GetString("Text20", resourceCulture);
    }
    
    internal static string GetText21() {
        return GetResourceManager().GetString("Text21", resourceCulture);
    }
}
