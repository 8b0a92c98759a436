using UnityEngine;
public class LoadData : MonoBehaviour {
	
	private int TestValue;
	
	void Start () {
		//TestValue is what we are saving
		TestValue = Random.Range(1, 100);
	}
	
	public void OnReceivedInput (FirebrandTouch touch) 
	{
		if(touch.phase == FirebrandTouchPhase.Ended)
		{
			// Load returns null when nothing was saved under "Test", so that case only logs.
			if(DataSerializer.Load("Test") != null)
			{
				//Old Value loaded
				GameObject.Find("OldValue").GetComponent<TextMesh>().text = "Loaded Data = " + DataSerializer.Load("Test").ToString();
				Debug.Log("The old value that was saved is: " + DataSerializer.Load("Test"));
			}
			else
			{
				Debug.Log("No saved data");
			}
						
			//Generate a new value and save it
			TestValue = Random.Range(1, 100);
			// The new value is saved before being read back, so the "New Data" text shows the
			// freshly stored value.
			DataSerializer.Save(TestValue, "Test");
			
			//Show the new saved value
			GameObject.Find("NewValue").GetComponent<TextMesh>().text = "New Data = " + DataSerializer.Load("Test").ToString();
		}
	}
}
