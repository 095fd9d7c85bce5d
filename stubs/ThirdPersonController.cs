// Stands in for ThirdPersonController, the engine's stock character script: Finish stops it.
using UnityEngine;

public class ThirdPersonController : MonoBehaviour
{
    public void Finish() { enabled = false; }
}
