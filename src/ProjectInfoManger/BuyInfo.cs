namespace ProjectInfoManger
{
    /// <summary>
    /// Where the product is bought, from the release information.
    /// </summary>
    public class BuyInfo
    {
        private readonly ReleaseInfo _release;

        public BuyInfo(ReleaseInfo release)
        {
            _release = release;
        }

        /// <summary>
        /// The reseller's page when isRegnow is set, else the product's own buy page.
        /// </summary>
        public string getBuyNowUrl(bool isRegnow)
        {
            return isRegnow ? _release.RegnowURL : _release.BuyNowURL;
        }
    }
}
