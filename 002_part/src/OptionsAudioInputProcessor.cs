/*
 * Audio option toggle: a press flips AudioManager.Muted, plays On or Off on the child sprite that
 * has an On animation, and saves the setting.
 */
using UnityEngine;
public class OptionsAudioInputProcessor : MonoBehaviour
{
	PackedSprite OnOffSprite;
	
	void Start () 
	{
		PackedSprite[] sprites = gameObject.GetComponentsInChildren<PackedSprite>();
		
		//initial set
		foreach(PackedSprite sprite in sprites)
		{
			if (sprite.animations.Length > 0)
			{
				foreach(UVAnimation animation in sprite.animations)
				{
					if (animation.name == "On")
					{
						OnOffSprite = sprite;
						// break leaves only the inner loop, so if several sprites have an On
						// animation, the last one is kept.
						break;
					}
				}
			}
		}
		
		if (AudioManager.Muted)
		{
			SwitchSprite();	
		}
	}
	
	void SwitchSprite()
	{
		if (OnOffSprite != null)
		{
			if (AudioManager.Muted)
                OnOffSprite.PlayAnim("Off");
			else
                OnOffSprite.PlayAnim("On");
		}
	}

	void ExecuteButtonAction()
	{
		AudioManager.Muted = !AudioManager.Muted;

		//run methods to change appearance
		SwitchSprite();
		GameSaveManager.ChangeAudioSetting();
	}
}
