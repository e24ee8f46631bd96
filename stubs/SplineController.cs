// Stand-in for the spline asset's SplineController, which moves an object along a spline. The scripts
// only switch it off and on, so it holds no spline and moves nothing.
namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : UnityEngine.MonoBehaviour { }
}
