// Stand-in of Unity IAP (UnityEngine.Purchasing): PayListener and ProductInfos only name its
// namespaces in their usings and use none of its types.
namespace UnityEngine.Purchasing.Security
{
}
