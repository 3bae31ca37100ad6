// Stand-in for the audio toolkit's AudioController: it keeps which audio plays in which category
// and the categories' volumes; nothing is heard. The music plays on an AudioObject that carries an
// AudioSource and is kept across scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioObject : MonoBehaviour { }

public static class AudioController
{
    const string MusicCategory = "Music", SoundCategory = "Sounds";

    class State
    {
        public readonly Dictionary<string, string> playing = new Dictionary<string, string>();
        public readonly Dictionary<string, float> volumes = new Dictionary<string, float>();
        public AudioObject music;
    }

    static State Audio { get { return PerWorld<State>.Value; } }

    public static bool IsPlaying(string audioID) { return Audio.playing.ContainsKey(audioID); }

    /// <summary>
    /// Play returns null in this stub; the toolkit returns the AudioObject that plays the sound.
    /// </summary>
    public static AudioObject Play(string audioID)
    {
        Audio.playing[audioID] = SoundCategory;
        return null;
    }

    public static AudioObject PlayMusic(string audioID)
    {
        StopCategory(MusicCategory, 0f);
        Audio.playing[audioID] = MusicCategory;
        var go = new GameObject("AudioObject " + audioID);
        go.AddComponent<AudioSource>();
        Object.DontDestroyOnLoad(go);
        return Audio.music = go.AddComponent<AudioObject>();
    }

    public static bool Stop(string audioID)
    {
        if (!Audio.playing.TryGetValue(audioID, out string category)) return false;
        if (category == MusicCategory) StopCategory(MusicCategory, 0f);
        return Audio.playing.Remove(audioID);
    }

    /// <summary>
    /// fadeOut is ignored here: the category stops at once, where the toolkit fades it out over
    /// that time.
    /// </summary>
    public static void StopCategory(string categoryName, float fadeOut)
    {
        foreach (string id in Audio.playing.Where(p => p.Value == categoryName).Select(p => p.Key).ToArray())
            Audio.playing.Remove(id);
        if (categoryName == MusicCategory && Audio.music != null)
        {
            Object.Destroy(Audio.music.gameObject);
            Audio.music = null;
        }
    }

    public static void SetCategoryVolume(string name, float volume) { Audio.volumes[name] = volume; }

    public static float GetCategoryVolume(string name) { return Audio.volumes.TryGetValue(name, out float v) ? v : 1f; }

    public static AudioObject GetCurrentMusic() { return Audio.music; }
}
