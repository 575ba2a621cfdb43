// Stand-ins for Unity's Standard Assets character scripts (MouseLook, FPSInputController,
// CharacterMotor): empty; the project only turns them on and off.
using UnityEngine;

public class MouseLook : MonoBehaviour { }

public class FPSInputController : MonoBehaviour { }

public class CharacterMotor : MonoBehaviour { }
