using UnityEngine;

public class PurchaseReminderDialog : MonoBehaviour
{
	public GameObject featureText;
	
	private string featureList;
	
	void Start () {
		string[] features;
		string[] featurePrefixes;
		
		LocalizationManager.GetStringsWithKeyPrefix("GUI_NagPopUp_Feature", out features, out featurePrefixes, false);
		featureList = string.Empty;
		// Lists the prefixes output, not the features, each on its own line with a bullet.
		foreach(string feature in featurePrefixes)
		{
			featureList += string.Format("•{0}\n", feature);
		}
		featureText.GetComponent<Firebrand3dText>().SetNonLocalizableText(featureList);
	}
	
	void DestroyDialog()
	{
		Destroy(gameObject);
	}
}
