// Stand-in for the $P gesture recognizer (PDollarGestureRecognizer): RedeemRewardDetailPanel imports the namespace and uses none of it, so it only holds this empty marker.
namespace PDollarGestureRecognizer
{
    internal static class NamespaceMarker
    {
    }
}
