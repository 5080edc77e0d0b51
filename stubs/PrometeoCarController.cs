// Stand-in for the car controller asset: the scripts only switch it on and off, and here the car
// does not drive.
using UnityEngine;

public class PrometeoCarController : MonoBehaviour
{
}
