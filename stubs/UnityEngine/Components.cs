// Stand-in for the Unity engine's components that the scripts read or set: Animator, Animation,
// Rigidbody, colliders, renderers, audio, particles, GUITexture, Texture2D and NavMeshAgent. Not
// Unity: nothing is drawn, heard or simulated; each keeps what it was told, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<int, object> parameters = new Dictionary<int, object>();
        public string playing;

        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) && (bool)v; }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) ? (float)v : 0; }
        // A trigger stays set until a transition would use it; here none does.
        public void SetTrigger(string name) { SetBool(name, true); }
        public void Play(string stateName) { playing = stateName; }
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void Play(string animation) { playing = animation; }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MoveRotation(Quaternion rot) { rotation = rot; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        // The body (of mass 1) changes its velocity as the mode says over one step; nothing moves it.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + (mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { isPlaying = false; }
    }

    public class Texture2D : Object
    {
        Color[] pixels;
        int width;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void Apply() { }
    }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Color color;
    }
}

namespace UnityEngine.AI
{
    // Keeps where it was sent and whether it is stopped; it moves nothing.
    public class NavMeshAgent : Behaviour
    {
        public float stoppingDistance;
        public Vector3 destination;
        public bool isStopped;

        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
    }
}
