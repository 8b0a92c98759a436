using System.Collections;
using UnityEngine;

//Manages the images being cycled through in the end story background.
public class ImageSwapPlaneBehavior : MonoBehaviour
{
    //This is the image plane that is cycled through. 
    public GameObject companionSwapPlane;

    //This is a redundancy so that the current plane can set the array and the companion plane will be able to use the array as well.
    public Material[] imageMaterials;

    //This is the sound that plays at a certain time.
    public AudioClipEnum[] audioClips;

    //This is used to control the original location of the image plane.
    public Vector3 originalLocation;

    //This is a buffer used to flesh out time 
    public float bufferTime;

    //The index of the current image being tweened passed around the images
    private int storyIndex;

    /// <summary>
    /// Both planes share this index logic, so each starts at zero.
    /// </summary>
    private void Awake()
    {
        storyIndex = 0;
    }

	private void Start ()
    {
        //set the original location that the background will return to
        originalLocation = gameObject.transform.localPosition;

        //set the first material to start out
        gameObject.renderer.material = imageMaterials[storyIndex];

        // Stops the music so only the narration plays during the slideshow.
        AudioManager.StopMusic();
	}

    //This will also be recalled when the image continues on.
    public void PrepareTweening()
    {
        // Stops once every material has been used. audioClips needs at least as many entries as
        // imageMaterials.
        if (storyIndex < imageMaterials.Length)
        {
            float time = AudioManager.GetAudioClipLengthInSeconds(audioClips[storyIndex]);

            // The buffer is added on both sides. For example, a 4 s clip with a 0.5 s buffer gives
            // a 5 s tween, and the clip starts 0.5 s in.
            time += bufferTime * 2;

            GetComponent<ITweenBuddy>().ChangeITweenParameter("time", time);

            //calls the ITween for the background
            GetComponent<ITweenBuddy>().CallITweenFunction();

            StartCoroutine(PlayDialogue(storyIndex));
        }
    }

    //When the ITween is complete one round the second image plane starts again.
    public void EndOfTween()
    {
        // Advances only this plane's index. The companion keeps its own index, so both arrays must
        // be set up to match.
        storyIndex++;

        //calls it so that the method can be recalled.
        companionSwapPlane.GetComponent<ImageSwapPlaneBehavior>().PrepareTweening();

        //changing the position back to the original to prepare a repeat.
        gameObject.transform.localPosition = originalLocation;

        //change to the next image
        if (storyIndex < imageMaterials.Length)
        {
            // This plane shows its next image while its companion is tweening.
            gameObject.renderer.material = imageMaterials[storyIndex];
        }

        //No catching here, just alert others that this has happened
        SendMessageUpwards("OnImageComplete", SendMessageOptions.DontRequireReceiver);
    }

    //This function plays the dialogue of an image after the buffer time.
    public IEnumerator PlayDialogue(int _index)
    {
        yield return new WaitForSeconds(bufferTime);

        AudioManager.PlaySFX(audioClips[_index]);
    }
}
