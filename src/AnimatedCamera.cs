/*
 * Runs this object's animation clip as a cutscene camera. It stays hidden until Play, then Update
 * stops and hides it again when the clip stops playing, when its timer finishes, or when any key
 * is pressed.
 */
using UnityEngine;

[RequireComponent( typeof( Animation ) )]
[RequireComponent( typeof( Camera ) ) ]
public class AnimatedCamera : MonoBehaviour
{
	public bool showInGameCharacters = true;
	public bool disableCamera;
	protected Camera cam;

	private Animation anim;
	private CounterTimer timer;

	public void Awake()
	{
		cam = GetComponent<Camera>();
		anim = GetComponent<Animation>();
		anim.playAutomatically = false;
		cam.enabled = false;
		// Starting inactive keeps Update from running until Play activates the object.
		gameObject.SetActive( false );
		if ( anim.clip == false )
		{
			Debug.LogError( "Animated camera has no default clip!" );
		}
	}

	public virtual bool IsDone
	{
		get
		{
			return anim.isPlaying == false;
		}
	}

	public void Play()
	{
		gameObject.SetActive(true);
		cam.enabled = disableCamera == false;
		// A timer set to the clip length gives a second stop condition besides anim.isPlaying.
		timer = new CounterTimer(anim.clip.length);
		anim.Play();
	}

	public void Stop()
	{
		timer = null;
		anim.Stop();
		cam.enabled = false;
		gameObject.SetActive(false);
	}

	public void Update()
	{
		if ( timer && timer.Finished )
		{
			Stop();
		}
		if ( anim.isPlaying && Input.anyKeyDown )
		{
			Stop();
		}
		if ( anim.isPlaying == false )
		{
			Stop();
		}
		if ( timer )
		{
			timer.Update(Time.deltaTime);
		}
	}
}
