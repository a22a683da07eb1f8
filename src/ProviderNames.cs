using KellermanSoftware.EncryptionLibrary;

public sealed class ProviderNames
{
	public ProviderNames()
	{
	}

	public string GetName(EncryptionProvider provider)
	{
		return provider.ToString();
	}

	public string GetDisplayName(EncryptionProvider provider)
	{
		return GetName(provider);
	}
}
