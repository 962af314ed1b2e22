// Stand-ins for the engine maker's image effect (BlurEffect) and first-person controller scripts (FPSInputController,
// FPSController): outside code that can't be had here. The game only turns them on and off.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }

public class FPSInputController : MonoBehaviour { }

public class FPSController : MonoBehaviour { }
