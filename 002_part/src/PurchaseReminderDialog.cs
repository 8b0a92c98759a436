/*
 * Fills featureText with the localized strings whose keys start with GUI_NagPopUp_Feature;
 * DestroyDialog removes the whole dialog.
 */
using UnityEngine;

public class PurchaseReminderDialog : MonoBehaviour
{
	public GameObject featureText;
	
	private string featureList;
	
	void Start () {
		string[] featureKeys;
		string[] features;
		
		LocalizationManager.GetStringsWithKeyPrefix("GUI_NagPopUp_Feature", out featureKeys, out features, false);
		featureList = string.Empty;
		// Lists the features, each on its own line with a bullet.
		foreach(string feature in features)
		{
			// Two features A and B give "•A\n•B\n", ending with a newline.
			featureList += string.Format("•{0}\n", feature);
		}
		featureText.GetComponent<Firebrand3dText>().SetNonLocalizableText(featureList);
	}
	
	void DestroyDialog()
	{
		Destroy(gameObject);
	}
}
