// Stand-ins for Unity's plain parts: physics bodies and colliders (the host moves them), audio with
// no sound device, Animator, Sprite, Application, Debug and the inspector attributes.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity;
        public Vector3 velocity;

        // The host's physics keeps the rotation that Drop sets, so the spin is not simulated.
        public void AddRelativeTorque(Vector3 torque)
        {
        }
    }

    public enum MeshColliderCookingOptions
    {
        InflateConvexMesh
    }

    public class MeshCollider : Component
    {
        public bool convex;
        public bool inflateMesh;
        public float skinWidth;
        public MeshColliderCookingOptions cookingOptions;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool mute;

        public void Play()
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
