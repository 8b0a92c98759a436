using UnityEngine;

//This is the script which basically manages the tweening through all the images in the background
public class EndStoryPresentationBehavior : MonoBehaviour
{
    //The images are going to be tweened onto the screen
    public GameObject startingImagePlane;
    public GameObject theEndImage;

    //The number of images that we will be going through this slideshow
    public int numberOfImages;

    //This is the index that belongs to the image currently being tweened.
    private int imageIndex;

    public void Awake()
    {
        //start with the first image
        imageIndex = 0;

        //If either image plane is missing, this script is disabled.
        if (startingImagePlane == null || theEndImage == null)
        {
            Debug.LogError("EndStoryPresentationBehavior did not find starting image plane!");
            this.enabled = false;
        }
    }

    //This is the part of the script that basically serves the same purpose as the load in of the main menu.
    public void OnLoadEffectComplete()
    {
        // Starts the first plane; the companion plane then continues the chain through EndOfTween.
        startingImagePlane.GetComponent<ImageSwapPlaneBehavior>().PrepareTweening();
    }

    //This is called each time an image finishes its tween.
    public void OnImageComplete()
    {
        // Counts finished images from both planes together.
        imageIndex++;

        //Check if this is the last image in the story and trigger The End here.
        if (imageIndex == numberOfImages)
        {
            // Fires only on an exact match, so The End never plays if numberOfImages is larger
            // than the number of tweens that complete.
            theEndImage.GetComponent<ITweenBuddy>().CallITweenFunction();
        }
    }
}
