// A stand-in for the Unity engine: camera, animation, sprites, sound, UI and video. Nothing is
// drawn and no clip runs; each holds its values for the scripts and the host (see README.md).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Orthographic, around its transform's position.
    public class Camera : Behaviour
    {
        internal float orthographicSize = 5;
        internal float aspect = 16f / 9;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (position.y - c.y) / (2 * orthographicSize) + 0.5f, position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (position.y - 0.5f) * 2 * orthographicSize, c.z + position.z);
        }
    }

    // Keeps the state last played and the parameters set, for the host to show.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string State;
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public void Play(string stateName) => State = stateName;
        public void SetBool(string name, bool value) => Parameters[name] = value;
        public void SetInteger(string name, int value) => Parameters[name] = value;
        public void SetTrigger(string name) => Parameters[name] = true;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        // The speaker's stand-in: one line naming the clip and the volume it plays at.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) =>
            Console.WriteLine($"Sound: {clip?.name} at {volume * volumeScale:0.##}");
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;

        public VideoClip(string name, double length)
        {
            this.name = name;
            this.length = length;
        }
    }

    // Its time runs on with real time while it has a clip.
    public class VideoPlayer : Behaviour
    {
        VideoClip current;
        double startTime, startReal;

        public VideoClip clip
        {
            get => current;
            set
            {
                double t = time;
                current = value;
                time = t;
            }
        }

        public double time
        {
            get => current == null ? startTime : startTime + Time.RealTime - startReal;
            set
            {
                startTime = value;
                startReal = Time.RealTime;
            }
        }
    }
}
