namespace GenericUtilities
{
    /// <summary>
    /// The answer of the licence check: whether the product is registered, and as what.
    /// </summary>
    public class LicenseConfig
    {
        private bool _registered;
        private Utilities.PurchaseType _purchase;

        public LicenseConfig(bool registered, Utilities.PurchaseType purchase)
        {
            _registered = registered;
            _purchase = purchase;
        }

        public bool Registered
        {
            get { return _registered; }
        }

        public Utilities.PurchaseType Purchase
        {
            get { return _purchase; }
        }
    }
}
