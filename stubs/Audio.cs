// Stand-in for the audio kit (AudioController, AudioObject): prints what it plays, stops and pauses.
using UnityEngine;

public class AudioObject
{
	public float clipLength;
}

public class AudioController : MonoBehaviour
{
	// Compares equal to null when there is no live AudioController object.
	public static AudioController Instance;

	void Awake()
	{
		Instance = this;
	}

	public static AudioObject Play(string name)
	{
		System.Console.WriteLine("[audio] play " + name);
		return new AudioObject { clipLength = 0.5f };
	}

	public static void Stop(string name, float fade = 0)
	{
		System.Console.WriteLine("[audio] stop " + name);
	}

	public static void PlayMusic(string name)
	{
		System.Console.WriteLine("[audio] music " + name);
	}

	public static void StopMusic(float fade = 0)
	{
		System.Console.WriteLine("[audio] stop music");
	}

	public static void PauseMusic()
	{
		System.Console.WriteLine("[audio] pause music");
	}

	public static void UnpauseMusic()
	{
		System.Console.WriteLine("[audio] unpause music");
	}

	public static void PauseAll(float fade = 0)
	{
		System.Console.WriteLine("[audio] pause all");
	}

	public static void UnpauseAll(float fade = 0)
	{
		System.Console.WriteLine("[audio] unpause all");
	}
}
