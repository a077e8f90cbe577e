/*
 * Model holding a volume level and applying it to Unity audio sources, optionally saving it.
 */
using UnityEngine;

public interface VolumeModel : Model {
    float Volume { get; }
    void AdjustVolumeToSaved(AudioSource s);
    void AdjustVolumeAndSave(AudioSource s, float v);
}
