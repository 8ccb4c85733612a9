// Stand-in for the Unity engine's AudioClip, AudioSource and Resources. There is no sound device: a
// source keeps the state that it would play, and Resources loads the WAV clips beside the program.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float pitch = 1;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => isPlaying = clip;
    }

    public static class Resources
    {
        // An AudioClip for each .wav in Resources/<path>, named by its file.
        public static Object[] LoadAll(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder, "*.wav").Order()
                .Select(file => new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = Length(File.ReadAllBytes(file)) })
                .ToArray<Object>();
        }

        // The data chunk's size over the fmt chunk's byte rate.
        static float Length(byte[] wav)
        {
            int byteRate = 0, data = 0;
            for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
            {
                string id = Encoding.ASCII.GetString(wav, at, 4);
                if (id == "fmt ")
                    byteRate = BitConverter.ToInt32(wav, at + 16);
                else if (id == "data")
                    data = BitConverter.ToInt32(wav, at + 4);
            }
            return byteRate > 0 ? (float)data / byteRate : 0;
        }
    }
}
