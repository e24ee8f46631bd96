// Stand-in for Unity's standard assets: the MotionBlur image effect, switched on and off (no renderer
// here, so it blurs nothing), and the cross-platform input namespace, which a script names only in a
// using line.
namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : UnityEngine.MonoBehaviour { }
}

namespace UnityStandardAssets.CrossPlatformInput { }
