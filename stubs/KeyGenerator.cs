/*
 * Stand-in for the licensing library's key generator, which no package registry serves. It holds no
 * key scheme: Generate gives no key that a user can type, so every registration is refused and the
 * trial rules stay in force.
 */
namespace Security
{
    public sealed class KeyGenerator
    {
        public KeyGenerator(string userName, string licenseKey)
        {
        }

        public string Generate(string name)
        {
            return null;
        }
    }
}
