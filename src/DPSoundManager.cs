/*
 * Plays sounds through named sound sets configured in the inspector. Awake gives each set its own
 * child GameObject with an AudioSource and a FadeSource, stores them and the set under the set's
 * name, and pools every clip by clip name. The play methods look up the set by name and do nothing
 * for an unknown name, while SetVolume and FadeSet index directly and throw instead. A single
 * scene instance is reached through the lazily resolved static instance property, and Awake must
 * have run before any call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DPSoundManager : MonoBehaviour {

	public List<SoundSet>	SoundSets;

	/// <summary>
	/// Clips of all sets share one pool keyed by clip name, so a clip name given to a play method
	/// can come from any set and still plays on the named set's source.
	/// </summary>
	Dictionary<string, AudioClip> 	audioClips 	= new Dictionary<string, AudioClip>();
	Dictionary<string, AudioSource> audioSources= new Dictionary<string, AudioSource>();
	Dictionary<string, SoundSet>	audioSets	= new Dictionary<string, SoundSet>();
	Dictionary<string, FadeSource>	fadeSets	= new Dictionary<string, FadeSource>();

	static DPSoundManager _instance=null;
	
	/// <summary>
	/// Searches the scene only while the cached reference is null; when no manager exists it logs a
	/// message and returns null.
	/// </summary>
	public static DPSoundManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(DPSoundManager)) as DPSoundManager;
				if(_instance == null)
				{
					UnityEngine.Debug.Log("Adicione o DPSoundManager à cena.");
				}
			}
			return _instance;
		}
	}

	void OnDestroy()
	{
		// Clearing the cache makes the next instance access search the scene again.
		_instance = null;
	}
	void Awake()
	{
		foreach (SoundSet ss in SoundSets)
		{
			// The child object is parented to the manager, so its sources are destroyed with it.
			GameObject setSource = new GameObject(this.name+"_set_"+ss.name);

			setSource.transform.parent = this.transform;
			AudioSource source = setSource.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.loop = false;
			source.priority = ss.Priority;
			source.rolloffMode = AudioRolloffMode.Linear;
			source.maxDistance = 2000;
			// Dictionary.Add throws on a repeated key, so set names must be unique.
			audioSources.Add(ss.name, source);

			audioSets.Add(ss.name, ss);

			fadeSets.Add(ss.name, setSource.AddComponent<FadeSource>());

			foreach (AudioClip clip in ss.clips)
			{
				// When two clips share a name, the first one found keeps the pool entry.
				if(!audioClips.ContainsKey(clip.name))
				{
					audioClips.Add(clip.name, clip);
				}
			}
		}
	}

	// pega sounset
	public SoundSet GetSet(string setName)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			return set;
		}
		
		return null;
	}

	// pega o audio source do set
	public AudioSource GetSource(string setName)
	{
		AudioSource source = null;
		if(audioSources.TryGetValue(setName, out source))
		{
			return source;
		}
		
		return null;
	}

	// toca um audio clip com as configurações do set
	public void PlaySoundSet(string setName, AudioClip clip, float volumeScale = 1.0f)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			// Indexing is safe here because Awake fills audioSets and audioSources with the same
			// keys.
			AudioSource source = audioSources[setName];
			if(set.ChangePitch)
			{
				// Example: ChangePitch1 = -0.1 and ChangePitch2 = 0.1 give a pitch between 0.9 and
				// 1.1. When ChangePitch is off, the source keeps whatever pitch an earlier call
				// left.
				source.pitch = 1.0f + Random.Range(set.ChangePitch1, set.ChangePitch2);
			}
			source.panStereo = set.pan;
			source.PlayOneShot(clip, volumeScale);
		}
	}

	// toca um audio clip com base no nome do set e o nome do audio clip
	public void PlaySoundSet(string setName, string clipName, float volumeScale = 1.0f)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			AudioClip clip = null;
			if(audioClips.TryGetValue(clipName, out clip))
			{
				AudioSource source = audioSources[setName];
				if(set.ChangePitch)
				{
					source.pitch = 1.0f + Random.Range(set.ChangePitch1, set.ChangePitch2);
				}
				source.panStereo = set.pan;
				source.PlayOneShot(clip, volumeScale);
			}
		}
	}

	public void PlaySoundSet(string setName, string clipName, float pitch, float volumeScale = 1.0f)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			AudioClip clip = null;
			if(audioClips.TryGetValue(clipName, out clip))
			{
				AudioSource source = audioSources[setName];
				// This explicit pitch stays on the set's source for later calls on sets without
				// ChangePitch.
				source.pitch = pitch;
				source.panStereo = set.pan;
				source.PlayOneShot(clip, volumeScale);
			}
		}
	}

	// toca uma audio clip aleatorio de um set
	public void PlaySoundSet(string setName,float volumeScale = 1.0f)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			AudioClip clip;
			if(set.type == SetType.Sequential)
			{
				// Sequential sets cycle through their clips: with baseNum 5 and three clips, index
				// 5 % 3 = 2 plays and baseNum becomes 6.
				clip = set.clips[set.baseNum++ % set.clips.Count];
			}else{
				// The integer Random.Range excludes its upper bound, giving an index from 0 to
				// Count-1; the set needs at least one clip.
				clip = set.clips[Random.Range(0, set.clips.Count)];
			}

			AudioSource source = audioSources[setName];
			if(set.ChangePitch)
			{
				source.pitch = 1.0f + Random.Range(set.ChangePitch1, set.ChangePitch2);
			}
			source.panStereo = set.pan;
			source.PlayOneShot(clip, volumeScale);
		}
	}

	// toca um audio clip em uma posição do mundo com configurações do set
	public void PlaySoundSet(string setName, Vector3 pos, float volumeScale = 1.0f)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			AudioClip clip;
			if(set.type == SetType.Sequential)
			{
				clip = set.clips[set.baseNum++ % set.clips.Count];
			}else{
				clip = set.clips[Random.Range(0, set.clips.Count)];
			}

			AudioSource source = audioSources[setName];
			if(set.ChangePitch)
			{
				source.pitch = 1.0f + Random.Range(set.ChangePitch1, set.ChangePitch2);
			}
			source.panStereo = set.pan;

			// Unity creates a temporary source at pos for this clip rather than using the set's
			// source.
			AudioSource.PlayClipAtPoint(clip, pos, volumeScale);
		}
	}

	// toca um audio clip com controle do pitch
	public void PlaySoundSet(string setName, float pitch, float volumeScale)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			AudioClip clip;
			if(set.type == SetType.Sequential)
			{
				clip = set.clips[set.baseNum++ % set.clips.Count];
			}else{
				clip = set.clips[Random.Range(0, set.clips.Count)];
			}

			AudioSource source = audioSources[setName];
			source.pitch = pitch;
			source.panStereo = set.pan;
			source.PlayOneShot(clip, volumeScale);
		}
	}

	public void SetVolume(string setName, float valueTo)
	{
		// Throws KeyNotFoundException for an unknown set name.
		AudioSource      source = audioSources[setName];
		source.volume = valueTo;
	}
	public void FadeSet(string setName, float valueTo, float time, bool stop=false)
	{
		AudioSource      source = audioSources[setName];
		FadeSource fade = fadeSets[setName];
		
		// Delegates to the set's own FadeSource, handing it the set's AudioSource.
		fade.FadeSet(source, valueTo, time, stop);
	}
	public void PlayMusic(string setName, string clipName, float vol=1.0f)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			AudioClip clip = null;
			if(audioClips.TryGetValue(clipName, out clip))
			{
				AudioSource source = audioSources[setName];
				source.pitch = 1.0f;
				source.volume = vol;
				source.panStereo = set.pan;
				source.loop = true;
				// Stopping before swapping the clip restarts music from the beginning even when
				// the same set is already playing.
				source.Stop();
				source.clip = clip;
				source.Play();
			}
		}
	}
	public void PlayMusic(string setName, float vol=1.0f)
	{
		SoundSet set = null;
		if(audioSets.TryGetValue(setName, out set))
		{
			// Always uses the set's first clip; an empty clips list throws here.
			AudioClip clip = set.clips[0];
			if(clip != null)
			{
				AudioSource source = audioSources[setName];
				source.pitch = 1.0f;
				source.volume = vol;
				source.panStereo = set.pan;
				source.loop = true;
				source.Stop();
				source.clip = clip;
				source.Play();
			}
		}
	}
}
