// Stand-ins for the store assets the scripts use: Invector's character controller, camera and HUD,
// bl_MiniMap, EasyTween, TweenPosition, the Standard Assets' cross-platform input and SmoothFollow,
// the fly mode's orbit camera and the on-screen joystick. Not the assets: plain replacements written
// from what the game's scripts call; each keeps what it is told, for the host to read.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Invector.CharacterController
{
    public class vThirdPersonMotor : MonoBehaviour
    {
        public bool crouch;
    }

    public class vTopDownController : vThirdPersonMotor
    {
        public bool canSprint;
    }
}

public class vFootStepFromTexture : MonoBehaviour { }

public class vMeleeManager : MonoBehaviour { }

public class v3rdPersonCamera : MonoBehaviour { }

public class vHUDController : MonoBehaviour
{
    public static vHUDController instance;
    public Image damageImage;
    public bool damaged;

    void Awake()
    {
        instance = this;
    }
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

// A target's icon on the minimap; DestroyItem takes it off.
public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool inmediate)
    {
        if (inmediate)
            DestroyImmediate(this);
        else
            Destroy(this);
    }
}

// Toggles its object between opened and closed.
public class EasyTween : MonoBehaviour
{
    public bool opened;

    public void OpenCloseObjectAnimation()
    {
        opened = !opened;
    }
}

// Moves its transform from one point to another over its duration, then disables itself.
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1;
    float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, elapsed / duration);
        if (elapsed >= duration)
            enabled = false;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static Dictionary<string, int> taps = new Dictionary<string, int>();

        public static bool GetButtonDown(string name) { int f; return taps.TryGetValue(name, out f) && f == Time.frameCount; }
    }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
    }
}

// The fly mode's camera; it keeps the angle and offsets it is given.
public class ThirdPersonOrbitCam : MonoBehaviour
{
    public float maxVerticalAngle = 30;
    public float yCamOffset = 1;
    float startYCamOffset;

    void Awake()
    {
        startYCamOffset = yCamOffset;
    }
    public void ResetTargetOffsets() { yCamOffset = startYCamOffset; }
    public void SetMaxVerticalAngle(float angle) { maxVerticalAngle = angle; }
    public void SetYCamOffset(float y) { yCamOffset = y; }
}

// The on-screen joystick: the stick's value, which the host sets.
public class TouchController : MonoBehaviour
{
    public float horizontal;
    public float vertical;

    public float GetAxis(string axis) { return axis == "Horizontal" ? horizontal : vertical; }
}
