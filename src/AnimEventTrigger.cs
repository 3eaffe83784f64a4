/*
 * Forwards fade-complete callbacks to the assigned ResultDirectionBase and plays single result
 * sound effects through the SoundEffectMgr singleton.
 */
using UnityEngine;

public class AnimEventTrigger : MonoBehaviour
{
	/// <summary>
	/// If this is left unassigned, both fade callbacks throw a NullReferenceException.
	/// </summary>
	[SerializeField] private ResultDirectionBase directionBase;

	public void OnEndFadeInComplete()
	{
		directionBase.OnFadeInComplete();
	}

	public void OnFadeOutComplete()
	{
		directionBase.OnFadeOutComplete();
	}

	public void BanSound()
	{
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SEType.RESULT_BAN);
	}

	public void BombSound()
	{
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SEType.RESULT_BOMB);
	}

	public void ShuryuuDanSound()
	{
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SEType.RESULT_SHURYUU);
	}

	public void GogogoSound()
	{
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SEType.RESULT_GOGOGO);
	}
}
