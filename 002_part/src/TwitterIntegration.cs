using UnityEngine;

public class TwitterIntegration : MonoBehaviour {
	
	public string TwitterConsumerKey;
	public string TwitterConsumerSecret;
	
	public string optionalTweetAddendum;

	/// <summary>
	/// Nothing in this class reads or writes this flag.
	/// </summary>
	private bool isLoggedIntoTwitter;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
