// Stand-in for the car controller asset: switched on and off; the car does not drive.
using UnityEngine;

public class PrometeoCarController : MonoBehaviour
{
}
