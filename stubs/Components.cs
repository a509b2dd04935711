// Stand-in for the Unity engine, written from the game scripts' calls (not Unity's code): the built-in
// components. Nothing is drawn or heard: a sound started and an animator parameter set go to Engine.Output,
// and the audio clips and fonts are missing art, blank placeholders.
using System;

namespace UnityEngine {

    public class Animator : Behaviour {

        public void SetTrigger(string name) => Engine.Output("anim: " + this.name + " " + name);

        public void SetBool(string name, bool value) => Engine.Output("anim: " + this.name + " " + name + " " + value);

        public void SetInteger(string name, int value) => Engine.Output("anim: " + this.name + " " + name + " " + value);
    }

    public class AudioSource : Behaviour {

        public AudioClip clip = new AudioClip();

        public bool isPlaying { get; private set; }

        //told as its place among the object's sources, as the scripts index them
        public void Play() {
            isPlaying = true;
            Engine.Output("sound: " + name + " " + Array.IndexOf(GetComponents<AudioSource>(), this));
        }

        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object {
        public float length = 1;
    }

    public class Font : Object { }

    public class Light : Behaviour { }

    public class MeshRenderer : Behaviour { }

    public class Collider : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider {

        //nothing stands in the way here
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class Camera : Behaviour {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
