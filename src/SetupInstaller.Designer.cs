using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

public sealed partial class SetupInstaller
{
	private void InitializeComponent()
	{
		components = new Container();
	}

	/// <summary>
	/// The assembly's one-text attributes by short name: AssemblyProductAttribute gives "Product",
	/// GuidAttribute gives "Guid".
	/// </summary>
	private static Dictionary<string, string> ReadAssemblyInfo(Assembly assembly)
	{
		Dictionary<string, string> info = new Dictionary<string, string>();
		foreach (CustomAttributeData attribute in assembly.GetCustomAttributesData())
		{
			if (attribute.ConstructorArguments.Count == 1 && attribute.ConstructorArguments[0].Value is string)
			{
				string name = attribute.AttributeType.Name;
				name = name.Substring(0, name.Length - "Attribute".Length);
				if (name.StartsWith("Assembly"))
				{
					name = name.Substring("Assembly".Length);
				}
				info[name] = (string)attribute.ConstructorArguments[0].Value;
			}
		}
		return info;
	}
}
