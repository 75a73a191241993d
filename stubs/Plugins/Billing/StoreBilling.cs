// Stands in for the app stores' billing services (Google Play billing behind Unity IAP, and the
// ONE store payment SDK). No store is reachable here, so every purchase answers unpaid. Only a
// test's own call to PayNextPurchaseForTest makes the next single purchase answer paid, with a
// receipt signed as a store signs its receipts (the server stand-in checks the signature); no
// setting, start-up path or default does.
namespace Billing
{
    public static class StoreBilling
    {
        public class Receipt
        {
            public string productId;
            public string token;
            public string signature;
        }

        static bool sPayNext;

        /// <summary>The key paid receipts are signed with (HMAC-SHA256, hex); the server stand-in holds the same.</summary>
        const string ReceiptKey = "store-billing-stand-in";

        /// <summary>For tests only: the next purchase succeeds, the ones after it fail again.</summary>
        public static void PayNextPurchaseForTest()
        {
            sPayNext = true;
        }

        /// <summary>
        /// Buys one product. Calls back at once with the receipt, or null when the purchase was not
        /// paid. The receipt is signed over its token; a payload handed in (the server's purchase
        /// token) comes back as the token "payload.signature", since the ONE store check sends no
        /// signature.
        /// </summary>
        public static void Purchase(string productId, string payload, System.Action<Receipt> done)
        {
            if (!sPayNext)
            {
                UnityEngine.Debug.Log("[billing] purchase of " + productId + " not paid");
                done(null);
                return;
            }
            sPayNext = false;
            Receipt receipt = new Receipt();
            receipt.productId = productId;
            receipt.token = string.IsNullOrEmpty(payload) ? System.Guid.NewGuid().ToString("N") : payload;
            receipt.signature = System.Convert.ToHexString(System.Security.Cryptography.HMACSHA256.HashData(
                System.Text.Encoding.UTF8.GetBytes(ReceiptKey), System.Text.Encoding.UTF8.GetBytes(receipt.token)));
            if (!string.IsNullOrEmpty(payload))
            {
                receipt.token += "." + receipt.signature;
            }
            UnityEngine.Debug.Log("[billing] purchase of " + productId + " paid for a test");
            done(receipt);
        }
    }
}
