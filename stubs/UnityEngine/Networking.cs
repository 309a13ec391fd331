// Stand-in for Unity's engine (UnityEngine.Networking): the namespace src imports; nothing in it is called.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
