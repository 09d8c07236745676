// Stand-in for the FPS kit's mobile player controller: an empty behaviour that MainScript switches on and off.
using UnityEngine;

public class FPSInputControllerMobile : MonoBehaviour
{
}
