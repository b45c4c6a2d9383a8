// Stand-in for the Lean Touch asset's swipe component: the host turns a swipe into a drop while
// it is enabled.
namespace Lean.Touch
{
    public class LeanFingerSwipe : UnityEngine.MonoBehaviour
    {
    }
}
