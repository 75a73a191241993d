// Stand-in for the namespace UnityEngine.Purchasing (Unity IAP, billing): the game only imports it
// (`using UnityEngine.Purchasing;`) and uses no type of it. The empty class makes the namespace exist.
namespace UnityEngine.Purchasing
{
	internal static class PurchasingNamespace
	{
	}
}
