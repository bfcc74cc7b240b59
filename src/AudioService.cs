/// <summary>
/// Global audio service.
/// </summary>
public class AudioService
{
	/// <summary>
	/// Audio is not played yet.
	/// </summary>
	public void Play(SoundBank a_sound)
	{
	}
}
