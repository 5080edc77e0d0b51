// Stand-in for the third-person character controller asset: the scripts only switch it on and off,
// and here the player does not walk.
using UnityEngine;

namespace Invector.vCharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
    }
}
