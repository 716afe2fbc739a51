// Stand-in for the vendor's licence server, which is not part of this project and cannot be
// reached from here. It refuses every name and code, so the product always stays unregistered:
// no key is accepted and none can be made.
namespace DRM.Licence
{
    /// <summary>
    /// The licence check that the registration dialog asks.
    /// </summary>
    public static class LicenceServer
    {
        /// <summary>
        /// Whether the registration code is valid for the name; this stand-in always refuses.
        /// </summary>
        public static bool Check(string name, string code)
        {
            return false;
        }
    }
}
