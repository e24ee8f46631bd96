// Stand-in for the character-controller asset: the character's health, and the third-person
// controller's speeds that the scripts read and set. It moves nothing.
namespace Invector
{
    public class vCharacter : UnityEngine.MonoBehaviour
    {
        public float currentHealth;
    }
}

namespace Invector.CharacterController
{
    public class vThirdPersonController : Invector.vCharacter
    {
        public float speed;
        public float extraMoveSpeed;
    }
}
