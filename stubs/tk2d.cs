// Stand-in for the 2D Toolkit asset: sprites, text meshes, buttons and the sprite animator,
// holding what they show without drawing it. The host presses buttons with Press().
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;
	public Texture built;

	public void Clear()
	{
		built = null;
	}

	public void ForceBuild()
	{
		built = texture;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color;

	// The host reads the text itself, so there is no mesh to rebuild.
	public void Commit()
	{
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonPressedEvent;

	public void Press()
	{
		ButtonPressedEvent?.Invoke(this);
	}
}

// A clip plays for clipLength seconds, then stops.
public class tk2dSpriteAnimator : MonoBehaviour
{
	public string[] clips = new string[0];
	public float clipLength = 0.3f;
	public string current;
	private float left;

	public void Play(string clip)
	{
		if (Array.IndexOf(clips, clip) < 0)
			return;
		current = clip;
		left = clipLength;
	}

	public bool IsPlaying(string clip)
	{
		return clip == current && left > 0;
	}

	private void Update()
	{
		left -= Time.deltaTime;
	}
}
