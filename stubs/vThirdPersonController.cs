// Stand-in for the third-person controller asset: switched on and off; the player does not walk.
using UnityEngine;

namespace Invector.vCharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
    }
}
