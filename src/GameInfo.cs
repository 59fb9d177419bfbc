/*
 * Serializable settings record holding a graphics quality index and music and effects volumes,
 * which default to 0, 1 and 1.
 */
using UnityEngine;

[System.Serializable]
public class GameInfo {
	public int graphicQuality = 0;
	public float musicAudioVolume = 1f;
    public float sfxAudioVolume = 1f;
}
