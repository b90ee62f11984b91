using System.Collections;
using UnityEngine;

/// <summary>
/// Shows its sprite frames in turn on its SpriteRenderer, looping while it is enabled.
/// </summary>
public class FramesAnimator : MonoBehaviour
{
	[SerializeField]
	private Sprite[] frames;
	[SerializeField]
	private float frameTime = 0.1f;

	private SpriteRenderer spriteRenderer;
	private int frame;
	private float shownFor;
	private int loopsDone;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void OnEnable()
	{
		frame = 0;
		shownFor = 0;
		spriteRenderer.sprite = frames[0];
	}

	void Update()
	{
		shownFor += Time.deltaTime;
		if (shownFor < frameTime)
			return;

		shownFor -= frameTime;
		frame++;
		if (frame == frames.Length)
		{
			frame = 0;
			loopsDone++;
		}
		spriteRenderer.sprite = frames[frame];
	}

	/// <summary>
	/// Ends once the current loop has shown its last frame.
	/// </summary>
	public IEnumerator WaitForLoopEnd()
	{
		var loop = loopsDone;
		while (loopsDone == loop)
			yield return null;
	}
}
