// Stand-in for the engine's in-app purchasing receipt-validation namespace, which the game only imports.
namespace UnityEngine.Purchasing.Security
{
}
