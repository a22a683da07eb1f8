public sealed class ProviderNames
{
	public ProviderNames()
	{
	}
}
